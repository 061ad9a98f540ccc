using UnityEngine;

/// <summary>
/// The rewarded-video button's hook. No ad network is here and none is rebuilt, so no video ever
/// fills: ShowAd gives the player the no-fill compensation instead.
/// </summary>
public class ExampleScript : MonoBehaviour
{
    public static ExampleScript instance;

    private void Awake()
    {
        instance = this;
    }

    public void ShowAd()
    {
        VUHandler.instance.AddSimpleGlod();
    }
}
