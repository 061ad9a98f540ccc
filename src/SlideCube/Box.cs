/*
 * Keeps a box snapped to the grid cell nearest to it and lets the player push it. On Start it
 * claims that cell and subscribes to three static PlayerController events, and it unsubscribes on
 * destroy. The snap and new-position events re-run the snapping, which refreshes boxIndex and the
 * cell's occupant. While the player moves, each box scans the cells behind it and slides if an
 * unbroken run of occupied cells reaches the player, so a chain of boxes moves together.
 */
using UnityEngine;

namespace SlideCube
{
    /// <summary>
    /// Box的核心在于依附grid而存在
    /// </summary>
    public class Box : MonoBehaviour
    {
        private void Start()
        {
            SetOnGrid();
            PlayerController.PlayerIsMoving += OnPlayerMoving;
            PlayerController.PlayerSnapToGrid += OnPlayerSnapToGrid;
            PlayerController.PlayerHasNewPosition += OnPlayerHasNewPosition;
        }

        /// <summary>
        /// Grid column (x) and row (y) of the cell the box sits on; it stays (-1,-1) until
        /// SetOnGrid runs in Start.
        /// </summary>
        public Vector2 boxIndex = new Vector2(-1, -1);
        /// <summary>
        /// When true, SetOnGrid still snaps the box into place but no longer writes it into the
        /// cell as the occupant.
        /// </summary>
        public bool isGoingToDie = false;

        private void OnDestroy()
        {
            PlayerController.PlayerIsMoving -= OnPlayerMoving;
            PlayerController.PlayerSnapToGrid -= OnPlayerSnapToGrid;
            PlayerController.PlayerHasNewPosition -= OnPlayerHasNewPosition;
        }

        private void OnPlayerHasNewPosition()
        {
            SetOnGrid();
        }

        private void OnPlayerSnapToGrid()
        {
            SetOnGrid();
        }

        /// <summary>
        /// 若沿移动方向相连的Grid上一直有物品且其中有Player，Box就沿该方向移动
        /// </summary>
        /// <param name="obj"></param>
        private void OnPlayerMoving(PlayerController.PlayerMoveDir obj)
        {
            Vector2 checkIndex = boxIndex;
            Vector3 unitMove = Vector3.zero;
            switch (obj)
            {
                case PlayerController.PlayerMoveDir.Left:
                    checkIndex.x -= 1;
                    unitMove.x = 1;
                    break;
                case PlayerController.PlayerMoveDir.Right:
                    checkIndex.x += 1;
                    unitMove.x = -1;
                    break;
                case PlayerController.PlayerMoveDir.Back:
                    checkIndex.y += 1;
                    unitMove.z = -1;
                    break;
                case PlayerController.PlayerMoveDir.Forward:
                    checkIndex.y -= 1;
                    unitMove.z = 1;
                    break;
            }
            bool shouldGo = false;
            // Scanning starts one cell against unitMove and keeps stepping that way. Example: a
            // box at (3,2) with Left gives unitMove.x = 1, so cells (2,2), (1,2), and so on are
            // checked; if (2,2) holds a box and (1,2) the player, this box moves toward +x.
            var startIndex = boxIndex - new Vector2(unitMove.x, unitMove.z);
            // The scan stops at the board edge, so a run of occupied cells that reaches the edge
            // without meeting the player leaves shouldGo false.
            while (0 <= startIndex.x && startIndex.x <= GameManager.Instance.numberOfCollumn - 1
                && 0 <= startIndex.y && startIndex.y <= GameManager.Instance.numberOfRow - 1)
            {
                var currentGrid = GameManager.Instance.gridUnitList[(int)startIndex.x, (int)startIndex.y].GetComponent<GridUnit>();
                if (currentGrid.objectOnThisGridUnit == null)
                {
                    // An empty cell breaks the chain, so a player beyond it cannot push this box.
                    break;
                }
                if (currentGrid.objectOnThisGridUnit != null && currentGrid.objectOnThisGridUnit.GetComponent<PlayerController>() != null)
                {
                    shouldGo = true;
                    break;
                }
                startIndex = startIndex - new Vector2(unitMove.x, unitMove.z);
            }
            if (shouldGo)
            {
                // Steps by playerSpeed * deltaTime each time the event fires, as the player does;
                // with speed 5 and a 0.02 step that is 0.1 units.
                transform.position = transform.position + unitMove * GameManager.Instance.playerSpeed * Time.deltaTime;
            }
        }

        private void SetOnGrid()
        {
            var grid = PlayerController.FindNeareastGrid(transform);
            if (!isGoingToDie)
            {
                grid.objectOnThisGridUnit = this.gameObject;
            }
            boxIndex = grid.gridUnitIndex;
            // Only x and z come from the cell; the box keeps its own height.
            transform.position = new Vector3(grid.transform.position.x, transform.position.y, grid.transform.position.z);
        }
    }
}
