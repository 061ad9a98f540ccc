/*
 * Help panel that restarts the game and destroys itself when closed.
 */
using UnityEngine;

namespace SlideWhiteEasy {
    public class HelpGame : MonoBehaviour {
        public SlideCube.UIManager manager;
        private void Start() {
            
        }

        public void CloseHelp() {
            // Requires manager to be assigned, or this call throws.
            manager.RestartGame();
            Destroy(this.gameObject);
        }
    }
}
