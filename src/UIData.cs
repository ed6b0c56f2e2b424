/*
 * Persistent singleton that links the game to Android Java code and hands out rewards. Awake keeps
 * the first instance across scene loads and fetches the current Android activity once into the
 * static s_jo. The ad, purchase and quit methods then call static Java methods on it by name.
 * Callers set viewstate before calling viewsuccess, which shows an ad and then grants the reward
 * that matches that value, and buysuccess handles a completed purchase. isNewDay and Probability
 * are small helpers for daily checks and percentage rolls.
 */
using System.Text;
using System;
using UnityEngine;
using UnityEngine.UI;                   // 命名空间

public class UIData : MonoBehaviour 
{
    public static UIData _Instance;
    //内贴广告开关
    public int Switch;
    //单件
    public static AndroidJavaObject s_jo;
    /// <summary>
    /// Reward code read by viewsuccess: 1 grants coins, and 2 to 18 unlock items through one of the
    /// manager objects.
    /// </summary>
    public int viewstate;
    public int unlockindex;
    
    void Awake()
    {
        if (_Instance == null)
        {
            // The first instance survives scene loads, so later scenes reach it through _Instance.
            DontDestroyOnLoad(this.gameObject);
            _Instance = this;
            
        }
        else if (_Instance != this)
        {
            // Any later copy is destroyed, so only one instance answers calls.
            Destroy(this.gameObject);
        }
        
        AndroidSingle();
        print("awake");
    }

    public void AndroidSingle()
    {
        //创建单例
        if (s_jo == null)
        {

            // UnityPlayer.currentActivity is the running Android activity. It is stored in a
            // static field, so the lookup happens once per process.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            s_jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            if (s_jo == null)
            {
                Debug.LogError("get static object fail***");
                return;
            }
            Debug.Log("jni init finish");
        }
    }
    public void ShowAd()
    {
        Debug.Log("开始调用安卓");
        // CallStatic runs a static Java method of the activity's class by name, so the Java side
        // must define a method with this name.
        s_jo.CallStatic("showAdInGame");
        Debug.Log("显示广告0");

    }
    public void ShowAdXX()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("showVideoInGame");
        Debug.Log("显示广告1");

    }
    public void ShowAdZS()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("exitGame", "2");
        Debug.Log("显示广告2");

    }
    //显示banner
    public void ShowAdBN()
    {
        Debug.Log("开始调用安卓");
        // The banner calls are skipped when the activity could not be obtained.
        if (s_jo != null)
        {
            s_jo.CallStatic("showBannerInGame");
        }

        Debug.Log("显示广告3");
    }
    //关闭banner
    public void hideAdBN()
    {
        Debug.Log("开始调用安卓");
        if (s_jo != null)
        {
            s_jo.CallStatic("hideBannerInGame");
        }

        Debug.Log("显示广告4");
    }
    public void SwitchPay(string adSwitch)
    {
        //服务器,是否显示内贴广告开关
        Switch = int.Parse(adSwitch);
        Debug.Log("==========java调用Unity+++++++++==call set ad switchUnity" + adSwitch);
    }
    public void UnityStar()
    {
        s_jo.CallStatic("JavaStar");
        Debug.Log("==========调用java+++++++++==JavaStar");
    }
    public void buyshow(string pid)
    {
        s_jo.CallStatic("startbuy",pid);
    }
    
    public static bool isNewDay()
    {
        
        // Each seen date is kept in one "/"-separated string. The first call on a given day
        // appends today's date and returns true, and later calls that day find the date and return
        // false.
        bool seenToday = PlayerPrefs.GetString("AllDay").Contains(DateTime.Now.ToLongDateString());
        if (!seenToday)
        {
            string allDays = PlayerPrefs.GetString("AllDay");
            PlayerPrefs.SetString("AllDay", allDays + "/" + DateTime.Now.ToLongDateString());
            return true;
        }
        else
            return false;

    }
    public void QuitGame()
    {
        Debug.Log("开始调用安卓");
        s_jo.CallStatic("QuitGame");

        Debug.Log("退出游戏");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool Probability(int id)
    {
        // Range gives 1 to 100 inclusive, so id 30 succeeds on 30 of 100 rolls, id 0 never
        // succeeds, and id 100 or more always succeeds.
        int ran = UnityEngine.Random.Range(1, 101);
        if (ran <= id)
            return true;
        else
            return false;
    }

    public void buysuccess(string pid)
    {
        // Only the "removeads" product is handled: it sets the showads flag, hides the adsBtn
        // object and hides the banner. adsBtn must be active, because GameObject.Find only finds
        // active objects.
        if (pid=="removeads")
        {
       
            PlayerPrefs.SetInt("showads", 1);
            GameObject.Find("adsBtn").SetActive(false);

            hideAdBN();
        }
    }

    public void viewsuccess()
    {
        // The ad is requested before the reward whatever viewstate holds, and values outside 1 to
        // 18 grant nothing.
        ShowAd();
        switch (viewstate)
        {
            case 1:
                    GameBalance.Instance.AddCoins(GameBalance.Instance.videoRewardCoins);
                break;
            case 2:
                // Each target is found by name with GameObject.Find, so the named object must be
                // active in the current scene when the reward arrives.
                GameObject.Find("DressUp").GetComponent<DressUpManager>().unlock2();
                break;
            case 3:
                GameObject.Find("DressUp").GetComponent<DressUpManager>().unlock3();
                break;
            case 4:
                GameObject.Find("DressUp").GetComponent<DressUpManager>().unlock4();
                break;
            case 5:
                GameObject.Find("DressUp").GetComponent<DressUpManager>().unlock5();
                break;
            case 6:
                GameObject.Find("DressUp").GetComponent<DressUpManager>().unlock6();
                break;
            case 7:
                GameObject.Find("MakeUpManager").GetComponent<MakeUpManager>().unlock7();
                break;
            case 8:
                GameObject.Find("MakeUpManager").GetComponent<MakeUpManager>().unlock8();
                break;
            case 9:
                GameObject.Find("MakeUpManager").GetComponent<MakeUpManager>().unlock9();
                break;
            case 10:
                GameObject.Find("MakeUpManager").GetComponent<MakeUpManager>().unlock10();
                break;
            case 11:
                GameObject.Find("MakeUpManager").GetComponent<MakeUpManager>().unlock11();
                break;
            case 12:
                GameObject.Find("MakeUpManager").GetComponent<MakeUpManager>().unlock12();
                break;
            case 13:
                GameObject.Find("MakeUpManager").GetComponent<MakeUpManager>().unlock13();
                break;
            case 14:
                GameObject.Find("MakeUpManager").GetComponent<MakeUpManager>().unlock14();
                break;
            case 15:
                GameObject.Find("HairSalon").GetComponent<HairSalonManager>().unlock15();
                break;
            case 16:
                GameObject.Find("HairSalon").GetComponent<HairSalonManager>().unlock16();
                break;
            case 17:
                GameObject.Find("PhotoShootingManager").GetComponent<PhotoShootingManager>().unlock17();
                break;
            case 18:
                GameObject.Find("PhotoShootingManager").GetComponent<PhotoShootingManager>().unlock18();
                break;
        }
    }
 
}
