/*
 * Inspector settings for score reporting: an off switch and a leaderboard name that defaults to
 * "Score".
 */
using UnityEngine;

namespace SlideCube
{
    public class ScoreReporter : MonoBehaviour
    {
        [Header("选中以禁用自动分数报告")]
        public bool disable = false;

        [Header("使用EasyMobile声明的报告得分的排行榜名称")]
        public string leaderboardName = "Score";
    }
}
