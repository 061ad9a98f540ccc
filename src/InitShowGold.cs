/*
 * Shows GameGridManager's gold balance in the Text on the same object, when enabled and whenever
 * RefreshGold is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitShowGold : MonoBehaviour
{
    public static InitShowGold _instance;
    void Start()
    {
        // Set in Start, not Awake, so a RefreshGold call made before this object's first Start
        // finds _instance unset.
        _instance = this;
    }
    void OnEnable()
    {
        GetComponent<Text>().text = GameGridManager.instance.GetGold().ToString();
    }
    public void RefreshGold()
    {
        GetComponent<Text>().text = GameGridManager.instance.GetGold().ToString();
    }
}
