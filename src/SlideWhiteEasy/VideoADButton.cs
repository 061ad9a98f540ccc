using UnityEngine;
using UnityEngine.UI;

namespace SlideWhiteEasy {
    public class VideoADButton : MonoBehaviour {
        public string placementId = "rewardedVideo";
        string gameId = "YOUR_GAME_ID";
        private Button adButton;

        // Start is called before the first frame update
        void Start() {
            adButton = GetComponent<Button>();
            // With no Button on this object, the click listener is never added and clicks cannot
            // reach ShowAd.
            if (adButton) adButton.onClick.AddListener(ShowAd);
        }

        // Update is called once per frame
        void Update() {
            if (adButton) { }

        }

        void ShowAd() {

        }
    }
}
