/*
 * Holds ad identifier strings as static readonly fields, read by name from other classes;
 * RMBManager.InitRMB reads AppGameID.
 */
using UnityEngine;

public class ConstRMB 
{
    public static readonly string AppGameID = "YOUR_ADMOB_APP_ID"; //AdMob 应用ID
    public static readonly string AppHengFuID = "YOUR_ADMOB_BANNER_ID";
    public static readonly string AppShiPinID = "YOUR_ADMOB_REWARDED_ID";
    /// <summary>
    /// The Test fields are separate from the App fields, so the identifier used depends only on
    /// which field a caller reads.
    /// </summary>
    public static readonly string TestHengFuID = "ca-app-pub-3940256099942544/6300978111";
    public static readonly string TestChaYeID = "ca-app-pub-3940256099942544/1033173712";
    public static readonly string TestJiLiShiPinID = "ca-app-pub-3940256099942544/5224354917";
    public static readonly string TestYuanShengShiPinID = "ca-app-pub-3940256099942544/2247696110";
}
