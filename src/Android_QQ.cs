/*
 * Links the game to QQ login data and to a game score server. loginServer reads the openid, access
 * token and consumer key from the Android activity, then posts the openid to the server's cookie
 * endpoint. SendPost stores that reply text as url_cookie. The other server calls send only while
 * url_cookie is set, pass it as a cookie header, and leave the reply text, or the error, in
 * DataStr. getUserByQQ and getFriendsByQQ query the QQ graph API with the stored credentials, and
 * the user query pushes the nickname and 100-pixel avatar into UserInfo.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using System.Collections.Generic;

/// <summary>
/// One ranking row, filled from server JSON by the *_fromJson methods.
/// </summary>
public class paihangItem{
    public string touxiang;
    public string nicheng;
    public string fenshu;
}
/// <summary>
/// 登陆服务器上传的对象
/// </summary>
public class userItem{
    public string OpenID;
    public string NiCheng;
    public userItem(string openid, string nicheng){
        this.OpenID = openid;
        this.NiCheng = nicheng;
    }
}
/// <summary>
/// One level result, a level number and a score for an openid, posted to updataGuanKa.
/// </summary>
public class GuankaItem{
    public string OpenID;
    public int GuanKa;
    public int DeFen;
    public GuankaItem(string openid, int guanka, int defen){
        this.OpenID = openid;
        this.GuanKa = guanka;
        this.DeFen = defen;
    }
}
public class MaxGuankaItem{
    public string OpenID;
    public int MaxGuanKa;
    public MaxGuankaItem(string openid, int guanka){
        this.OpenID = openid;
        this.MaxGuanKa = guanka;
    }
}
/// <summary>
/// 上传QQ成功返回的内容 
/// http://wiki.open.qq.com/wiki/website/get_info
/// </summary>
public class QQ_info_item{
    public int ret;
    public string msg;
    public string nickname;
    public string figureurl;
    public string figureurl_1;
    public string figureurl_2;
    public string figureurl_qq_1;
    public string figureurl_qq_2;
    public string is_yellow_vip;
    public string is_yellow_year_vip;
    public string yellow_vip_level;
/*
ret 返回码 0 为成功，-1 系统错误，其余为失败 
msg 如果ret<0，会有相应的错误信息提示，返回数据全部用UTF-8编码。 
nickname 用户在QQ空间的昵称。
figureurl QQ空间头像30*30
figureurl_qq_1 QQ头像50*50
figureurl_qq_2 qq头像100*100
is_yellow_vip 标识用户是否为黄钻用户（0：不是；1：是）。
yellow_vip_level 开通的黄钻级别
*/
}
public class Android_QQ : MonoBehaviour {

    public static Android_QQ instance = null;
    /****************--内部参数--**********************/
    string DataStr;

    #region QQ返回的参数
    /// <summary>
    /// Static, so the credentials persist across scene loads; they stay null until loginServer runs
    /// on Android.
    /// </summary>
    static string QQ_openID;            // 每个用户的openid
    static string QQ_accessToken;       // 用户唯一访问全token，要记住
    static string Oauth_consumer_key;   // 每次登陆 都算都不能变
    static string QQ_friendsJson;       // 勇士好友列表
    static string QQ_name;              // qq用户昵称
    static string QQ_Image;             // qq用户头像
    #endregion

    #region 后台传回来数据
    /// <summary>
    /// Null until the first cookie request succeeds. It gates every later server call and nothing
    /// in this class resets it.
    /// </summary>
    static string url_cookie;
    #endregion
    /// <summary>
    /// 获取数据
    /// </summary>
    public List<paihangItem> shijie_info;
    public List<paihangItem> haoyou_info;
    public List<paihangItem> guanqia_info;
    string[] friends;
	void Start () {
	}
	void Update () {
	}
    void Awake(){
        instance = this;
    }

    #region QQ登陆
    public void getFriendsByQQ(){
        StartCoroutine(getFriendsFromAndriod());
    }
    public void getUserByQQ(){
        StartCoroutine(getUserInfoFromAndriod());
    }
    // 获取openID 之后的好友列表
    IEnumerator getFriendsFromAndriod(){
        // Query parameters are concatenated without URL-encoding, and a null credential becomes an
        // empty value.
        string part1 = "?access_token=" + QQ_accessToken;
        string part2 = "&oauth_consumer_key=" + Oauth_consumer_key;
        string part3 = "&openid=" + QQ_openID;

        string url = "https://graph.qq.com/user/get_app_friends" + part1 + part2 + part3
                    + "&format=json";
        Debug.Log("--------------WWW--qq-URL---" + "https://graph.qq.com/user/get_app_friends");
        WWW friendData = new WWW(url);
        yield return friendData;
        Debug.Log("--------------WWW--qq--" + friendData.text);
        // The raw reply text is kept unparsed.
        QQ_friendsJson = friendData.text;
    }
    // 获取用户信息
    IEnumerator getUserInfoFromAndriod(){
        string part1 = "?access_token=" + QQ_accessToken;
        string part2 = "&oauth_consumer_key=" + Oauth_consumer_key;
        string part3 = "&openid=" + QQ_openID;

        string url = "https://graph.qq.com/user/get_user_info" + part1 + part2 + part3
                    + "&format=json";
        WWW userData = new WWW(url);
        yield return userData;
        Debug.Log("--------------WWW--qq---UserInfo----" + userData.text);
        // A null result or any ret other than 0 leaves UserInfo unchanged. Text that is not JSON
        // makes DeserializeObject throw and ends the coroutine.
        QQ_info_item cur_user = JsonConvert.DeserializeObject<QQ_info_item>(userData.text);
        if(cur_user!=null && cur_user.ret == 0){
            UserInfo.instance.setUserName(cur_user.nickname);
            UserInfo.instance.setUserImage(cur_user.figureurl_qq_2);
        }
    }
    #endregion

