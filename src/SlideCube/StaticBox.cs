using UnityEngine;

namespace SlideCube
{
    /// <summary>
    /// A box that never moves. GameManager records it on its grid unit when it spawns, and the
    /// record stays, so it stops the player.
    /// </summary>
    public class StaticBox : MonoBehaviour
    {
        public bool isGoingToDie = false;
    }
}
