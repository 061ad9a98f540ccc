/*
 * Keeps game-wide settings and the gold balance in one object that survives scene loads. The
 * balance is read from PlayerPrefs in Awake and written back by SetLessGold, AddUserGold and
 * OnDestroy, while AddGold changes only the in-memory value. AddUserGold and SetLessGold refresh
 * the gold label through InitShowGold._instance, and AddUserGold also needs GameUICanvas.instance,
 * so both must be set first. GetOrthographic maps CurrentTypeIndex and the screen shape to a
 * number.
 */
using UnityEngine;
using SlideCube;
public class GameGridManager : MonoBehaviour
{
    public static GameGridManager instance;
    internal bool isPay = false;
    public int Number = 5;
    private int gold = 0;
    public int CurrentTypeIndex = 0;

    public string PlayName;
    public string PlayGridName;
    void Awake()
    {
        instance = this;
        // A missing key reads as 0, so a first run starts with no gold.
        gold = GamePlayerPrefs.GetInt(ConstName.Gold);
        DontDestroyOnLoad(this.gameObject);
    }
    public float GetOrthographic()
    {
        float re = 8.2f;
        // Cases 0 and 1 divide height over width by a fixed rate, and the tiny addend keeps a zero
        // width from dividing by zero: at 1920 x 1080 the ratio is about 1.778, giving 7.2 for
        // case 0 and about 9.4 for case 1. Case 2 is fixed at 11.2, and other indexes return 8.2.
        switch (CurrentTypeIndex)
        {
            case 0:
                {
                    float crate = 0.24691358f;
                    re = (Screen.height + 1e-06f) / (Screen.width + 1e-06f) / crate;
                    break;
                }
            
            case 1:
                {
                    float crate1 = 0.1891253f;
                    print("crate1:" + crate1);
                    float or = ( Screen.height + 1e-06f) / (Screen.width + 1e-06f) / crate1;
                    print("height:" + Screen.height+ "width:"+Screen.width+"__" +or);
                    re = or;
                    break;
                }

            case 2:
                re = 11.2f;
                break;


        }
        return re;

    }
    /// <summary>
    /// Not saved here; the new value reaches PlayerPrefs at the next SetLessGold, AddUserGold or
    /// OnDestroy.
    /// </summary>
    internal void AddGold(int _number)
    {
        gold += _number;
    }
    public void lookVideoGold()
    {
    }
    public void AddUserGold(string xv, int number, string tiptxt = "真棒！金币已增加：")
    {
        // Calls whose first argument differs from ConstName.Token change nothing and show no tip.
        if (!xv.Equals(ConstName.Token))
        {
            return;
        }
        // Clamped to 1 through ConstName.AddGold (500): 0 becomes 1 and 800 becomes 500, and the
        // tip shows the clamped amount.
        number = Mathf.Clamp(number, 1, ConstName.AddGold);
        gold += number;
        GamePlayerPrefs.SaveInt(ConstName.Gold, gold);
        InitShowGold._instance.RefreshGold();
        GameUICanvas.instance.ShowTip(tiptxt + number);
    }
    internal int GetGold()
    {
        return gold;
    }
    internal void SetLessGold(int _number)
    {
        // Subtracts, saves, then refreshes the label, so the label shows the value just saved.
        gold -= _number;
        GamePlayerPrefs.SaveInt(ConstName.Gold, gold);
        InitShowGold._instance.RefreshGold();
    }
    private void OnDestroy()
    {
        GamePlayerPrefs.SaveInt(ConstName.Gold, gold);
    }
}
