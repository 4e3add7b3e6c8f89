/*
 * Bridges the game to the Android activity reached through UnityPlayer.currentActivity. It
 * forwards tracking and payment codes, asks which prompt or ad variant to show, and starts ads.
 * getShowType_AD stores where_id and show_id in static fields, and Finsh_AD reads them when an ad
 * ends to grant that slot's reward; off Android, showAD calls Finsh_AD directly. Start resets the
 * daily ad allowances in PlayerPrefs once per day of year.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;

public class Android_Interface : MonoBehaviour {
    public static Android_Interface instance;
    /// <summary>
    /// Set by getShowType_AD and read by Finsh_AD, so getShowType_AD has to be called for a slot
    /// before showAD.
    /// </summary>
    static int WhereID;
    static int ShowID;
    void Awake(){
        instance = this;
    }
	void Start () {
        // Only DayOfYear is compared, so the same day number in a later year counts as already
        // checked. The default of -1 never equals a day (1 to 366), so the counts are always set
        // on first run.
        int dayid = PlayerPrefs.GetInt("Android_Interface_time",-1);
        int nowdayid = DateTime.Now.DayOfYear;

        // 今天没有检测过
        if(dayid != nowdayid){
            PlayerPrefs.SetInt("Android_Interface_time",nowdayid);
            // Daily counts: 3 each for TiLi_ad, Star_ad and FuHuo_ad, and 1 for LiBao_ad.
            PlayerPrefs.SetInt("TiLi_ad",3);
            PlayerPrefs.SetInt("Star_ad",3);
            PlayerPrefs.SetInt("FuHuo_ad",3);
            PlayerPrefs.SetInt("LiBao_ad",1);
        }
    }
	
	void Update () {
	}
    /// <summary>
    /// 调用投点播报接口
    /// </summary>
    public void call_TD(int temp){
        // Off Android this and the other void bridge calls do nothing.
        if (Application.platform == RuntimePlatform.Android) {
            AndroidJavaClass c = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ob = c.GetStatic<AndroidJavaObject>("currentActivity");
            ob.Call("TD_tongji", temp);
        }
    }

    /// <summary>
    /// 调用支付包
    /// </summary>
    public void call_pay(int temp){
        if (Application.platform == RuntimePlatform.Android) {
            AndroidJavaClass c = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ob = c.GetStatic<AndroidJavaObject>("currentActivity");
            ob.Call("UnityPay", temp);
        }
    }
    /// <summary>
    /// 调用退出界面
    /// </summary>
    public void call_exit()
    {
        if (Application.platform == RuntimePlatform.Android) {
            AndroidJavaClass c = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ob = c.GetStatic<AndroidJavaObject>("currentActivity");
            ob.Call("UnityExit");
        }
    }
    #region 推送 获取弹出类型
    // 0 alertview  1 预警界面
    public int getShowType_TS(int tuisong_id){
        int reValue = 0;
        if (Application.platform == RuntimePlatform.Android) {
            AndroidJavaClass c = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ob = c.GetStatic<AndroidJavaObject>("currentActivity");
            reValue = ob.Call<int>("getShowType_TS",tuisong_id);
        }else{
            // Off Android every type is 1, and tuisong_id must be 1 to 4 or the array index
            // throws.
            int[] temp = new int[]{1,1,1,1};
            reValue = temp[tuisong_id-1];
        }
        return reValue;
    }
    #endregion

    #region 广告 接口
    // 广告接口
    public int getShowType_AD(int where_id, int show_id){
        WhereID = where_id;
        ShowID = show_id;
        int reValue = 0;
        if (Application.platform == RuntimePlatform.Android) {
            AndroidJavaClass c = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ob = c.GetStatic<AndroidJavaObject>("currentActivity");
            reValue = ob.Call<int>("getShowType_AD",where_id,show_id);
        }else{
            // Off Android the ad type is always 1.
            reValue = 1;
        }
        return reValue;
    }
    public void showAD(){
        if (Application.platform == RuntimePlatform.Android) {
            AndroidJavaClass c = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ob = c.GetStatic<AndroidJavaObject>("currentActivity");
            ob.Call("Show_AD");
        }else{
            // Off Android the ad counts as finished at once, so the reward runs synchronously
            // inside showAD.
            Finsh_AD("test");
        }
    }
    /// <summary>
    /// The agrs argument is not read. Only WhereID 1 with ShowID 1, 4, 5, 6 or 7 has any effect.
    /// </summary>
    public void Finsh_AD(string agrs){
        if(WhereID == 1){
            switch(ShowID){
                case 1: // 游戏结算界面
                    instance.call_TD(303);
                    // 游戏结算 2倍领取
                    Registration.instance.shuangbeilingqu();
                    break;
                case 4: // 弹出复活界面
                    // 付费复活
                    fuhuoInterface.instance.toSucFuhuo("付费复活");
                    instance.call_TD(306);
                    break;
                case 5:
                    instance.call_TD(309);
                    // 关闭广告播放权限
                    PlayerPrefs.SetInt("LiBao_ad",0);
                    GameManager.addlibao0();
                    break;
                case 6:
                    // Takes one from the remaining Star_ad count (default 3) and adds one to the
                    // running AD_Star_count total.
                    int temp = PlayerPrefs.GetInt("Star_ad",3);
                    PlayerPrefs.SetInt("Star_ad",temp -1);
                    int count = PlayerPrefs.GetInt("AD_Star_count",0);
                    PlayerPrefs.SetInt("AD_Star_count",count + 1);
                    instance.call_TD(312);
                    break;
                case 7:
                    int tili = PlayerPrefs.GetInt("TiLi_ad",3);
                    PlayerPrefs.SetInt("TiLi_ad",tili -1);
                    // Refills strength to strengthMax and saves strength and gold before entering
                    // the game and leaving the shop.
                    GameManager.strength = GameManager.strengthMax;
                    // 回复体力
                    GameManager.resTiliTime();
                    PlayerPrefs.SetInt("strength",GameManager.strength);
                    PlayerPrefs.SetInt("gold",GameManager.gold);
                    GameReady.instance.toReadyEnterGame();
                    Taskinshop.instance.toLeave();
                     instance.call_TD(315);
                    break;
            }
        }
    }
    #endregion
}
