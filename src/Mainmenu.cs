/*
 * Drives the main menu screen. Awake loads saved game data when GameManager asks for it, and turns
 * off effects on screens 800 pixels wide or less. Start then finds the buttons and routes their
 * NGUI clicks to the click_ handlers. Each handler first asks isCanClick, so no button reacts
 * while a settings, loading, exit, about or tutorial overlay is up, or while a task panel exists.
 * Update handles the Escape key, ticks the push SDK every frame and hides the icon sprite after a
 * few seconds on screen.
 */
using UnityEngine;

using System.Security.Cryptography;
using System;

[AddComponentMenu("MyGame/GameInterface/Mainmenu")]
public class Mainmenu : MonoBehaviour 
{
	public static Mainmenu instance;


	private GameObject setb;			//设置
	private GameObject rankgamemodeb;	//开始
	private GameObject warehouseb;			//商店
	private GameObject achievementb;		//成就
	private GameObject taskb;				//签到
	private GameObject itemshopb;			//购买
	private GameObject aboutb;				//关于
	private GameObject moregameb;

	private UISprite icon_360;
	
	private UILabel inputStringText;
	
	public static bool is_360channel=false;

	public Transform trans_task;
	private Transform task;


    public static int sceneID;

	public static string channelNo_talkingData = "oppo";//渠道号


	private AudioSource m_audio;
	public float icon_360_PresenceTime;//icon_360 显示时间
	private float laterTime;

	/// <summary>
	/// True only when the channel string is exactly "mobile"; click_moregameb then makes no
	/// external call.
	/// </summary>
	public static bool isMobileChannel(){
		return channelNo_talkingData.CompareTo("mobile") == 0;
	}
	
	public static bool isNolibao2Pay()
	{
		return true;
	}
	
	public static void setUserLevel(int lv)
	{
	}
	
	public static void TDOnStart ()
	{
	}

	void Awake(){
		instance=this;
		// The analytics start calls sit inside this check, so they run only when data is loaded
		// here.
		if(GameManager.isLoadGameData){
			GameManager.loadGameData();
			TDOnStart();
			GameManager.initTD_StartGame();
			GameManager.addTD_StartGameEnter("进入游戏");
		}
		Debug.Log("渠道号是===="+channelNo_talkingData);
		if(Screen.width <= 800){//低端机
			GameManager.effSwitch = false;
		}
	}

	void Start(){
		setb=transform.Find("setb").gameObject;
		UIEventListener.Get (setb).onClick = click_setb;

		rankgamemodeb=GameObject.Find("UI Root (2D)/Camera/Anchor/rankgamemodeb");
		UIEventListener.Get (rankgamemodeb).onClick = click_rankgamemodeb;

		aboutb=transform.Find("aboutb").gameObject;
		UIEventListener.Get (aboutb).onClick = click_aboutb;

		// The exit button keeps this listener even though the field is reused for the more-games
		// button below.
		moregameb=transform.Find("exit").gameObject;
		UIEventListener.Get (moregameb).onClick = exit;
		
		moregameb=transform.Find("moregameb").gameObject;
		UIEventListener.Get (moregameb).onClick = click_moregameb;

		// Hidden by default and shown only for the two channel strings checked below.
		moregameb.SetActive(false);
		if(channelNo_talkingData.CompareTo("chinamobile")==0||channelNo_talkingData.CompareTo("egame")==0){
			moregameb.SetActive(true);
		}

		icon_360=transform.Find("360icon").GetComponent<UISprite>();
		icon_360.gameObject.SetActive(false);

		// Tutorial step 84 plays each time the menu starts until GameManager marks it done.
		if(!GameManager.teachingMark[84]){
            newTeaching.instance.showTeaching(84);
        }
	}


	public void toAniStart(){
		gameObject.SetActive(false);
	}


    public void setStartbShow(bool isb)
    {
        TweenScale ts = rankgamemodeb.GetComponent<TweenScale>();
        ts.enabled = false;
        iTween.scaleTo(rankgamemodeb, 2, 0, Vector3.zero);
    }

	bool isCanClick(){
		// task stays non-null while a panel made by addTask is alive, so clicks are blocked until
		// that panel is destroyed.
		if (GameSet.instance.isShow()||task!=null||Loading.instance.isShow()||ExitBox.instance.isShow()||About.instance.isShow()
            || newTeaching.instance.isTeaching()) {
			return false;
		}
		return true;
	}
	




	public void click_aboutb(GameObject g){
		if (isCanClick()) {
			About.instance.toShow ();
		}
	}


	private void click_moregameb(GameObject g)
	{
		if (isCanClick())
		{
			if (isMobileChannel())
			{

			}
			else
			{	
				ScriptForEgame.Instance.moreGame();

			}
			
		}
	}

	private void addTask(){
		task=(Transform)Instantiate(trans_task);
		task.parent=GameObject.Find("UI Root (2D)/Camera/Anchor").transform;
		task.localPosition=new Vector3(0,0,0);
		task.localScale=new Vector3(1,1,1);	
	}
	

	public void click_setb (GameObject g)
	{		
		if (isCanClick ()) {
			GameSet.instance.toShow();
		}
	}

	public void startgame()
	{
		Animationscripts.GameAniRate=0;
		Camera_AniStart.instance.toStart();
	}

	public void click_rankgamemodeb (GameObject g)
	{	
	
		if (isCanClick ()) {

			int sceneId = 0;
			sceneId = Animationscripts.GameAniRate;
			

			Loading.resNGUI_StaticUse();
			// Set before the async load starts, so the flag is already in place when the
			// level-select scene runs.
			RankSceneManager.isFromMenu=true;
			Loading.instance.toShow();
			Application.LoadLevelAsync("newSelecthurdles");
		}
	}

	
	public void exit(GameObject g)
	{
		ScriptForEgame.Instance.exitGame();
	}
    
    void Update()
    {

        // While the loading screen is up, Escape, the push SDK tick and the icon timer are all
        // skipped.
        if (Loading.instance.isShow())
        {
            return;
        }
        if (!ExitBox.instance.isShow()){
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                ScriptForEgame.Instance.exitGame();
            }
        
        }

        ScriptForPushSDK.Instance.Update();
		// icon_360_PresenceTime is public and is never reset here, so any inspector value counts
		// toward the 5-second limit.
		if(icon_360.gameObject.activeSelf){
			icon_360_PresenceTime+=Time.deltaTime;
			if(icon_360_PresenceTime>5){
				icon_360.gameObject.SetActive(false);
			}
		}
	}
}
