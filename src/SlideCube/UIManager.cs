using UnityEngine;
using UnityEngine.UI;

namespace SlideCube
{
    /// <summary>
    /// Shows the screen for the game state: the menu (board choice, shop, Play) in Prepare, the
    /// game-over panel on GameOver, and the score while the game runs. The player is hidden in
    /// Prepare and shown in Playing, so it enables again with the hero chosen in the menu.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        public GameObject menu;
        public GameObject gameOverPanel;
        public Text scoreText;

        private void OnEnable()
        {
            GameManager.GameStateChanged += OnGameStateChanged;
        }

        private void OnDisable()
        {
            GameManager.GameStateChanged -= OnGameStateChanged;
        }

        // The first state, Prepare, raises no GameStateChanged, so the screen is set here once.
        void Start()
        {
            OnGameStateChanged(GameManager.Instance.GameState, GameManager.Instance.GameState);
        }

        void Update()
        {
            scoreText.text = ScoreManager.Instance.Score.ToString();
        }

        private void OnGameStateChanged(GameState newState, GameState oldState)
        {
            menu.SetActive(newState == GameState.Prepare);
            gameOverPanel.SetActive(newState == GameState.GameOver);
            if (newState == GameState.Prepare) GameManager.Instance.HidePlayer();
            if (newState == GameState.Playing) GameManager.Instance.ShowPlayer();
        }

        public void RestartGame()
        {
            GameManager.Instance.RestartGame();
        }
    }
}
