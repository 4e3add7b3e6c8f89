/*
 * Runs the loading screen shown while a scene loads in the background, and holds static helpers
 * that save, restore or clear the static instance fields of many other UI and game classes. Start
 * caches the tip label, the dotted label and five child objects, then hides the screen. toShow
 * activates it with three of the five children and one tip picked at random, and Update cycles the
 * dotted label while the object is active. Callers such as loseInterface call resNGUI_StaticUse,
 * then toShow, then start an asynchronous level load. saveNGUI_StaticUse must run before
 * backNGUI_StaticUse, because only saveNGUI_StaticUse fills the snapshot array.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



[AddComponentMenu("MyGame/GameInterface/Loading")]
public class Loading : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake; other classes reach this screen through it. resNGUI_StaticUse does not
	/// clear it, so it can still be used right after that call.
	/// </summary>
	public static Loading instance;
	private UILabel loadingz;
	private UILabel tipstext;
	/// <summary>
	/// The five children named p_0 to p_4, found in Start; toShow turns on three of them.
	/// </summary>
	private GameObject[] objs;
	private ArrayList id_list;
	/// <summary>
	/// Snapshot filled by saveNGUI_StaticUse. backNGUI_StaticUse reads the same slot numbers, so a
	/// class must sit at the same index in both methods.
	/// </summary>
	private MonoBehaviour[] tempInstance;
	
	static string[] str_tips=new string[]{"使用交换功能可以让备用球优先发射","巧妙运用弹射功能可以击中后排目标","经典模式只要击中飞碟就可以过关了","经典模式中要营救更多小伙伴才能获得星",
																				"充满奖励的极速模式关卡只能玩一次","BOSS模式中也是可以使用道具的","强化功能可以增强道具效果，让过关更轻松",
																				"必须击中金币才能获得奖励，击落是没有的！","使用道具的时候不算步数"};
	/// <summary>
	/// Seconds left until the dotted label moves to its next frame; Update counts it down.
	/// </summary>
	private float delay=0.3f;
	/// <summary>
	/// Index into loadingzs of the next label frame; it wraps back to 0 after the last entry.
	/// </summary>
	private int id;
	static string[] loadingzs=new string[]{"loading","loading.","loading..","loading..."};

	void Awake(){
		instance=this;
	}

	// Use this for initialization
	void Start () {
		tipstext=transform.Find("tipstext").GetComponent<UILabel>();
		loadingz=transform.Find("loadingz").GetComponent<UILabel>();
		objs=new GameObject[5];
		for(int i=0;i<objs.Length;i++){
			objs[i]=transform.Find("p_"+i).gameObject;
			objs[i].SetActive(false);
		}
		// Hiding the object after caching keeps the screen invisible until toShow activates it.
		this.gameObject.SetActive(false);
	}
	/// <summary>
	/// Copies 32 static instance references into fixed slots 0 to 31. A slot holds null when that
	/// class had no instance at the time of the call.
	/// </summary>
	public void saveNGUI_StaticUse(){
		tempInstance=new MonoBehaviour[32];
		tempInstance[0]=Mainmenu.instance;
		tempInstance[1]=About.instance;
		tempInstance[2]=TeachingBook.instance;
		tempInstance[3]=JellysData.instance;
		tempInstance[4]=GameManager.instance;
		tempInstance[5]=Gun.instance;
		tempInstance[6]=GameUi.instance;
		tempInstance[7]=teachingtext.instance;
		tempInstance[8]=newTeaching.instance;
		tempInstance[9]=Taskinshop.instance;
		tempInstance[10]=StarsFunctionTips.instance;
		tempInstance[11]=StarsFunction.instance;
		
		tempInstance[12]=Registration.instance;
		tempInstance[13]=RankLockUi.instance;
		tempInstance[14]=PushUi.instance;
		tempInstance[15]=Itemup.instance;
		tempInstance[16]=Huodong.instance;
		tempInstance[17]=GameShop.instance;
		tempInstance[18]=GameReady.instance;
		tempInstance[19]=RankSceneManager.instance;
		tempInstance[20]=GameSet.instance;
		tempInstance[21]=ExitBox.instance;
		tempInstance[22]=Sence.instance;
		tempInstance[23]=FastModeWin.instance;
		tempInstance[24]=fuhuoInterface.instance;
		tempInstance[25]=GameBegin.instance;
		tempInstance[26]=StarExplanation.instance;
		tempInstance[27]=Stv_StarExplanation.instance;
		tempInstance[28]=Animationscripts.instance;
		tempInstance[29]=MainCamera.instance;
		tempInstance[30]=Callback.instance;
		tempInstance[31]=Camera_AniStart.instance;
	
	}
	/// <summary>
	/// Casts each slot back to its own type and writes it to that class's static field; a null slot
	/// writes null.
	/// </summary>
	public void backNGUI_StaticUse(){
		
		Mainmenu.instance=(Mainmenu)tempInstance[0];
		About.instance=(About)tempInstance[1];
		TeachingBook.instance=(TeachingBook)tempInstance[2];
		JellysData.instance=(JellysData)tempInstance[3];
		GameManager.instance=(GameManager)tempInstance[4];
		Gun.instance=(Gun)tempInstance[5];
		GameUi.instance=(GameUi)tempInstance[6];
		teachingtext.instance=(teachingtext)tempInstance[7];
		newTeaching.instance=(newTeaching)tempInstance[8];
		Taskinshop.instance=(Taskinshop)tempInstance[9];
		
		StarsFunctionTips.instance=(StarsFunctionTips)tempInstance[10];
		StarsFunction.instance=(StarsFunction)tempInstance[11];
		
		Registration.instance=(Registration)tempInstance[12];
		RankLockUi.instance=(RankLockUi)tempInstance[13];
		PushUi.instance=(PushUi)tempInstance[14];
		Itemup.instance=(Itemup)tempInstance[15];
		Huodong.instance=(Huodong)tempInstance[16];
		
		GameShop.instance=(GameShop)tempInstance[17];
		GameReady.instance=(GameReady)tempInstance[18];
		RankSceneManager.instance=(RankSceneManager)tempInstance[19];
		GameSet.instance=(GameSet)tempInstance[20];
		ExitBox.instance=(ExitBox)tempInstance[21];
		Sence.instance=(Sence)tempInstance[22];
		FastModeWin.instance=(FastModeWin)tempInstance[23];
		fuhuoInterface.instance=(fuhuoInterface)tempInstance[24];
		GameBegin.instance=(GameBegin)tempInstance[25];
		StarExplanation.instance=(StarExplanation)tempInstance[26];
		Stv_StarExplanation.instance=(Stv_StarExplanation)tempInstance[27];
		Animationscripts.instance=(Animationscripts)tempInstance[28];
		MainCamera.instance=(MainCamera)tempInstance[29];
		Callback.instance=(Callback)tempInstance[30];
		Camera_AniStart.instance=(Camera_AniStart)tempInstance[31];
	}
	/// <summary>
	/// Clears the static instance fields of all listed classes, including four that the snapshot
	/// does not cover. It then asks Unity to unload unreferenced assets and runs a GC pass, so
	/// clearing the references first lets those objects be reclaimed.
	/// </summary>
	public static void resNGUI_StaticUse(){
		Mainmenu.instance=null;
		About.instance=null;
		TeachingBook.instance=null;
		JellysData.instance=null;
		GameManager.instance=null;
		Gun.instance=null;
		GameUi.instance=null;
		teachingtext.instance=null;
		newTeaching.instance=null;
		Taskinshop.instance=null;
		
		StarsFunctionTips.instance=null;
		StarsFunction.instance=null;
		
		Registration.instance=null;
		RankLockUi.instance=null;
		PushUi.instance=null;
		Itemup.instance=null;
		Huodong.instance=null;
	
		GameShop.instance=null;
		GameReady.instance=null;
		RankSceneManager.instance=null;
		GameSet.instance=null;
		ExitBox.instance=null;
		Sence.instance=null;
		FastModeWin.instance=null;
		fuhuoInterface.instance=null;
		GameBegin.instance=null;
		StarExplanation.instance=null;
		Stv_StarExplanation.instance=null;
		Animationscripts.instance=null;
		MainCamera.instance=null;
		Callback.instance=null;
		Camera_AniStart.instance=null;
		StarPushUi.instance=null;
		SpecialEvent.instance=null;
		CollectStars.instance=null;
		FastModeLockInfo.instance=null;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public void toShow(){
		this.gameObject.SetActive(true);
		for(int i=0;i<objs.Length;i++){
			objs[i].SetActive(false);
		}
		// Restarts the label cycle, so the first frame appears 0.3 seconds after the screen opens.
		delay=0.3f;
		id=0;
		//随机选三个显示
		id_list=new ArrayList();
		for(int i=0;i<objs.Length;i++){
			id_list.Add(i);
		}
		int[] random=new int[3];
		for(int i=0;i<random.Length;i++){
			random[i]=(int)id_list[Random.Range(0,id_list.Count)];
			// ArrayList.Remove removes by value, not by position, so the drawn index leaves the
			// pool even after earlier removals have shifted the positions.
			id_list.Remove(random[i]);
			objs[random[i]].SetActive(true);
		}
		// The integer Random.Range excludes its upper bound, so any of the nine tips can be
		// picked.
		tipstext.text="tips:"+str_tips[Random.Range(0,str_tips.Length)];

	}
	public void setNoShow(){
		if(this.gameObject.activeSelf){
			this.gameObject.SetActive(false);
		}
	}
	public bool isShow(){
		return this.gameObject.activeSelf;
	}

	
	// Update is called once per frame
	void Update () {
		// Update only runs while the object is active, so the label only animates while the screen
		// is shown.
		delay-=Time.deltaTime;

		if(delay<=0){
			delay=0.3f;
			loadingz.text=loadingzs[id];
			id++;
			// The index goes 0, 1, 2, 3; after 3 it becomes 4 % 4 = 0, and the cycle starts again.
			id%=loadingzs.Length;

		}
		

	}
	
}
