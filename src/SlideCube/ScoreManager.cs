/*
 * Keeps one integer score behind a static Instance that Awake sets; Reset sets it to zero and
 * AddScore adds any amount, negative included.
 */
using UnityEngine;

namespace SlideCube
{
    public class ScoreManager : MonoBehaviour
    {
        public static ScoreManager Instance { get; private set; }

        public int Score { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        public void Reset()
        {
            Score = 0;
        }

        public void AddScore(int amount)
        {
            Score += amount;
        }
    }
}
