/*
 * Each instance drives one row of shop buttons whose GameObject names are item ids. Clicks send
 * the button name to ShopManager.Request. SetState paints the matching button red and the others
 * white. It then stores the id in prefs and in ShopManager's current field for the category, which
 * it picks by the letter in the id.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 选择状态 挂载到所有关联商店的LeftPritorty，RightPritorty下，
/// </summary>
public class ShopSelectState : MonoBehaviour
{
    /// <summary>
    /// 按钮组
    /// </summary>
    public Button[] BtnArr;
    public ShopManager shop;



    void Start()
    {
        for (int i = 0; i < BtnArr.Length; i++)
        {
            // The button is copied into a local so that each lambda captures its own button
            // instead of the shared loop variable.
            Button btn = BtnArr[i];
            btn.onClick.AddListener(() =>
            {
                SendSelectRequest(btn.name);
            });
        }
    }

    /// <summary>
    /// 发送选择状态的行为，比如这是一个选择英雄按钮脚本，他会通知脚本，我点击了
    /// BTN【红色代表选中状态】，要求脚本怎么反应，脚本就选择部分激活显示，并且记录
    /// 当前选中状态
    /// </summary>
    /// <param name="str"></param>
    void SendSelectRequest(string str)
    {
        ShopManager.instance.Request(str);

    }


    /// <summary>
    /// 接收别的脚本过来的选择请求
    /// </summary>
    public void ReceiveSelectRequest(string str, int id)
    {
        
        
    }
    /// <summary>
    /// 初始化状态的
    /// </summary>
    /// <param name="current"></param>
    internal void SetState(string current)
    {
        //红色表示选中
        for (int i = 0; i < BtnArr.Length; i++)
        {
            // If no button name matches exactly, all buttons turn white, but the id is still saved
            // below.
            if(BtnArr[i].name.Equals(current))
            {
                BtnArr[i].GetComponent<Image>().color = Color.red;
            }
            else
            {
                BtnArr[i].GetComponent<Image>().color = Color.white;
            }
        }

        // An id containing neither "H" nor "G" is highlighted but not saved.
        if (current.Contains("H"))
        {
            GamePlayerPrefs.SaveString(ConstName.Hero, current);
             ShopManager.instance.currentHero = current;
        }
        else if (current.Contains("G"))
        {
            GamePlayerPrefs.SaveString(ConstName.Grid, current);
            ShopManager.instance.currentGrid = current;
        }
       
    }
}