    #region 网络服务器

    /// <summary>
    /// 登陆服务手(自动获取openid)
    /// </summary>
    public void loginServer(){
        if (Application.platform == RuntimePlatform.Android) {
            AndroidJavaClass c = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ob = c.GetStatic<AndroidJavaObject>("currentActivity");
            QQ_openID                       = ob.Call<string>("getQQ_openID");
            QQ_accessToken                  = ob.Call<string>("getQQ_accessToken");
            Oauth_consumer_key              = ob.Call<string>("getOauth_consumer_key");
        }else{
            // Off Android only the openid is set, so the token and the key stay null.
            QQ_openID = "123456791";
        }
        // Posts only while no cookie is stored, so calls after a success send nothing.
        if(url_cookie == null && QQ_openID != null) {
            WWWForm form = new WWWForm();
            userItem us = new userItem(QQ_openID,"ceshi_ nicheng");
            string uuu = JsonConvert.SerializeObject(us);
            Debug.Log("---first---"+uuu);
            form.AddField("info",uuu);
           StartCoroutine(SendPost("http://192.168.0.150:3235/getCookie", form, true));
        }
    }
    public void putLevelInfo(int guanka, int score){
        // Does nothing until login has stored a cookie; the same holds for the other server calls
        // below.
        if(url_cookie != null) {
            WWWForm form = new WWWForm();
            GuankaItem us = new GuankaItem(QQ_openID,guanka,score);
            string uuu = JsonConvert.SerializeObject(us);
            form.AddField("info",uuu);
            StartCoroutine(SendPost("http://192.168.0.150:3235/updataGuanKa", form, false));
        }
    }
    public void updateMaxLevel(int guanka){
        if(url_cookie != null) {
            WWWForm form = new WWWForm();
            MaxGuankaItem us = new MaxGuankaItem(QQ_openID,guanka);
            string uuu = JsonConvert.SerializeObject(us);
            form.AddField("info",uuu);
            StartCoroutine(SendPost("http://192.168.0.150:3235/updataMaxGuanKa", form, false));
        }
    }
    /// <summary>
    /// 获取好友的关卡信息
    /// 服务器, 传好友列表到服务器，服务器返回complete
    /// </summary>
    public void getMaxGuanKaPaiHang(){
        // The ids are joined with commas between them, so three ids give "a,b,c" with no trailing
        // comma, and the result is sent as info.
        friends = new string[]{"123456789","123456791","123456792"};
        string temp = string.Empty;
        for(int j = 0; j < friends.Length; j++){
            temp += friends[j];
            if(j+1<friends.Length){
                temp += ",";
            }
        }
        if(url_cookie != null) {
            WWWForm form = new WWWForm();
            form.AddField("info",temp);
            StartCoroutine(SendPost("http://192.168.0.150:3235/getUsersMaxGuanKa", form, false));
        }
    }
    /// <summary>
    /// 获取世界排行---很详细的
    /// </summary>
    /// <param name="count"></param>
    public void getWorldPaiHang(int count){
        if(url_cookie != null) {
            WWWForm form = new WWWForm();
            // The int count is sent as the text of the info field.
            form.AddField("info",count);
            StartCoroutine(SendPost("http://192.168.0.150:3235/getWorldMaxGuanKaKing", form, false));
        }
    }
    /// <summary>
    /// 获取关卡排行，---关卡是在个人上面，--比如第2关要在第1关上面
    /// </summary>
    public void getGuanKaPaiHang(){
        friends = new string[]{"123456789","123456791","123456792"};
        string temp = string.Empty;
        for(int j = 0; j < friends.Length; j++){
            temp += friends[j];
            if(j+1<friends.Length){
                temp += ",";
            }
        }
        if(url_cookie != null) {
            WWWForm form = new WWWForm();
            form.AddField("info",temp);
            // Requests level 1 together with the same comma-joined friend list.
            form.AddField("guanka",1);
            StartCoroutine(SendPost("http://192.168.0.150:3235/getUsersGuanKa", form, false));
        }
    }

    /// <summary>
    /// isFirst marks the cookie request, which posts the form plainly and stores the reply as
    /// url_cookie. Other requests resend the form bytes with url_cookie as the cookie header and
    /// store the reply in DataStr.
    /// </summary>
    private IEnumerator SendPost(string _url, WWWForm _wForm, bool isFirst){
        WWW postData = null;
        if (isFirst){
            postData = new WWW(_url, _wForm);
        }else{
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("cookie",url_cookie);
            postData = new WWW(_url,_wForm.data,header);
        }
        yield return postData;
        // An error goes to DataStr even for the cookie request and leaves url_cookie null, so
        // later calls stay disabled.
        if (postData.error != null) {
            DataStr = postData.error;
        } else if(isFirst) {
            url_cookie = postData.text;
        } else {
            DataStr = postData.text;
            Debug.Log("---Server--DataStr-" + DataStr);
        }
    }
    /// <summary>
    /// Replaces the whole list with the parsed rows; invalid JSON throws.
    /// </summary>
    void shijie_fromJson(string data){
        shijie_info = JsonConvert.DeserializeObject<List<paihangItem>>(data);
    }
    void haoyou_fromJson(string data){
        haoyou_info = JsonConvert.DeserializeObject<List<paihangItem>>(data);
    }
    void guanqia_fromJson(string data){
        guanqia_info = JsonConvert.DeserializeObject<List<paihangItem>>(data);
    }
    #endregion
}
