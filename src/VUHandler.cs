/*
 * Persistent singleton that starts the game: in Start it runs its setup, reads the Help flag from
 * PlayerPrefs and loads the scene at build index 1. It also grants small gold rewards through
 * GameGridManager.AddUserGold, limited by a cooldown that Update counts down. It tracks adInited,
 * which the init and playable callbacks set and PlayVideo reads to tell the user nothing is ready.
 */
using UnityEngine;
using System;
using DG.Tweening;
using SlideCube;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class VUHandler : MonoBehaviour
{
    public static VUHandler instance;
    public int HelpState = 0;
    private bool adInited; 
    private string appID = "YOUR_APP_ID";
    private string androidAppID = "YOUR_APP_ID";
    private string defaultPlacement = "YOUR_PLACEMENT_ID";
    private bool isSimpleAdd = true;
    float invter = 3;
    float timer = 3;
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
        Init();
        HelpState = GamePlayerPrefs.GetInt("Help");
        // DontDestroyOnLoad in Awake keeps this object running after the scene switch.
        SceneManager.LoadScene(1);
    }
    public Text logTxt;
    private string str;

    public void LOG(string arg)
    {
    }
    private void Init()
    {
        InitVU();
    }
    void InitVU()
    {
        initializeEventHandlers();
        appID = androidAppID;
        
    }
    public void initializeEventHandlers()
    {
        LOG("事件注册");

    }
    public void PlayVideo()
    {
        // Only the not-ready case acts: a tip is shown while adInited is false.
        if (!adInited)
        {
            GameUICanvas.instance.ShowTip("未请求到内容!或检查网络是否正常!");

        }
    }
    public void AddSimpleGlod()
    {

        // Offline, AddUserGold clamps 0 up to 1, so one gold is added along with the network tip;
        // this branch returns before the cooldown check, so the cooldown does not limit it.
        if (!NetAvailable)
        {
            GameGridManager.instance.AddUserGold(ConstName.Token, 0, "请检查网络是否正常");
            return;
        }
        // isSimpleAdd is the cooldown flag: a grant clears it and Update sets it again.
        if (isSimpleAdd)
        {
            isSimpleAdd = false;
        }
        else
        {
            return;
        }
        // The int overload excludes the upper bound, so ra is 5 to 15.
        int ra = UnityEngine.Random.Range(5, 16);
        GameGridManager.instance.AddUserGold(ConstName.Token, ra, "等待填充，请稍后再试！获得金币补偿:");
    }
    public static bool NetAvailable
    {
        get
        {
            // Reports only that a network route exists, not that any server answers.
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }
    void OnInitCallBack()
    {
        adInited = true;
        LOG("sdk初始化完成");
    }
    void OnVideoPlayable(string placementID, bool adPlayable)
    {
        LOG("广告的缓存状态！ placementID " + placementID + ". Now: " + adPlayable);

        // Only a true value sets adInited; false never clears it.
        if (adPlayable)
        {
            adInited = true;
        }
    }



    void OnStartPlay(string placementID)
    {

        LOG("Ad " + placementID + ":开始播放！");
        SoundManager.Instance.StopMusic();

    }

    void Update()
    {
        // The countdown runs only after a grant; at 0 it refills to invter (3 s) and allows the
        // next grant, so grants come at most about once every 3 seconds.
        if (isSimpleAdd)
        {
            return;
        }
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            timer = invter;
            isSimpleAdd = true;
        }
    }

    public void USERLOAD()
    {
    }

}
