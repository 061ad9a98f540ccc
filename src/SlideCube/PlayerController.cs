/*
 * Moves the player cube across a grid of cells in response to swipes. GameManager's touch events
 * feed OnTouchStateChanged, which records the touch-plane point on Enter, notes movement on Move
 * and, on Exit, turns the swipe into one of four directions. CheckGridToMove counts how many cells
 * the cube may slide, and a coroutine glides it there cell by cell, calling SetOnGrid after each
 * cell to claim it and update playerIndex. Static events and two instance delegates announce the
 * start of a move, each frame, each cell, the final snap and the end of the move.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;

namespace SlideCube
{
    public class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Grid coordinates of the occupied cell: x is the column and y the row, as used to index
        /// gridUnitList; stays (-1, -1) until SetOnGrid first runs.
        /// </summary>
        public Vector2 playerIndex = new Vector2(-1, -1);
        private Vector3 originalMousePos = Vector3.zero;
        private Vector3 swipeDirection = Vector3.zero;
        /// <summary>
        /// Set by a Move touch event; a swipe is only taken on Exit when this is true, so a tap
        /// without dragging never moves the cube.
        /// </summary>
        private bool touchMoved;

        public int touchPlaneLayer = 10;
        /// <summary>
        /// Instance callbacks, unlike the static events below: PlayMoveDirEnv fires once before a
        /// move with at least one step, MoveEndEnv after every move attempt, even one with zero
        /// steps.
        /// </summary>
        public PlayDirEnv PlayMoveDirEnv;
        public PlayMoveEnd MoveEndEnv;
        /// <summary>
        /// These events are static, so listeners hear every PlayerController instance.
        /// </summary>
        public static event Action PlayerDied;
        public static event Action<PlayerMoveDir> PlayerIsMoving;
        public static event Action PlayerHasChangedPosition;
        public static event Action PlayerSnapToGrid;
        public static event Action PlayerHasNewPosition;
        public GameObject[] HeroArr;
        public LayerMask touchPlaneLayerMask;

        public delegate void PlayDirEnv(PlayerMoveDir dir);

        public delegate void PlayMoveEnd();

        private void OnEnable()
        {
            // Subscribing here and removing the same handlers in OnDisable keeps GameManager's
            // static events from calling into a disabled controller.
            GameManager.GameStateChanged += OnGameStateChanged;
            GameManager.NewGridHasBeenCreated += OnNewGridHasBeenCreated;
            GameManager.TouchStateChange += OnTouchStateChanged;

            InitUserHero();
        }

        private void OnDisable()
        {
            GameManager.GameStateChanged -= OnGameStateChanged;
            GameManager.NewGridHasBeenCreated -= OnNewGridHasBeenCreated;
            GameManager.TouchStateChange -= OnTouchStateChanged;
        }
        /// <summary>
        /// 默认是H1的英雄，其它的英雄选择解锁之后,才可以操作
        /// </summary>
        public void InitUserHero()
        {
            string curHero = GamePlayerPrefs.GetString(ConstName.Hero);
            // Any stored value lacking an "H" falls back to "H1".
            if (!curHero.Contains("H"))
            {
                curHero = "H1";
            }


            // Only the HeroArr entries whose GameObject name equals curHero stay active; if none
            // matches, every hero is hidden.
            for (int i = 0; i < HeroArr.Length; i++)
            {
                //只显示和解锁的英雄

                if (HeroArr[i].name.Equals(curHero))
                {
                    HeroArr[i].gameObject.SetActive(true);
                }
                else
                {
                    HeroArr[i].gameObject.SetActive(false);
                }
            }
        }

        private void Update()
        {
        }

        private void OnGameStateChanged(GameState newState, GameState oldState)
        {
            // Entering Playing clears touch data so a half-finished swipe from before cannot
            // trigger a move.
            if (newState == GameState.Playing)
            {
                ResetTouchInfor();
            }
        }

        public void Die()
        {
            StartCoroutine(WaitToTakeScreenShot());
        }

        private IEnumerator WaitToTakeScreenShot()
        {
            // PlayerDied is raised one second after Die is called, not at once.
            yield return new WaitForSeconds(1f);
            if (PlayerDied != null)
            {
                PlayerDied();
            }
        }

        private void ResetTouchInfor()
        {
            originalMousePos = Vector3.zero;
            swipeDirection = Vector3.zero;
            touchMoved = false;
        }

        private void OnTouchStateChanged(GameManager.TouchState obj)
        {
            // Touches are ignored unless the game is Playing and not paused.
            if (GameManager.Instance.GameState.Equals(GameState.Playing) && !GameManager.Instance.gamePause)
            {
                if (obj.Equals(GameManager.TouchState.Enter))
                {
                    RaycastHit hit = new RaycastHit();
                    // Points are taken where the screen ray hits the touch plane layer, so the
                    // swipe is measured in world units rather than pixels; if the ray misses, the
                    // old start point is kept.
                    if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, touchPlaneLayerMask))
                    {
                        originalMousePos = hit.point;
                        return;
                    }
                }
                else if (obj.Equals(GameManager.TouchState.Exit))
                {
                    RaycastHit hit = new RaycastHit();
                    if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, touchPlaneLayerMask) && touchMoved)
                    {
                        swipeDirection = hit.point - originalMousePos;
                        // Swipe length is compared against touchOrDragThreshold in world units,
                        // and no move starts while GameManager is checking.
                        if (!GameManager.Instance.isChecking && (swipeDirection.magnitude > GameManager.Instance.touchOrDragThreshold))
                        {
                            PlayerMove(swipeDirection);
                        }
                        // touchMoved is only cleared here, when the Exit ray hits; a missed Exit
                        // ray leaves it set.
                        touchMoved = false;
                        return;
                    }
                }
                else if (obj.Equals(GameManager.TouchState.Move))
                {
                    touchMoved = true;
                }
            }
        }

        private void OnNewGridHasBeenCreated()
        {
            SetOnGrid();
        }

        public void SetOnGrid()
        {
            var gridUnit = FindNeareastGrid(transform);
            // Records this cube as the occupant of the nearest cell, which is what CheckGridToMove
            // reads, and copies that cell's index into playerIndex.
            gridUnit.objectOnThisGridUnit = this.gameObject;
            playerIndex = gridUnit.gridUnitIndex;
            // Only X and Z are snapped; the cube keeps its height.
            this.transform.position = new Vector3(gridUnit.transform.position.x, this.transform.position.y, gridUnit.transform.position.z);

            if (PlayerHasNewPosition != null)
            {
                PlayerHasNewPosition();
            }
        }

        /// <summary>
        /// Scans every cell and returns the GridUnit closest in 3D; on a tie the cell scanned first
        /// wins, since only a strictly smaller distance replaces it. Returns null when the grid has
        /// zero rows or columns.
        /// </summary>
        public static GridUnit FindNeareastGrid(Transform transform)
        {
            Vector3 myPosition = transform.position;
            GridUnit nearest = null;
            // -1 means "no candidate yet".
            float minDistance = -1;

            for (int i = 0; i < GameManager.Instance.numberOfRow; i++)
            {
                for (int j = 0; j < GameManager.Instance.numberOfCollumn; j++)
                {
                    // gridUnitList is indexed [column, row], hence j before i.
                    GameObject currentGrid = GameManager.Instance.gridUnitList[j, i];
                    Vector3 offset = currentGrid.transform.position - myPosition;
                    if (offset.magnitude < minDistance || minDistance == -1)
                    {
                        nearest = currentGrid.GetComponent<GridUnit>();
                        minDistance = offset.magnitude;
                    }
                }
            }

            return nearest;
        }

        private void PlayerMove(Vector3 swipeDir)
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.pushingBoxes, false, true, 1);

            swipeDir = swipeDir.normalized;
            // The larger of the X and Z components picks the axis, and an exact tie goes to Z.
            // Example: a normalized swipe of (0.6, 0, 0.8) has |z| larger and z positive, so it
            // becomes Forward. Positive X maps to Left and positive Z to Forward, matching the
            // index changes in CheckGridToMove.
            if (Mathf.Abs(swipeDir.x) > Mathf.Abs(swipeDir.z))
            {
                if (swipeDir.x > 0)
                {
                    int stepsToMove = CheckGridToMove(PlayerMoveDir.Left);
                    StartCoroutine(MovePlayerToTargetGridUnit(PlayerMoveDir.Left, stepsToMove));
                }
                else
                {
                    int stepsToMove = CheckGridToMove(PlayerMoveDir.Right);
                    StartCoroutine(MovePlayerToTargetGridUnit(PlayerMoveDir.Right, stepsToMove));
                }
            }
            else
            {
                if (swipeDir.z > 0)
                {
                    int stepsToMove = CheckGridToMove(PlayerMoveDir.Forward);
                    StartCoroutine(MovePlayerToTargetGridUnit(PlayerMoveDir.Forward, stepsToMove));
                }
                else
                {
                    int stepsToMove = CheckGridToMove(PlayerMoveDir.Back);
                    StartCoroutine(MovePlayerToTargetGridUnit(PlayerMoveDir.Back, stepsToMove));
                }
            }
        }

        /// <summary>
        /// Walks from playerIndex one cell at a time, for at most max(columns, rows) cells,
        /// counting empty cells. It stops at the grid edge or at a cell holding a StaticBox; a cell
        /// holding any other object is neither counted nor stops the walk. Example: at column 1 of
        /// 5 moving Left, columns 2, 3 and 4 are checked; if column 3 holds a StaticBox the result
        /// is 1.
        /// </summary>
        public int CheckGridToMove(PlayerMoveDir playerMoveDir)
        {
            int moveAvailable = 0;
            Vector2 tempPlayerIndex = playerIndex;
            for (int i = 0; i < Mathf.Max(GameManager.Instance.numberOfCollumn, GameManager.Instance.numberOfRow); i++)
            {
                // Left and Right change the column, Back and Forward the row;
                // MovePlayerToTargetGridUnit uses the same mapping, so it lands on the cells
                // counted here.
                switch (playerMoveDir)
                {
                    case PlayerMoveDir.Left:
                        tempPlayerIndex.x += 1;
                        break;

                    case PlayerMoveDir.Right:
                        tempPlayerIndex.x -= 1;
                        break;

                    case PlayerMoveDir.Back:
                        tempPlayerIndex.y -= 1;
                        break;

                    case PlayerMoveDir.Forward:
                        tempPlayerIndex.y += 1;
                        break;
                }

                // Bounds are checked before indexing gridUnitList, so the array is never read
                // outside the grid.
                if (tempPlayerIndex.x < 0 || tempPlayerIndex.x > GameManager.Instance.numberOfCollumn - 1 || tempPlayerIndex.y < 0 || tempPlayerIndex.y > GameManager.Instance.numberOfRow - 1)
                {
                    break;
                }
                if (GameManager.Instance.gridUnitList[(int)tempPlayerIndex.x, (int)tempPlayerIndex.y].GetComponent<GridUnit>().objectOnThisGridUnit == null)
                {
                    moveAvailable += 1;
                }
                else if (GameManager.Instance.gridUnitList[(int)tempPlayerIndex.x, (int)tempPlayerIndex.y].GetComponent<GridUnit>().objectOnThisGridUnit != null
                    && GameManager.Instance.gridUnitList[(int)tempPlayerIndex.x, (int)tempPlayerIndex.y].GetComponent<GridUnit>().objectOnThisGridUnit.GetComponent<StaticBox>() != null)
                {
                    break;
                }
            }
            return moveAvailable;
        }

        /// <summary>
        /// Moves the cube stepAvailable cells, one cell at a time; with zero steps nothing moves
        /// and no position events fire, but MoveEndEnv still runs.
        /// </summary>
        private IEnumerator MovePlayerToTargetGridUnit(PlayerMoveDir playerMoveDir, int stepAvailable)
        {
            if (stepAvailable > 0)
            {
                if (PlayMoveDirEnv != null)
                {
                    PlayMoveDirEnv(playerMoveDir);
                }
                Vector2 nextTargetGridUnitIndex = playerIndex;
                for (int i = 0; i < stepAvailable; i++)
                {
                    switch (playerMoveDir)
                    {
                        case PlayerMoveDir.Left:
                            nextTargetGridUnitIndex.x += 1;
                            break;

                        case PlayerMoveDir.Right:
                            nextTargetGridUnitIndex.x -= 1;
                            break;

                        case PlayerMoveDir.Back:
                            nextTargetGridUnitIndex.y -= 1;
                            break;

                        case PlayerMoveDir.Forward:
                            nextTargetGridUnitIndex.y += 1;
                            break;
                    }

                    // The step count from CheckGridToMove never exceeds the in-bounds cells it
                    // walked, so this index stays inside the grid.
                    var targetGridUnit = GameManager.Instance.gridUnitList[(int)nextTargetGridUnitIndex.x, (int)nextTargetGridUnitIndex.y];

                    Vector3 movingDirVector = targetGridUnit.transform.position - this.transform.position;
                    // Height is zeroed so the cube only slides in X/Z and distance counts
                    // horizontal travel only.
                    movingDirVector.y = 0;
                    float distance = movingDirVector.magnitude;
                    movingDirVector = movingDirVector.normalized;
                    float movedDistance = 0;
                    // The cube moves each frame by playerSpeed * deltaTime, and a step that
                    // would overshoot is skipped. For example, with distance 1 and 4 * 0.02 = 0.08
                    // per frame, it stops at 0.96.
                    while (movedDistance < distance)
                    {
                        // Yielding before each increment spreads the slide over frames, with one
                        // increment per frame.
                        yield return null;
                        var changePositionVector = movingDirVector * GameManager.Instance.playerSpeed * Time.deltaTime;
                        movedDistance += changePositionVector.magnitude;
                        if (movedDistance < distance)
                        {
                            this.transform.position += changePositionVector;
                            if (PlayerIsMoving != null)
                            {
                                PlayerIsMoving(playerMoveDir);
                            }
                        }
                    }
                    // After each cell, SetOnGrid snaps X/Z onto that cell and claims it, so the
                    // shortfall from skipped frame steps does not build up across cells.
                    if (PlayerHasChangedPosition != null)
                    {
                        PlayerHasChangedPosition();
                    }
                    SetOnGrid();
                }
                // A final snap to the nearest cell, followed by PlayerSnapToGrid, runs once after
                // all steps.
                GridUnit gridUnit = FindNeareastGrid(transform);
                this.transform.position = new Vector3(gridUnit.transform.position.x, this.transform.position.y, gridUnit.transform.position.z);
                if (PlayerSnapToGrid != null)
                {
                    PlayerSnapToGrid();
                }
            }
            if (MoveEndEnv != null)
            {
                MoveEndEnv();
            }
        }

        /// <summary>
        /// Each value stands for a change of grid index as used by CheckGridToMove: Left is column
        /// +1, Right column -1, Back row -1, Forward row +1.
        /// </summary>
        public enum PlayerMoveDir
        {
            Left,
            Right,
            Back,
            Forward
        }
    }
}
