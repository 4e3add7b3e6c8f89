/*
 * Runs a timed panel after a loss: toShow starts a five-second countdown and a scale-in, and the
 * player can pay through ScriptForEgame, watch an ad, or go back. Running out of time or pressing
 * back calls toFailFuhuo, which opens loseInterface with a code chosen by game mode. toSucFuhuo,
 * Clickfuhuob1B and toGoldFuHuo instead show a bonus notice and call JellysData.toFuHuo. The
 * UniversalScale made in toShow is driven from Update and deactivates the panel when its leave
 * animation ends. The PlayerPrefs counter "FuHuo_ad", defaulting to 3, limits ad uses and picks
 * which of four markers under yesb_ad is shown.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("MyGame/GameInterface/fuhuoInterface")]
public class fuhuoInterface : MonoBehaviour
{
    public static fuhuoInterface instance;

    // 代码驱动
    UniversalScale us_fuhuo;

    // 预设驱动
    public Transform trans_fhFx;

    // 显示信息

    GameObject bg;
    GameObject yesb;                                // 对话框确定按钮
    GameObject yesb_ad;                             // 对话框确定按钮
    GameObject backb;                               // 对话框返回按钮

    Dictionary<string, object> dic;

    /// <summary>
    /// The enabled flag doubles as a click gate: isCanClick refuses input while it is false, and
    /// yesb_click clears it after starting a purchase.
    /// </summary>
    UIPanel fuhuopanel;

    UILabel countDown;

    // 物品提示 状态
    public UILabel yaoshui;                         // 重生需要的药水
    public UILabel buttonL;                         // 药水或者是购买
    public UILabel fuhuo_jiage;

    // 游戏数据部分
    int loseid;
    /// <summary>
    /// Seconds left on the countdown; zero or less means no countdown is running.
    /// </summary>
    float cd;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        fuhuopanel = GetComponent<UIPanel>();
        // The background starts hidden and the whole object is deactivated at the end of Start, so
        // the panel stays hidden until toShow.
        fuhuopanel.enabled = true;

        bg = transform.Find("Panel/bg").gameObject;
        countDown = transform.Find("countDown").GetComponent<UILabel>();

        bg.SetActive(false);

        yesb = transform.Find("yesb").gameObject;
        UIEventListener.Get(yesb).onClick = yesb_click;

        yesb_ad = transform.Find("yesb_ad").gameObject;
        UIEventListener.Get(yesb_ad).onClick = yesb_ad_click;
       
        // The ad button shows only when getShowType_AD(1, 4) returns more than zero; yesb_ad_click
        // checks this again.
        int fuhuo_ad_Type = Android_Interface.instance.getShowType_AD(1, 4);
        yesb_ad.SetActive(fuhuo_ad_Type > 0);

        // Children 0 to 3 reflect the remaining ad uses, and any value at or below zero shows "0",
        // for example -1.
        int necessary = PlayerPrefs.GetInt("FuHuo_ad", 3);
        GameObject d1 = transform.Find("yesb_ad/0").gameObject;
        GameObject d2 = transform.Find("yesb_ad/1").gameObject;
        GameObject d3 = transform.Find("yesb_ad/2").gameObject;
        GameObject d4 = transform.Find("yesb_ad/3").gameObject;
        d1.SetActive(necessary <= 0);
        d2.SetActive(necessary == 1);
        d3.SetActive(necessary == 2);
        d4.SetActive(necessary == 3);

        backb = transform.Find("backb").gameObject;
        UIEventListener.Get(backb).onClick = backb_click;

        yaoshui.enabled = false;
        buttonL.text = "购买";

        dic = new Dictionary<string, object>();
        gameObject.SetActive(false);
    }

    // 列表初始化
    void init()
    {
        fuhuopanel.enabled = true;
        dic = new Dictionary<string, object>();
    }

    void yesb_click(GameObject g)
    {
        if (!isCanClick())
        {
            return;
        }

        // Clearing cd stops Update from calling toFailFuhuo while the purchase runs.
        cd = 0;
        countDown.text = "";

        Clickfuhuob2B();

        bg.SetActive(false);
        // With the panel disabled, isCanClick blocks further clicks until init re-enables it on a
        // later toShow.
        fuhuopanel.enabled = false;
    }

    void yesb_ad_click(GameObject g)
    {
        if (!isCanClick())
        {
            return;
        }
        if (Android_Interface.instance.getShowType_AD(1, 4) <= 0)
        {
            return;
        }
        // The call_TD event fires before the remaining-uses check, so a tap is recorded even when
        // no ad is shown.
        Android_Interface.instance.call_TD(305);

        int fuhuo_ad = PlayerPrefs.GetInt("FuHuo_ad", 3);
        // No ad is requested once the counter reaches zero; toSucFuhuo is what lowers it.
        if (fuhuo_ad <= 0)
        {
            return;
        }
        Android_Interface.instance.showAD();
    }

    void backb_click(GameObject g)
    {
        if (!isCanClick())
        {
            return;
        }

        toFailFuhuo();
    }

    bool isCanClick()
    {
        // Clicks are ignored while either shop overlay is open or while the panel is disabled.
        if (Taskinshop.instance.isShow() ||
            GameShop.instance.isShow() ||
            !fuhuopanel.enabled)
        {
            return false;
        }

        return true;
    }

    void addNotice()
    {
        // Spawns the notice prefab under the 2D UI anchor. Step and master modes show "步数" "+10",
        // boss mode shows "时间" "+60", and time mode shows "时间" "+20".
        Transform t = (Transform)Instantiate(trans_fhFx);
        Notice n = t.GetComponent<Notice>();
        t.parent = GameObject.Find("UI Root (2D)/Camera/Anchor").transform;
        string[] s1 = { "步数" };
        string[] s2 = { "+10" };
        switch (RankData.instance.gamemode)
        {
            case RankData.GameMode.StepMode:
            case RankData.GameMode.MasterMode:
                break;
            case RankData.GameMode.BossMode:
                s1 = new string[1] { "时间" };
                s2 = new string[1] { "+60" };
                break;
            case RankData.GameMode.TimeMode:
                s1 = new string[1] { "时间" };
                s2 = new string[1] { "+20" };
                break;
            default:
                break;
        }

        n.toNewShow(s1, s2, Vector3.zero);
    }

    public void toFailFuhuo()
    {
        cd = 0;
        countDown.text = "";

        // us_fuhuo is null until the first toShow, hence the check.
        if (us_fuhuo != null)
        {
            us_fuhuo.toLeave();
        }

        // Step and master modes pass 0 to the lose screen and time and boss modes pass 1; any
        // other mode opens nothing.
        switch (RankData.instance.gamemode)
        {
            case RankData.GameMode.StepMode:
            case RankData.GameMode.MasterMode:
                loseInterface.instance.toShowLoseInterface(0);
                break;
            case RankData.GameMode.TimeMode:
            case RankData.GameMode.BossMode:
                loseInterface.instance.toShowLoseInterface(1);
                break;
        }

    }

    public void toSucFuhuo(string str_td)
    {
        // The default is 3, as in Start, so an unset key stores 2 and displays the "2" marker.
        int fuhuo_ad = PlayerPrefs.GetInt("FuHuo_ad", 3);
        // For example, a stored 1 becomes 0, so the "0" marker shows and yesb_ad_click stops
        // requesting ads.
        PlayerPrefs.SetInt("FuHuo_ad", fuhuo_ad - 1);

        GameObject d1 = transform.Find("yesb_ad/0").gameObject;
        GameObject d2 = transform.Find("yesb_ad/1").gameObject;
        GameObject d3 = transform.Find("yesb_ad/2").gameObject;
        GameObject d4 = transform.Find("yesb_ad/3").gameObject;
        d1.SetActive(fuhuo_ad - 1 <= 0);
        d2.SetActive(fuhuo_ad - 1 == 1);
        d3.SetActive(fuhuo_ad - 1 == 2);
        d4.SetActive(fuhuo_ad - 1 == 3);

        cd = 0;
        countDown.text = "";
        addNotice();
        JellysData.instance.toFuHuo();

        if (us_fuhuo != null)
        {
            us_fuhuo.toLeave();
        }
    }

    // 用重生药水
    public void Clickfuhuob1B()
    {
        // Uses a stored item if one remains and saves the new count; otherwise it starts the same
        // purchase as the confirm button.
        if (GameManager.fuHuoDrugNum > 0)
        {
            GameManager.fuHuoDrugNum--;
            PlayerPrefs.SetInt("fuHuoDrugNum", GameManager.fuHuoDrugNum);

            addNotice();
            JellysData.instance.toFuHuo();
            if (us_fuhuo != null)
            {
                us_fuhuo.toLeave();
            }
        }
        else
        {
            Clickfuhuob2B();
        }
    }
    // 购买
    void Clickfuhuob2B()
    {
        ScriptForEgame.Instance.pay("004", "", "");
    }

    // 用金币复活
    public void toGoldFuHuo() 
    {
        cd = 0;
        countDown.text = "";
        // Takes 400 gold and saves the new total before the notice and the toFuHuo call.
        GameManager.gold -= (int)400;
        PlayerPrefs.SetInt("gold", GameManager.gold);

        addNotice();
        JellysData.instance.toFuHuo();
        us_fuhuo.toLeave();
    }

    public void toShow(int loseid)
    {
        changjing_juese.instance.showAnimation("shibai");

        // Starts at "5"; Update then shows (int)cd + 1, so 4.3 seconds left shows "5" and 0.2
        // shows "1".
        cd = 5;
        countDown.text = "5";
        gameObject.SetActive(true);
        // A new UniversalScale on each show restarts the enter animation, which Update then
        // drives.
        us_fuhuo = new UniversalScale(transform, 1.2f, 0, 1.0f, 1.0f, 5);

        Sence.instance.stopSceneMusic();
        GameUi.instance.setGameUiAlpha(0);

        this.loseid = loseid;

        
        // init re-enables the panel and resets dic, undoing the disable from yesb_click.
        init();

        Android_Interface.instance.call_TD(304);
    }

    public bool isShow()
    {
        return gameObject.activeSelf;
    }

    public void setShow(bool isb)
    {
        gameObject.SetActive(isb);
    }

    void Update()
    {
        if (cd > 0)
        {
            cd -= Time.deltaTime;
            // The text updates only while time remains. At zero or below, toFailFuhuo runs, and
            // because it sets cd to 0 it runs only once.
            if (cd >= 0)
            {
                countDown.text = "" + ((int)cd + 1);
            }
            if (cd <= 0)
            {
                toFailFuhuo();
            }
        }

        if (us_fuhuo != null)
        {
            us_fuhuo.upDateScale();
            // Leaving deactivates the panel, while a finished entry shows bg, so the background
            // appears only after the scale-in ends.
            if (us_fuhuo.isLeaveOver())
            {
                gameObject.SetActive(false);
            }
            if (us_fuhuo.isEnterOver())
            {
                bg.SetActive(true);
            }
        }

    }
}
