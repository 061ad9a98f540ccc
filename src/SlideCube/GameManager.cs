/*
 * Runs one square sliding-box game: it builds a grid of GridUnit cells, places the first boxes and
 * tracks touch or mouse drags as Enter, Move and Exit events. Each time the player snaps to a
 * cell, a coroutine adds a new box where it cannot complete a line and still leaves the player a
 * move. It then clears every full row or column, turns each cleared box into a point cube and ends
 * the game when the player cannot move. State changes go out through static events, and static
 * fields carry the restart flag and game count across scene reloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SlideCube
{
    public class GameManager : MonoBehaviour
    {
        [Header("Set the target frame rate for this game")]
        [Tooltip("Use 60 for games requiring smooth quick motion, set -1 to use platform default frame rate")]
        public int targetFrameRate = 30;

        [Header("Gameplay Config")]
        [Range(0, 1)]
        public float coinFrequency = 0.1f;

        [Range(0, 1)]
        public float staticBoxFrequency = 0.1f;

        public int _row = 5;
        public int _collumn = 5;
        public float spacing = 1.0f;
        public float playerSpeed = 10f;
        private Vector3 defaultPosition = Vector3.zero;
        public float touchOrDragThreshold = 0.2f;
        public int defaultScore = 1;
        public int extraScore = 3;

        private static int _gameCount = 0;


        [Header("Current game state")]
        [SerializeField]
        private GameState _gameState;

        static bool isRestart;
        public bool isChecking;
        public bool gamePause;
        public bool isPlaying;

        /// <summary>
        /// Raised as (new state, old state) only when the state really changes.
        /// </summary>
        public static event Action<GameState, GameState> GameStateChanged;
        public static event Action NewGridHasBeenCreated;
        /// <summary>
        /// Move events come with deltaMousePosition already updated, so subscribers read the drag
        /// step from that field.
        /// </summary>
        public static event Action<TouchState> TouchStateChange;

        /// <summary>
        /// World point of the last ray hit while the button is held; a zero value is treated as
        /// unset.
        /// </summary>
        Vector3 lastRayPos = Vector3.zero;


        /// <summary>
        /// Indexed [column, row], that is [x, y], matching each unit's gridUnitIndex.
        /// </summary>
        public GameObject[,] gridUnitList;

        /// <summary>
        /// World-space offset between the last two ray hits during a drag, not a screen-pixel
        /// delta.
        /// </summary>
        [HideInInspector]
        public Vector3 deltaMousePosition = Vector3.zero;

        public enum TouchState
        {
            Enter,
            Move,
            Exit
        }

        //Singleton Pattern
        public static GameManager Instance { get; private set; }
        [Header("Object References")]
        public PlayerController playerController;
        public GameObject pointCubePrefab;
        private GameObject _staticbox;
        string currentGName;

        public GameObject megaPointCube;
        public GameObject gridUnitPrefab;
        public GameObject gridPositionVisualization;
        public GameObject HelpPanel;
        public GameState GameState
        {
            get { return _gameState; }
            private set
            {
                // Assigning the same state again raises no event.
                if (value != _gameState)
                {
                    var oldGameState = _gameState;
                    _gameState = value;
                    if (GameStateChanged != null)
                        GameStateChanged(_gameState, oldGameState);
                }
            }
        }

        /// <summary>
        /// Static, so the count of finished games survives the scene reload done by RestartGame.
        /// </summary>
        public static int GameCount { get { return _gameCount; } private set { _gameCount = value; } }

        /// <summary>
        /// Both dimensions come from the same Number, so the grid is always square; reading it also
        /// keeps _row and _collumn in step with it.
        /// </summary>
        public int numberOfRow
        {
            get
            {
                if (_row != GameGridManager.instance.Number)
                {
                    _row = GameGridManager.instance.Number;
                    _collumn = _row;
                }
                return GameGridManager.instance.Number;
            }
        }

        public int numberOfCollumn
        {
            get
            {
                if (_row != GameGridManager.instance.Number)
                {
                    _row = GameGridManager.instance.Number;
                    _collumn = _row;
                }
                return GameGridManager.instance.Number;
            }
        }

        /// <summary>
        /// Caches the loaded prefab per grid name and reloads only when the stored grid name
        /// changes; any name other than G1 to G6 falls back to StaticBox1.
        /// </summary>
        public GameObject staticboxPrefab
        {
            get
            {
                string gridName = GamePlayerPrefs.GetString(ConstName.Grid);
                string nameAsset = "StaticBox1";
                if (currentGName == gridName && _staticbox != null)
                {
                    return _staticbox;
                }
                else
                {
                    switch (gridName)
                    {
                        case "G1":
                            nameAsset = "StaticBox1";
                            break;
                        case "G2":
                            nameAsset = "StaticBox2";
                            break;
                        case "G3":
                            nameAsset = "StaticBox3";
                            break;
                        case "G4":
                            nameAsset = "StaticBox4";
                            break;
                        case "G5":
                            nameAsset = "StaticBox5";
                            break;
                        case "G6":
                            nameAsset = "StaticBox6";
                            break;
                    }
                    _staticbox = Resources.Load<GameObject>("StaticBox/" + nameAsset);
                    currentGName = gridName;
                    return _staticbox;
                }
            }
        }

        /// <summary>
        /// Loads the prefab on every read; a stored name shorter than two characters falls back to
        /// "G1".
        /// </summary>
        public GameObject boxPrefab
        {
            get
            {
                string gridIndex = GamePlayerPrefs.GetString(ConstName.Grid);
                if (gridIndex.Length < 2)
                {
                    gridIndex = "G1";
                }
                return Resources.Load<GameObject>("Grid/" + gridIndex);
            }
        }
        bool touching;
        bool boxesIsbeingDestroyed;


        private void OnEnable()
        {
            // The events are static and outlive this object, so each subscription must be removed
            // in OnDisable.
            PlayerController.PlayerDied += PlayerController_PlayerDied;
            PlayerController.PlayerSnapToGrid += OnPlayerSnapToGrid;
            MegaPointCube.MegaPointCubeDestroyingBoxes += OnMegaPointCubeDestroyBoxes;
        }

        private void OnDisable()
        {
            PlayerController.PlayerDied -= PlayerController_PlayerDied;
            PlayerController.PlayerSnapToGrid -= OnPlayerSnapToGrid;
            MegaPointCube.MegaPointCubeDestroyingBoxes -= OnMegaPointCubeDestroyBoxes;

        }
        private void Awake()
        {
            // A newer manager wins: any existing instance is destroyed at once and replaced by
            // this one.
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                // Destroy Any Duplicate
                DestroyImmediate(Instance.gameObject);
                Instance = this;
            }
        }

        /// <summary>
        /// Clears the static reference only if it still points here, so a replacing instance is not
        /// unset.
        /// </summary>
        private void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }
        // Use this for initialization
        void Start()
        {
            // Recorded before CreateGrid moves this transform, so MoveGridToCenter always offsets
            // from the original position.
            defaultPosition = transform.position;
            Application.targetFrameRate = targetFrameRate;
            ScoreManager.Instance.Reset();
            PrepareGame();
        }

        // Update is called once per frame
        void Update()
        {
            CheckTouchState();
        }

        private void PlayerController_PlayerDied()
        {
            GameOver();
        }


        /// <summary>
        /// Prepares the game to start 
        /// </summary>
        public void PrepareGame()
        {
            GameState = GameState.Prepare;
            // isRestart is static, so it is still set after RestartGame reloads the scene; the new
            // manager then skips the Prepare screen and starts playing at once.
            if (isRestart)
            {
                isRestart = false;
                StartGame();
            }
        }

        //Starts the game : switches the game state to GameState.Playing
        public void StartGame()
        {
            HasShowHelp();
            gamePause = false;

            GameState = GameState.Playing;
            if (SoundManager.Instance.background != null)
                SoundManager.Instance.PlayMusic(SoundManager.Instance.background, true);
            // The grid and first boxes are built only once per play session; isPlaying is cleared
            // again by GameOver.
            if (!isPlaying)
            {
                CreateGrid();
                CreateStartBox();
                isPlaying = true;
            }
            // Stores the current type index under the ScroolIndex key, then sets the camera's
            // orthographic value for this grid type.
            GamePlayerPrefs.SaveInt(ConstName.ScroolIndex, GameGridManager.instance.CurrentTypeIndex);
            CameraController.instance.SetOrthographic(GameGridManager.instance.GetOrthographic());
        }

        //Show help layout when 'Play' is pressed first time
        private void HasShowHelp()
        {
            // Shows the help panel only while HelpState is 0, then stores 1 both in prefs and in
            // memory so it appears once.
            if (VUHandler.instance.HelpState == 0 && HelpPanel != null)
            {
                HelpPanel.SetActive(true);
                GamePlayerPrefs.SaveInt("Help", 1);
                VUHandler.instance.HelpState = 1;
            }
        }

        //Show the GameOver UI and set the game state to GameState.GameOver
        public void GameOver()
        {
            CameraController.instance.ShakeCamera();
            isPlaying = false;
            if (SoundManager.Instance.background != null)
                SoundManager.Instance.StopMusic();
            SoundManager.Instance.PlaySound(SoundManager.Instance.gameOver, false, true);
            GameState = GameState.GameOver;
            // Counted after the GameOver state has been broadcast, so subscribers still see the
            // old count.
            GameCount++;
        }

        /// <summary>
        /// Restars the game
        /// </summary>
        public void RestartGame(float delay = 0f)
        {
            // The flag must be set before the reload so PrepareGame in the new scene goes straight
            // to StartGame.
            isRestart = true;
            StartCoroutine(CRRestartGame(delay));
        }

        /// <summary>
        /// Coroutine that restarts game after a certain amount of seconds
        /// </summary>
        /// <param name="delay"></param>
        private IEnumerator CRRestartGame(float delay = 0f)
        {
            yield return new WaitForSeconds(delay);
            // Reloads the active scene, which recreates this manager; only static fields keep
            // their values.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        public void HidePlayer()
        {
            if (playerController != null)
                playerController.gameObject.SetActive(false);
        }

        public void ShowPlayer()
        {
            if (playerController != null)
                playerController.gameObject.SetActive(true);
        }



        /// <summary>
        /// Polls every frame: the first frame with the button down raises Enter, later frames raise
        /// Move when the hit point changes, and the first frame after release raises Exit.
        /// </summary>
        void CheckTouchState()
        {
            if (Input.GetButton("Fire1"))
            {
                RaycastHit hit;
                bool rayHit = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);

                if (touching)
                {
                    // A zero last position is treated as unset, so no Move fires until the ray
                    // hits a point away from the origin; a ray that misses fires none either.
                    if (rayHit && lastRayPos != Vector3.zero)
                    {
                        if (hit.point != lastRayPos)
                        {
                            deltaMousePosition = hit.point - lastRayPos;
                            lastRayPos = hit.point;
                            if (TouchStateChange != null)
                                TouchStateChange(TouchState.Move);
                        }
                    }
                }
                else
                {
                    // Enter stores the hit point even when the ray missed, and that point decides
                    // whether the next frames can raise Move.
                    lastRayPos = hit.point;
                    if (TouchStateChange != null)
                        TouchStateChange(TouchState.Enter);
                }
                touching = true;
            }
            else
            {
                if (touching)
                {
                    touching = false;
                    if (TouchStateChange != null)
                        TouchStateChange(TouchState.Exit);
                }
            }
        }

        void CreateGrid()
        {
            print(numberOfRow);
            // Overwrites the inspector value of staticBoxFrequency: 2% on a 7-wide grid, 1% on any
            // other size.
            if (numberOfRow == 7)
            {
                staticBoxFrequency = 0.02f;
            }
            else staticBoxFrequency = 0.01f;
            // Removes the units of a previous grid before the array is replaced.
            if (gridUnitList != null)
            {
                for (int j = 0; j < numberOfRow; j++)
                {
                    for (int i = 0; i < numberOfCollumn; i++)
                    {
                        Destroy(gridUnitList[i, j]);
                    }
                }
            }
            gridPositionVisualization.SetActive(false);

            gridUnitList = new GameObject[numberOfCollumn, numberOfRow];

            for (int y = 0; y < numberOfRow; y++)
            {
                for (int x = 0; x < numberOfCollumn; x++)
                {
                    // Cells lie on the XZ plane spacing apart: cell (x, y) sits at x * spacing
                    // along X and y * spacing along Z from this object.
                    GameObject gridUnitObj = Instantiate(gridUnitPrefab, transform.position + new Vector3(x * spacing, 0f, y * spacing), Quaternion.identity);
                    gridUnitObj.transform.SetParent(transform);
                    // Each unit stores its own [x, y] index so later checks can look up its row
                    // and column.
                    gridUnitObj.GetComponent<GridUnit>().gridUnitIndex = new Vector2(x, y);
                    gridUnitList[x, y] = gridUnitObj;
                }
            }

            // Move the whole grid object the make the calculations easier
            // Because pivot of grid object is in the middle, so we need to move it to the center of the grid
            MoveGridToCenter();

            // Broadcast a game event named NewGridHasBeenCreated, any subscriber will execute their code
            if (NewGridHasBeenCreated != null)
                NewGridHasBeenCreated();
        }

        /// <summary>
        /// Places Min(columns, rows) - 1 boxes on randomly chosen empty cells, one spacing above
        /// the cell; a 5 by 5 grid gets 4 boxes.
        /// </summary>
        void CreateStartBox()
        {
            // List containing possible space to instantiate the new object
            List<GameObject> gameObjectList = new List<GameObject>();

            for (int j = 0; j < numberOfRow; j++)
            {
                for (int i = 0; i < numberOfCollumn; i++)
                {
                    GameObject gridObject = gridUnitList[i, j];

                    if (gridObject.GetComponent<GridUnit>().objectOnThisGridUnit == null)
                    {
                        gameObjectList.Add(gridObject);
                    }
                }
            }

            // Each chosen cell is removed from the list, so no two starting boxes share a cell.
            for (int g = 0; g < Mathf.Min(numberOfCollumn, numberOfRow) - 1; g++)
            {
                // get a random index of an empty position in the list
                int randomIndex = UnityEngine.Random.Range(0, gameObjectList.Count);
                Instantiate(boxPrefab, gameObjectList[randomIndex].transform.position + new Vector3(0f, spacing, 0f), Quaternion.identity);
                gameObjectList.RemoveAt(randomIndex);
            }

        }

        /// <summary>
        /// Shifts the grid back by half its extent so its middle lands on the original position;
        /// with 5 cells and spacing 1 the offset is 2 on X and on Z, so cells span -2 to 2.
        /// </summary>
        void MoveGridToCenter()
        {
            transform.position = (defaultPosition - new Vector3((numberOfRow - 1) * spacing / 2, 0f, (numberOfCollumn - 1) * spacing / 2));
        }

        private void OnMegaPointCubeDestroyBoxes()
        {
            // Makes the next snap check wait 0.5 s before looking at the grid.
            boxesIsbeingDestroyed = true;
        }

        private void OnPlayerSnapToGrid()
        {
            // isChecking stays true until WaitForBoxSnapIntoPosition finishes, marking the whole
            // spawn-and-score pass as busy.
            isChecking = true;
            StartCoroutine(WaitForBoxSnapIntoPosition());
        }

        /// <summary>
        /// A new box is spawned only when no line is already full (CheckGetScore(false) finds
        /// nothing). Otherwise the pass goes straight to the end check and clearing.
        /// </summary>
        IEnumerator WaitForBoxSnapIntoPosition()
        {
            if (boxesIsbeingDestroyed)
                yield return new WaitForSeconds(0.5f);
            boxesIsbeingDestroyed = false;
            yield return new WaitForEndOfFrame();
            // Passing false only counts full lines and destroys nothing.
            if (CheckGetScore(false) == 0)
            {
                List<GameObject> gridObjectList = new List<GameObject>();
                
                for (int j = 0; j < numberOfRow; j++)
                {
                    for (int i = 0; i < numberOfCollumn; i++)
                    {
                        GameObject gridObject = gridUnitList[i, j];
                        // Candidates are empty cells where one more box would not leave a row or
                        // column one short of full; see CheckValidBoxIndex.
                        if (gridObject.GetComponent<GridUnit>().objectOnThisGridUnit == null && CheckValidBoxIndex(gridObject.GetComponent<GridUnit>()))
                        {
                            gridObjectList.Add(gridObject);
                        }
                    }
                }
                GameObject prefabCreate = boxPrefab;
                // The prefab is picked once per pass, so every retry below places the same kind of
                // box.
                if (UnityEngine.Random.value < staticBoxFrequency)
                {
                    prefabCreate = staticboxPrefab;
                }
                if (gridObjectList.Count > 0)
                {
                    // Random.Range with ints excludes the upper bound, so any cell can be the first
                    // pick.
                    int randomIndex = UnityEngine.Random.Range(0, gridObjectList.Count);
                    for (int i = 0; i < gridObjectList.Count; i++)
                    {
                        // Tries the cells in order from the first pick, wrapping round, so each
                        // cell is tried once. Example with 5 cells starting at 1: tries 1, 2, 3, 4, 0.
                        int tryIndex = (randomIndex + i) % gridObjectList.Count;
                        GameObject gridBox = gridObjectList[tryIndex];
                        GameObject newBox = Instantiate(prefabCreate, gridBox.transform.position + new Vector3(0f, spacing, 0f), Quaternion.identity);
                        // The cell is claimed before the move test so CheckGridToMove sees the new
                        // box as blocking.
                        gridBox.GetComponent<GridUnit>().objectOnThisGridUnit = newBox;
                        // A box that would leave the player no move is destroyed inside
                        // CheckIfPlayerAbleToMove, and the cell's claim is cleared before the next
                        // cell is tried.
                        if (CheckIfPlayerAbleToMove(newBox)) break;
                        gridBox.GetComponent<GridUnit>().objectOnThisGridUnit = null;
                    }
                }
                else
                {
                    // No cell qualifies, so a box is put directly beside the player.
                    InstantiateFinalBoxToEndGame();
                }
            }
            yield return new WaitForSeconds(0.1f);
            yield return new WaitForEndOfFrame();
            // If the player has no move, CheckEndGame calls Die and the clearing step is skipped.
            if (!CheckEndGame())
            {
                yield return new WaitForEndOfFrame();
                // Passing true now destroys the boxes of every full line and spawns point cubes in
                // their place.
                if (CheckGetScore(true) > 0)
                {
                    //When box dissapears - wait for few second which is equal animation time
                    yield return new WaitForSeconds(0.7f);
                }
            }
            isChecking = false;
        }


        /// <summary>
        /// Returns true if any of the four directions 0 to 3 gives CheckGridToMove a result above
        /// 0. Otherwise it destroys the new box at once with DestroyImmediate, so it is already
        /// gone when the next cell is tried.
        /// </summary>
        bool CheckIfPlayerAbleToMove(GameObject newBox)
        {
            bool canMove = false;
            for (int i = 0; i < 4; i++)
            {
                if (playerController.CheckGridToMove((PlayerController.PlayerMoveDir)i) > 0)
                {
                    canMove = true;
                    break;
                }
            }
            if (!canMove)
            {
                DestroyImmediate(newBox);
            }
            return canMove;
        }

        /// <summary>
        /// Tries the four neighbours of the player's cell in a fixed order (x - 1, x + 1, y - 1, y
        /// + 1) and places one box on the first that is inside the grid and empty. For a player at
        /// (0, 2) the left test fails on x - 1 = -1, so (1, 2) is tried next.
        /// </summary>
        void InstantiateFinalBoxToEndGame()
        {
            Vector2 playerPos = playerController.playerIndex;

            if (playerPos.x - 1 >= 0 && playerPos.x - 1 <= numberOfCollumn - 1 && playerPos.y >= 0 && playerPos.y <= numberOfRow - 1 && gridUnitList[(int)playerPos.x - 1, (int)playerPos.y].GetComponent<GridUnit>().objectOnThisGridUnit == null)
            {
                Instantiate(boxPrefab, gridUnitList[(int)playerPos.x - 1, (int)playerPos.y].transform.position + new Vector3(0f, spacing, 0f), Quaternion.identity);

            }
            else if (playerPos.x + 1 >= 0 && playerPos.x + 1 <= numberOfCollumn - 1 && playerPos.y >= 0 && playerPos.y <= numberOfRow - 1 && gridUnitList[(int)playerPos.x + 1, (int)playerPos.y].GetComponent<GridUnit>().objectOnThisGridUnit == null)
            {
                Instantiate(boxPrefab, gridUnitList[(int)playerPos.x + 1, (int)playerPos.y].transform.position + new Vector3(0f, spacing, 0f), Quaternion.identity);

            }
            else if (playerPos.x >= 0 && playerPos.x <= numberOfCollumn - 1 && playerPos.y - 1 >= 0 && playerPos.y - 1 <= numberOfRow - 1 && gridUnitList[(int)playerPos.x, (int)playerPos.y - 1].GetComponent<GridUnit>().objectOnThisGridUnit == null)
            {
                Instantiate(boxPrefab, gridUnitList[(int)playerPos.x, (int)playerPos.y - 1].transform.position + new Vector3(0f, spacing, 0f), Quaternion.identity);

            }
            else if (playerPos.x >= 0 && playerPos.x <= numberOfCollumn - 1 && playerPos.y + 1 >= 0 && playerPos.y + 1 <= numberOfRow - 1 && gridUnitList[(int)playerPos.x, (int)playerPos.y + 1].GetComponent<GridUnit>().objectOnThisGridUnit == null)
            {
                Instantiate(boxPrefab, gridUnitList[(int)playerPos.x, (int)playerPos.y + 1].transform.position + new Vector3(0f, spacing, 0f), Quaternion.identity);

            }
        }

        #region Check Game State

        /// <summary>
        /// Uses the same four-direction test as CheckIfPlayerAbleToMove, but on failure it calls
        /// Die on the player; it returns true when the game should end.
        /// </summary>
        bool CheckEndGame()
        {
            bool canMove = false;
            for (int i = 0; i < 4; i++)
            {
                if (playerController.CheckGridToMove((PlayerController.PlayerMoveDir)i) > 0)
                {
                    canMove = true;
                    break;
                }
            }
            if (!canMove)
            {
                playerController.Die();
            }
            return (!canMove);
        }



        /// <summary>
        /// Counts the Boxes, StaticBoxes and the player in the cell's column and in its row. If
        /// either line already holds exactly size - 1 of them, a new box there would fill it, so
        /// the cell is rejected. On a 5 by 5 grid a column with 4 occupants makes every empty cell
        /// in it invalid. The player counts here, though CheckGetScore counts only boxes.
        /// </summary>
        bool CheckValidBoxIndex(GridUnit grid)
        {

            bool validIndex = true;
            int count = 0;
            for (int i = 0; i < numberOfRow; i++)
            {
                GridUnit valueGrid = gridUnitList[(int)grid.gridUnitIndex.x, i].GetComponent<GridUnit>();
                if (valueGrid.objectOnThisGridUnit != null)
                {
                    if (valueGrid.objectOnThisGridUnit.GetComponent<Box>() != null || valueGrid.objectOnThisGridUnit.GetComponent<StaticBox>() != null || valueGrid.objectOnThisGridUnit.GetComponent<PlayerController>() != null)
                    {
                        count++;
                    }
                }
            }
            if (count == numberOfRow - 1) validIndex = false;

            count = 0;
            for (int i = 0; i < numberOfCollumn; i++)
            {
                GridUnit valueGrid = gridUnitList[i, (int)grid.gridUnitIndex.y].GetComponent<GridUnit>();
                if (valueGrid.objectOnThisGridUnit != null)
                {
                    if (valueGrid.objectOnThisGridUnit.GetComponent<Box>() != null || valueGrid.objectOnThisGridUnit.GetComponent<StaticBox>() != null || valueGrid.objectOnThisGridUnit.GetComponent<PlayerController>() != null)
                    {
                        count++;
                    }
                }
            }
            if (count == numberOfCollumn - 1) validIndex = false;

            return validIndex;
        }

        /// <summary>
        /// A row or column is full when every cell holds a Box or StaticBox; each full line adds
        /// its length to the returned score. The boxes of all full lines go into one list without
        /// duplicates, so a box where a full row crosses a full column is destroyed once. Example
        /// on 5 by 5: one full row plus one full column scores 10 but clears 9 boxes.
        /// </summary>
        int CheckGetScore(bool destroy)
        {
            int score = 0;
            List<GameObject> boxCountList = new List<GameObject>();
            for (int j = 0; j < numberOfRow; j++)
            {
                // First pass walks each row j across all columns; the second pass below walks each
                // column.
                List<GameObject> objectList = new List<GameObject>();
                for (int i = 0; i < numberOfCollumn; i++)
                {
                    GridUnit gridObject = gridUnitList[i, j].GetComponent<GridUnit>();
                    if (gridObject.objectOnThisGridUnit != null && gridObject.objectOnThisGridUnit.GetComponent<Box>() != null)
                    {
                        objectList.Add(gridObject.objectOnThisGridUnit.GetComponent<Box>().gameObject);
                    }
                    else if (gridObject.objectOnThisGridUnit != null && gridObject.objectOnThisGridUnit.GetComponent<StaticBox>() != null)
                    {
                        objectList.Add(gridObject.objectOnThisGridUnit.GetComponent<StaticBox>().gameObject);
                    }
                }
                if (objectList.Count == numberOfCollumn)
                {
                    foreach (GameObject box in objectList)
                    {
                        if (!boxCountList.Contains(box))
                        {
                            boxCountList.Add(box);
                        }

                    }
                    GetScore(numberOfCollumn);
                    score += numberOfCollumn;
                }
            }
            for (int j = 0; j < numberOfCollumn; j++)
            {
                List<GameObject> objectList = new List<GameObject>();
                for (int i = 0; i < numberOfRow; i++)
                {
                    GridUnit gridObject = gridUnitList[j, i].GetComponent<GridUnit>();
                    if (gridObject.objectOnThisGridUnit != null && gridObject.objectOnThisGridUnit.GetComponent<Box>() != null)
                    {
                        objectList.Add(gridObject.objectOnThisGridUnit.GetComponent<Box>().gameObject);
                    }
                    else if (gridObject.objectOnThisGridUnit != null && gridObject.objectOnThisGridUnit.GetComponent<StaticBox>() != null)
                    {
                        objectList.Add(gridObject.objectOnThisGridUnit.GetComponent<StaticBox>().gameObject);
                    }
                }
                if (objectList.Count == numberOfRow)
                {
                    foreach (GameObject box in objectList)
                    {
                        if (!boxCountList.Contains(box))
                        {
                            boxCountList.Add(box);
                        }

                    }
                    GetScore(numberOfRow);
                    score += numberOfRow;
                }
            }
            if (destroy)
            {
                foreach (GameObject item in boxCountList)
                {
                    // The position is read before DestroyBoxes destroys the item, so the point
                    // cube can appear where the box stood.
                    Vector3 tempPos = item.transform.position;
                    bool hasStaticBox = DestroyBoxes(item);
                    GameObject prefabInstantiate = pointCubePrefab;
                    // A cleared StaticBox yields the mega point cube instead of the normal one.
                    if (hasStaticBox) prefabInstantiate = megaPointCube;
                    StartCoroutine(SpawnPointCube(prefabInstantiate, tempPos));
                }
            }
            return score;
        }

        /// <summary>
        /// Destroy and create effect box overleping and remove check event.
        /// </summary>
        /// <param name="item">reference object which send event. Box and StaticBox muts having implement</param>
        bool DestroyBoxes(GameObject item)
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.destroyBox, false, true);
            bool hasStaticBox = false;
            // Flags the box as going to die before it is destroyed; only a StaticBox makes the
            // method return true.
            if (item.GetComponent<Box>() != null)
            {
                item.GetComponent<Box>().isGoingToDie = true;
            }
            else if (item.GetComponent<StaticBox>() != null)
            {
                item.GetComponent<StaticBox>().isGoingToDie = true;
                hasStaticBox = true;
            }
            // The visible destroy animation plays on a copy without its BoxCollider, so the copy
            // does not collide while the original is removed at once.
            GameObject newBox = Instantiate(item);
            Destroy(newBox.GetComponent<BoxCollider>());
            Destroy(item);
            newBox.GetComponent<Animator>().SetTrigger("Destroy");
            // The copy lives 0.7 s, the same time WaitForBoxSnapIntoPosition waits after clearing
            // lines.
            GameObject.Destroy(newBox, 0.7f);
            return hasStaticBox;
        }

        IEnumerator SpawnPointCube(GameObject instantiatePointCubePrefab, Vector3 position)
        {
            // Waits for the end of the frame, so the cube appears after the loop over cleared
            // boxes has finished.
            yield return new WaitForEndOfFrame();
            Instantiate(instantiatePointCubePrefab, position, Quaternion.identity);
        }

        // Get Score
        void GetScore(int score)
        {
        }
        #endregion


    }
}
