/*
 * Ad coordinator singleton that survives scene loads and also watches for Escape every frame.
 * Awake sets instance and Start sets appId. The load-failure and waiting callbacks record a status
 * text in content, and the waiting one also shows a tip. EixtDetection handles a double press: the
 * first Escape shows a tip and opens a two-second window, and a second press inside it quits the
 * app.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class RMBManager : MonoBehaviour
{
    public static RMBManager instance;
    public enum RMBType
    {
        HF,//横幅广告
        SP,//视频广告
        CY//插页广告
    }
    /// <summary>
    /// Unity does not serialize readonly fields, so the inspector cannot change this and it stays
    /// false.
    /// </summary>
    public readonly bool isTestMode = false;
    public IRMB gameHF;
    private string appId;
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
        InitRMB();


    }
    void InitRMB()
    {
        if (isTestMode)
        {
            appId = ConstRMB.AppGameID;
        }
        else
        {
            appId = ConstRMB.AppGameID;
        }
    }

    internal void ShowHengFu()
    {

    }

    internal void DisableHengFu()
    {

    }

    private void OnDestroy()
    {

    }

    
    internal void M_ThankPlayer()
    {

    }
    string content;
    bool IsTiming;
    float CountDown;
    internal void M_FailedLoad(RMBType _type,string str)
    {
        content = "无法加载时调用：" + _type +"__" + str;
    }

    internal void WaitLoad()
    {
        content = "视频尚未缓存完成提示用户等待";
        GameUICanvas.instance.ShowTip("准备中请稍等一会");
    }



    void Update()
    {
        EixtDetection();
    }
    void EixtDetection()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            // A CountDown of 0 means no window is open; otherwise it holds the Time.time of the
            // first press.
            if (CountDown == 0)
            {
                CountDown = Time.time;
                IsTiming = true;
                // Any exception from ShowTip, e.g. when no GameUICanvas has set instance, is
                // swallowed so the window still opens.
                try
                {
                    GameUICanvas.instance.ShowTip("主人不要再按了");
                }
                catch
                {

                }
            }
            else
            {
                Application.Quit();
            }
        }
        if (IsTiming)
        {
            // Closes the window after more than 2 seconds: with a first press at t=10, a second at
            // 11.5 quits, but the window resets just after 12, so a press at 12.5 opens a new one.
            if (Time.time - CountDown > 2)
            {
                CountDown = 0;
                IsTiming = false;
            }
        }
    }



}
