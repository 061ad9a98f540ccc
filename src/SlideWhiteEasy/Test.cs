using UnityEngine;

namespace SlideWhiteEasy {
    public class Test : MonoBehaviour {
        public SlideCube.UIManager uIManager;
        // Start is called before the first frame update
        void Start() {

        }

        // Update is called once per frame
        void Update() {
            // Debug keys: T stops music, R resumes it; T wins if both are pressed in one frame.
            if (Input.GetKeyDown(KeyCode.T)) {
                SlideCube.SoundManager.Instance.StopMusic();
            }else if(Input.GetKeyDown(KeyCode.R)) {
                SlideCube.SoundManager.Instance.ResumeMusic();
            }
        }
    }
}
