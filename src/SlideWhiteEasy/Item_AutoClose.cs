/*
 * Deactivates its GameObject two seconds after every enable.
 */
using UnityEngine;

namespace SlideWhiteEasy {
    public class Item_AutoClose : MonoBehaviour {
        private void OnEnable() {
            // The string must match the method name below.
            Invoke("Close", 2);
        }

        private void Close() {
            gameObject.SetActive(false);
        }
    }
}
