/*
 * Holds inspector settings for score-based achievements: an off switch and a list pairing each
 * achievement name with the score that unlocks it.
 */
using UnityEngine;

namespace SlideCube
{
    public class AchievementUnlocker : MonoBehaviour
    {
        [Header("选中以禁用自动成就解锁")]
        public bool disable = false;

        [Header("要解锁的成就列表")]
        public ScoreAchievement[] achievements;

        [System.Serializable]
        public struct ScoreAchievement
        {
            public string achievementName;
            public int scoreToUnlock;
        }
    }
}
