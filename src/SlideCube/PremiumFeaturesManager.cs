/*
 * Keeps a single persistent holder of the premium-features switch: the first Awake claims Instance
 * and survives scene loads, and any later copy destroys its own GameObject.
 */
using UnityEngine;

namespace SlideCube
{
    /// <summary>
    /// 切换高级功能及其支持插件的单例设计模式。
    /// 将需要 EM 支持的组件附加到此游戏对象。
    /// </summary>
    public class PremiumFeaturesManager : MonoBehaviour
    {
        [Header("选中以启用高级功能（需要EasyMobile插件）")]
        public bool enablePremiumFeatures = true;

        public static PremiumFeaturesManager Instance { get; private set; }

        void Awake()
        {
            // 确保只有一个 Instance 存在
            if (Instance)
            {
                Destroy(gameObject);
                return;
            }

            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
