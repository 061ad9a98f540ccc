/*
 * Ad component that implements IRMB. Show starts WaitForAd, a coroutine that yields once and then
 * ends, inside a try whose catch ignores failures, while Init and DestoryShow do nothing. The
 * methods taking (object sender, EventArgs e) have the shape of standard .NET event handlers; of
 * these only the closed handler acts, calling LoadCatch, which is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ShiPinManager : MonoBehaviour, IRMB
{

    /// <summary>
    /// Public, so an inspector value replaces this default.
    /// </summary>
    public string placementId = "rewardedVideo";
    /// <summary>
    /// 手动显示
    /// </summary>
    public void ShowAd()
    {
     
    }


    System.Collections.IEnumerator WaitForAd()
    {
        yield return null;
    }

    
    public void Init()
    {
    }
    private void LoadCatch()
    {
    }
    public void Show()
    {
        try
        {
            StartCoroutine(WaitForAd());
        }
        catch
        {

        }
    }
    public void DestoryShow()
    {

    }

    void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs e)
    {
    }

    void HandleRewardBasedVideoClosed(object sender, System.EventArgs e)
    {
        try
        {
            LoadCatch();
        }
        catch
        {
        }

    }

    void HandleRewardBasedVideoStarted(object sender, System.EventArgs e)
    {
    }
    void HandleRewardBasedVideoOpened(object sender, System.EventArgs e)
    {
    }

    void HandleRewardBasedVideoLoaded(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Inside this method the parameter placementId hides the field of the same name.
    /// </summary>
    public void OnUnityAdsReady(string placementId)
    {
    }

    public void OnUnityAdsDidError(string message)
    {
    }

    public void OnUnityAdsDidStart(string placementId)
    {
    }
}
