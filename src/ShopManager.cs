/*
 * A single shop controller for two item categories whose ids begin with "H" or "G" lets the player
 * select, buy and see the ownership state of items. Start loads the selected id of each category
 * from GamePlayerPrefs, highlights it through the two ShopSelectState rows, wires the tab buttons
 * and labels each item as owned or not. Row clicks come back into Request, which selects owned
 * items and sends unowned ones to BuyAction's popup with their price. BuyTarget then takes gold
 * from GameGridManager, stores ownership as an int equal to ConstName.Prop, selects the item and
 * relabels the rows.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{
    public static ShopManager instance;

    void Awake()
    {
        // Set in Awake so that it exists before any Start runs, since Init's SetState calls and
        // the ShopSelectState click handlers reach this object through ShopManager.instance.
        instance = this;
    }


    void Start()
    {
        Init();
    }

    /// <summary>
    /// 夹具stata
    /// </summary>
    public ShopSelectState HERO_State;
    /// <summary>
    /// 指针stata
    /// </summary>
    public ShopSelectState Grid_State;

    /// <summary>
    /// 游戏金币不足弹窗
    /// </summary>
    public GameObject NotarrivedGame;

    /// <summary>
    /// 金币购买到达弹窗
    /// </summary>
    public GameObject ArrivedSuccessGame;

    /// <summary>
    /// 夹具
    /// </summary>
    public Transform[] HeroArr;
    /// <summary>
    /// 指针
    /// </summary>
    public Transform[] GridArr;

    /// <summary>
    /// 夹具当前状态
    /// </summary>
    [HideInInspector]
    public string currentHero;
    /// <summary>
    /// 指针当前状态
    /// </summary>
    [HideInInspector]
    public string currentGrid;

    /// <summary>
    /// 夹具页签按钮
    /// </summary>
    public Button btn_Hero;
    /// <summary>
    /// 指针页签按钮
    /// </summary>
    public Button btn_Grid;

    #region 相关初始化方法及状态初始化方法
    void Init()
    {
        currentHero = GamePlayerPrefs.GetString(ConstName.Hero);
        currentGrid = GamePlayerPrefs.GetString(ConstName.Grid);
        // A stored value shorter than two characters, such as an empty string, falls back to the
        // default items H1 and G1.
        if (currentHero.Length < 2)
            currentHero = "H1";
        if (currentGrid.Length < 2)
            currentGrid = "G1";

        // SetState also writes the id back to prefs and to currentHero or currentGrid, so a
        // fallback default is persisted here.
        InitHero();
        InitGrid();

        btn_Hero.onClick.AddListener(()=> {
            ShowSelectPanel(btn_Hero, btn_Grid);
        });

        btn_Grid.onClick.AddListener(() => {
            ShowSelectPanel(btn_Grid, btn_Hero);
        });

        // Labels are refreshed here at start and afterwards only after a successful purchase in
        // BuyTarget.
        ChangeMarkArrState();
    }
    /// <summary>
    /// 指针初始化
    /// </summary>
    void InitGrid()
    {
        Grid_State.SetState(currentGrid);
    }
    /// <summary>
    /// 获取当前玩家指针状态1 2 3
    /// </summary>
    /// <returns></returns>
    public string GetCurrentGrid()
    {
        return currentGrid;
    }
    /// <summary>
    /// 夹具初始化
    /// </summary>
    void InitHero()
    {
        HERO_State.SetState(currentHero);
    }

    #endregion 相关初始化方法及状态初始化方法

    /// <summary>
    /// H1 and G1 are selected without an ownership check; the other listed ids go through
    /// ToBuyItem, and any unlisted string does nothing.
    /// </summary>
    internal void Request(string str)
    {
        switch (str)
        {
            case "H1":
                HERO_State.SetState(str);
                break;
            case "G1":
                Grid_State.SetState(str);
                break;
            case "H2":
                ToBuyItem(str);
                break;
            case "H3":
                ToBuyItem(str);
                break;
            case "H4":
                ToBuyItem(str);
                break;
            case "H5":
                ToBuyItem(str);
                break;
            case "H6":
                ToBuyItem(str);
                break;
            case "G2":
                ToBuyItem(str);
                break;
            case "G3":
                ToBuyItem(str);
                break;
            case "G4":
                ToBuyItem(str);
                break;
            case "G5":
                ToBuyItem(str);
                break;
            case "G6":
                ToBuyItem(str);
                break;
        }
    }
    /// <summary>
    /// (要买的夹具/指针)
    /// </summary>
    /// <param name="str"  要买的夹具/指针></param>
    void ToBuyItem(string str)
    {
        if (CheckItem(str))
        {
            if (str.Contains("H"))
                HERO_State.SetState(str);
            else if (str.Contains("G"))
                Grid_State.SetState(str);
        }
        else
        {
            // For example, an unowned "H3" passes ConstName.BuyH3 and "H3" to the popup; no gold
            // is taken here, since the deduction happens in BuyTarget.
            int number = GetNumber(str);
            BuyAction.instance.PopShow(number,str);
        }
    }
    /// <summary>
    /// 检查玩家是否购买此道具
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    bool CheckItem(string item)
    {
        // Only a stored value equal to ConstName.Prop counts as owned; any other value counts as
        // not owned.
        return GamePlayerPrefs.GetInt(item) == ConstName.Prop;
    }
    /// <summary>
    /// 玩家购买某东西 (string:指代玩家购买的东西)
    /// </summary>
    /// <param name="key"></param>
    public void BuyTarget(string key)
    {
        int number = GetNumber(key);
        // With 50 gold and a price of 80, 50 - 80 = -30, so the shortage popup opens and nothing
        // changes; gold equal to the price is accepted and leaves 0.
        if (GameGridManager.instance.GetGold() - number < 0)
        {
            Notarrived();
        }
        else
        {
            // The ownership save in Arrivals must come before ChangeMarkArrState, because that
            // method reads ownership back from prefs.
            GameGridManager.instance.SetLessGold(number);
            Arrivals(key);
            // This branch tests "G" first, while ToBuyItem tests "H" first.
            if (key.Contains("G"))
                Grid_State.SetState(key);
            else if (key.Contains("H"))
                HERO_State.SetState(key);
            ChangeMarkArrState();
        }
    }

    /// <summary>
    /// 金币不足弹窗
    /// </summary>
    void Notarrived()
    {
        NotarrivedGame.SetActive(true);
    }
    /// <summary>
    /// (string:指代玩家购买的东西)
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    int GetNumber(string key)
    {
        switch (key)
        {
            case "H2":
                return ConstName.BuyH2;                
            case "H3":
                return ConstName.BuyH3;                
            case "H4":
                return ConstName.BuyH4;                
            case "H5":
                return ConstName.BuyH5;                
            case "H6":
                return ConstName.BuyH6;                
            case "G2":
                return ConstName.BuyG2;                
            case "G3":
                return ConstName.BuyG3;                
            case "G4":
                return ConstName.BuyG4;                
            case "G5":
                return ConstName.BuyG5;                
            case "G6":
                return ConstName.BuyG6;                
            // Any id without a listed price, including H1 and G1, gets 10000.
            default:
                return 10000;
        }
    }

    /// <summary>
    /// 到达弹窗
    /// </summary>
    /// <param name="buyName">string:指代玩家购买的东西</param>
    void Arrivals(string buyName)
    {
        Debug.Log("金币购买成功:"+buyName);
        ArrivedSuccessGame.SetActive(true);
        // Besides opening the popup, this stores ownership of the bought id.
        GamePlayerPrefs.SaveInt(buyName, ConstName.Prop);
    }

    /// <summary>
    /// 改变选中按钮颜色
    /// </summary>
    /// <param name="select">选中</param>
    /// <param name="nor">非选中</param>
    public void ShowSelectPanel(Button select, Button nor)
    {
        // Each tab button needs an Image and a child at "Label/Text" with a Text component; a
        // missing child makes Find return null and the GetComponent call throw.
        select.GetComponent<Image>().color = Color.red;
        select.transform.Find("Label/Text").GetComponent<Text>().color = Color.white;
        nor.GetComponent<Image>().color= new Color(0, 0.50196078f, 1) ;
        nor.transform.Find("Label/Text").GetComponent<Text>().color = Color.black;
    }

    /// <summary>
    /// 改变商店标记拥有这个物品的状态标志
    /// </summary>
    void ChangeMarkArrState()
    {
        // One index walks all four arrays, so GridIDArr, HeroArr and GridArr must each be at least
        // as long as ConstName.HeroIDArr.
        for(int i=0; i < ConstName.HeroIDArr.Length; i++)
        {
            if (CheckItem(ConstName.HeroIDArr[i]))
                HeroArr[i].transform.Find("Text").GetComponent<Text>().text="已拥有";
            else
               HeroArr[i].transform.Find("Text").GetComponent<Text>().text = "未获得";

            if (CheckItem(ConstName.GridIDArr[i]))
                GridArr[i].transform.Find("Text").GetComponent<Text>().text = "已拥有";
            else
                GridArr[i].transform.Find("Text").GetComponent<Text>().text = "未获得";
        }
        //重新初始化H1一直拥有
        HeroArr[0].transform.Find("Text").GetComponent<Text>().text = "已拥有";
        //重新初始化G1一直拥有
        GridArr[0].transform.Find("Text").GetComponent<Text>().text = "已拥有";
    }

    /// <summary>
    /// 视频加金币
    /// </summary>
    public void PlayVideoAddGlod()
    {
        // This only asks for an ad to be shown; no gold changes in this method.
        ExampleScript.instance.ShowAd();
    }
}
