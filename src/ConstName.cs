/// <summary>
/// Shared constants: PlayerPrefs keys for map page, hero, grid, user and gold, six hero and six
/// grid IDs with gold prices, reward amounts, and the string that GameGridManager.AddUserGold
/// compares its first argument against.
/// </summary>
public class ConstName 
{
    /// <summary>
    /// CustomScr.Init reads this key for the starting page, but only when isPay is set.
    /// </summary>
    internal static readonly string ScroolIndex = "ScroolIndex";//当前地图类型
    internal static readonly string Hero = "GHero";//当前英雄Key
    internal static readonly string Grid = "GGrid";

    internal static readonly string User = "GUser";

    internal static readonly string[] HeroIDArr = new string[6] { "H1", "H2", "H3", "H4", "H5", "H6"};
    internal static readonly string[] GridIDArr = new string[6] { "G1", "G2", "G3", "G4", "G5", "G6" };

    /// <summary>
    /// Price for the first item of either list; later items use the BuyH or BuyG value with the
    /// matching number.
    /// </summary>
    internal static readonly int Buy1 = 0;
    internal static readonly int BuyH2 = 500;
    internal static readonly int BuyH3 = 1500;
    internal static readonly int BuyH4 = 2000;
    internal static readonly int BuyH5 = 3000;
    internal static readonly int BuyH6 = 4000;

    internal static readonly int BuyG2 = 500;
    internal static readonly int BuyG3 = 1500;
    internal static readonly int BuyG4 = 2000;
    internal static readonly int BuyG5 = 3000;
    internal static readonly int BuyG6 = 4000;

    /// <summary>
    /// 假道具
    /// </summary>
    internal static readonly int Prop = 50;
    /// <summary>
    /// 每日赠送金币
    /// </summary>
    internal static readonly int AddGold = 500;
    internal static readonly int AddSimple = 10;

    /// <summary>
    /// GameGridManager loads the balance from this key in Awake and writes it back when gold
    /// changes or the object is destroyed.
    /// </summary>
    internal static readonly string Gold = "GGold";//当前金币值持久化Key
    /// <summary>
    /// 视频的钥匙
    /// </summary>
    internal static readonly string Token = "ToKenX";//视频验证
}
