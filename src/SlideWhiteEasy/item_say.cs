/*
 * Logs mouse hovers: OnMouseEnter reports entering this object's collider, and Update raycasts
 * from the main camera each frame, logging whatever it hits.
 */
using UnityEngine;
namespace SlideWhiteEasy {
    public class item_say : MonoBehaviour {
        public Camera cam;
        private void OnMouseEnter() {
            print(transform + "enter");
        }

        void Update() {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit)) {
                // The line shows only in the Scene view and lasts one frame.
                Debug.DrawLine(ray.origin, hit.point);
                print(hit.transform);
            }
        }
    }
}
