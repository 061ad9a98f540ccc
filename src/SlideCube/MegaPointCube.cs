/*
 * A grid pickup that, when the player touches it, clears every Box and StaticBox in its grid row
 * and column and spawns a new pickup where each one stood. On Start it snaps its index to the
 * nearest grid unit through PlayerController, then removes itself unless the game state is
 * Playing. Touching a Box only removes the pickup. Each cleared box is replaced by a collider-less
 * copy that plays its "Destroy" animation, and the static event is raised once per cleared box.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
namespace SlideCube
{
    public class MegaPointCube : MonoBehaviour
    {

        /// <summary>
        /// Stays (-1,-1,0) until SetOnGrid runs. DestroyBox uses x as the column index and y as the
        /// row index into gridUnitList.
        /// </summary>
        public Vector3 megaPointCubeIndex = new Vector3(-1, -1);

        public GameObject pointCubePrefab;
        /// <summary>
        /// Prefab spawned where a StaticBox was cleared, so clearing a static box yields another
        /// pickup of this kind. Ordinary boxes get pointCubePrefab.
        /// </summary>
        public GameObject megaPointCube;

        /// <summary>
        /// Raised from DestroyBox once for each box cleared, after its replacement pickup is
        /// spawned.
        /// </summary>
        public static event Action MegaPointCubeDestroyingBoxes;


		// Use this for initialization
		void Start()
		{
            // The index is set before the state check, so it is filled in even when the object is
            // then removed.
            SetOnGrid();

            //if this cube was pushed into the Grid while the game was Playing, then Destroy
            if (!(GameManager.Instance.GameState.Equals(GameState.Playing)))
			{
                Destroy(gameObject);
			}
		}


        //set it on grid based on where it was spawned
        void SetOnGrid()
        {

            GridUnit tempGridUnit = PlayerController.FindNeareastGrid(transform);
            megaPointCubeIndex = tempGridUnit.gridUnitIndex;
        }


        private void OnTriggerEnter(Collider other)
        {
            if (other.tag.Equals("Player"))
            {
                // Sound and extraScore are applied before the row and column are cleared, and the
                // pickup removes itself last.
                SoundManager.Instance.PlaySound(SoundManager.Instance.getMegaPoint, false);
                ScoreManager.Instance.AddScore(GameManager.Instance.extraScore);
                DestroyBox();
                Destroy(gameObject);
            }
            else if (other.tag.Equals("Box"))
            {
                Destroy(gameObject);
            }
        }


        void DestroyBox()
        {
            // Union of row and column boxes. For a pickup at (2,3) on a 5x5 grid, the row scan
            // reads cells [0..4,3] and the column scan reads [2,0..4]. Cell (2,3) is in both, so
            // the Contains checks keep any box there from being handled twice.
            List<GameObject> boxesToInstantiPointCube = new List<GameObject>();

            List<GameObject> rowBoxes = new List<GameObject>();
            for (int i = 0; i < GameManager.Instance.numberOfCollumn; i++)
            {
                GridUnit tempGridUnit = GameManager.Instance.gridUnitList[i, (int)megaPointCubeIndex.y].GetComponent<GridUnit>();

                // Box is tested before StaticBox, so an object carrying both is collected once,
                // under the Box branch.
                if ((tempGridUnit.objectOnThisGridUnit != null) && (tempGridUnit.objectOnThisGridUnit.GetComponent<Box>() != null))
                {
                    rowBoxes.Add(tempGridUnit.objectOnThisGridUnit.GetComponent<Box>().gameObject);
                }
                else if ((tempGridUnit.objectOnThisGridUnit != null) && (tempGridUnit.objectOnThisGridUnit.GetComponent<StaticBox>() != null))
                {
                    rowBoxes.Add(tempGridUnit.objectOnThisGridUnit.GetComponent<StaticBox>().gameObject);
                }
            }

            foreach (GameObject item in rowBoxes)
            {
                if (!boxesToInstantiPointCube.Contains(item))
                    boxesToInstantiPointCube.Add(item);
            }

            List<GameObject> columnBoxes = new List<GameObject>();
            for (int j = 0; j < GameManager.Instance.numberOfRow; j++)
            {
                GridUnit tempGridUnit = GameManager.Instance.gridUnitList[(int)megaPointCubeIndex.x, j].GetComponent<GridUnit>();

                if ((tempGridUnit.objectOnThisGridUnit != null) && (tempGridUnit.objectOnThisGridUnit.GetComponent<Box>() != null))
                {
                    columnBoxes.Add(tempGridUnit.objectOnThisGridUnit.GetComponent<Box>().gameObject);
                }
                else if ((tempGridUnit.objectOnThisGridUnit != null) && (tempGridUnit.objectOnThisGridUnit.GetComponent<StaticBox>() != null))
                {
                    columnBoxes.Add(tempGridUnit.objectOnThisGridUnit.GetComponent<StaticBox>().gameObject);
                }
            }

            foreach (GameObject item in columnBoxes)
            {
                if (!boxesToInstantiPointCube.Contains(item))
                    boxesToInstantiPointCube.Add(item);
            }

            //done selecting boxes, start destroying and spawning now
            foreach (GameObject item in boxesToInstantiPointCube)
            {
                // Position is read before the box is destroyed, so the new pickup lands on the
                // cleared cell.
                Vector3 tempPos = item.transform.position;
                // True only when the item had a StaticBox component. This selects the
                // megaPointCube prefab instead of the plain point cube.
                bool isStaticBox =  DestroyBoxButKeepTheAnimation(item);
                GameObject prefabToInstantiate = pointCubePrefab;
                if (isStaticBox)
				{
                    prefabToInstantiate = megaPointCube;
				}

                Instantiate(prefabToInstantiate, tempPos, Quaternion.identity);
                MegaPointCubeDestroyingBoxes();
            }



        }



		bool DestroyBoxButKeepTheAnimation(GameObject item)
		{

            bool isStaticCube = false;

            if (item.GetComponent<Box>() != null)
            {
                item.GetComponent<Box>().isGoingToDie = true;
            }
            else if (item.GetComponent<StaticBox>() != null)
			{
                item.GetComponent<StaticBox>().isGoingToDie = true;
                isStaticCube = true;
			}

            //create a temp box with exactly the same variables
            GameObject tempBox = Instantiate(item);
            //this temp box has collider, we don't want it to have collider, because it is flying around and will be calling ScoreManager too
            Destroy(tempBox.GetComponent<BoxCollider>());

            //destroy the actual box
            Destroy(item);

            //play the destroy animation on the temp box
            tempBox.GetComponent<Animator>().SetTrigger("Destroy");

            // The animation copy is removed after 0.7 seconds, whether or not the animation has
            // finished.
            Destroy(tempBox, 0.7f);


            return isStaticCube;
        }



    }
}
