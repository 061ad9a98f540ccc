/*
 * Lets any code show or hide one of six GameObject parts of a cube through static setters, which
 * all go through the single component recorded by Awake. Each setter needs that Awake to have run
 * and the chosen field to be assigned.
 */
using UnityEngine;

namespace SlideCube
{
    /// <summary>
    /// Holds the six parts of the cube; the static setters show or hide a part of the one in the
    /// scene.
    /// </summary>
    public class ChengeCube : MonoBehaviour
    {
        /// <summary>
        /// Each Awake overwrites this, so with two such components the last to wake receives every
        /// call.
        /// </summary>
        static ChengeCube instance;
        public GameObject downCube;
        public GameObject upCube;
        public GameObject backCube;
        public GameObject forwardCube;
        public GameObject leftCube;
        public GameObject rightCube;

        private void Awake()
        {
            instance = this;
        }

        public static void SetDownCube(bool state)
        {
            instance.downCube.SetActive(state);
        }

        public static void SetUpCube(bool state)
        {
            instance.upCube.SetActive(state);
        }

        public static void SetBackCube(bool state)
        {
            instance.backCube.SetActive(state);
        }

        public static void SetForwardCube(bool state)
        {
            instance.forwardCube.SetActive(state);
        }

        public static void SetLeftCube(bool state)
        {
            instance.leftCube.SetActive(state);
        }

        public static void SetRightCube(bool state)
        {
            instance.rightCube.SetActive(state);
        }
    }
}
