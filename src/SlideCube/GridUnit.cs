/*
 * Holds one grid cell's [x, y] index and the object standing on it. Whenever the player changes
 * position, it clears that reference if it points to the player or a Box, while a StaticBox
 * reference is kept.
 */
using UnityEngine;

namespace SlideCube
{
    public class GridUnit : MonoBehaviour
    {
        public GameObject objectOnThisGridUnit;
        public Vector2 gridUnitIndex = new Vector2(-1, -1);

        // Use this for initialization
        void Start()
        {
            // Subscribes to a static event, so OnDestroy must unsubscribe or the event would keep
            // calling into this destroyed unit.
            PlayerController.PlayerHasChangedPosition += OnPlayerChangePosition;
        }

        private void OnDestroy()
        {
            PlayerController.PlayerHasChangedPosition -= OnPlayerChangePosition;
        }

        void OnPlayerChangePosition()
        {

            if (objectOnThisGridUnit != null && objectOnThisGridUnit.GetComponent<PlayerController>() != null)
            {
                objectOnThisGridUnit = null;
                return;
            }
            else if (objectOnThisGridUnit != null && objectOnThisGridUnit.GetComponent<Box>() != null)
            {
                objectOnThisGridUnit = null;
            }
        }
    }
}
