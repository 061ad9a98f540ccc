/*
 * Tip popup singleton: ShowTip puts text into txt and activates tip, and a repeat call only
 * replaces the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUICanvas : MonoBehaviour
{
    public static GameUICanvas instance;
    public Text txt;
    private void Awake()
    {
        instance = this;
    }
    public GameObject tip;
    public void ShowTip(string str)
    {
        txt.text = str;
        tip.gameObject.SetActive(true);
    }
   

}
