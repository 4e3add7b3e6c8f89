/*
 * Loads a cutscene script from an XML text asset and plays it. intAni turns each animationscripts
 * entry into an AniObjElements with a spawn delay and a list of timed AniOrderElements. Once
 * GameAniRate is not -1 and no loading screen shows, Update clones the prefab registered for each
 * entry's type when its delay runs out and passes it the orders through
 * AnimatedObjects.initOrderList. A countdown set to the longest delay in the script ends the
 * sequence, and GameAniRate then picks the next step before it is incremented and saved. getAOTYPE
 * and getAOSTATE map XML names to the enums.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class Animationscripts : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the most recently woken instance.
	/// </summary>
	public static Animationscripts instance;
	
	/// <summary>
	/// Update stays idle while this is -1. The value picks what happens when a cutscene ends and is
	/// saved to PlayerPrefs each time one finishes.
	/// </summary>
	public static int GameAniRate = -1; //当前动画值 为 -1
	[System.Serializable]
	public class AniObjs{
		public Transform trans; //替换动画的目标
		public AOTYPE type; //目标的类型
	}

	/*** 关于各种状态类型的用法(枚举类型)***/
	public enum AOSTATE { stand1,stand2,move1,move2,move3,move_loop,move_around,stop_land,stop,cry,
		laugh,surprised,doubt,bulb,love,jump,push,halo,hit,small,crawl,smoke,disappear,say,lookat,lookatmove,laugh2,angry }
	public enum AOTYPE { red,yellow,blue,green,purple,boss,hamster,ghost,ball_red,ball_yellow,ball_blue,
		ball_green,ball_purple,ball_brown,camera,cry1,cry2,greencry,purplecry,green_laugh,hearts,dizzy,doubt,surprised,blue_laugh,bulb,laugh1,laugh2,purple_laugh,red_love,bosscry,celestial,gun,aside,
		sunfx,speechless,comeon,freak,sinistersmile, pissedoff,sweat }
	/// <summary>
	/// Prefab table filled in the Inspector; getAniTrans returns the first entry whose type
	/// matches.
	/// </summary>
	public AniObjs[] allAniObj;
		
	/// <summary>
	/// Counts down in Update; when it reaches zero or below, the cutscene ends whether or not every
	/// object has spawned.
	/// </summary>
	private float allAniTime; //默认0 目的设为 动画执行关闭 点击返回
	/// <summary>
	/// Entries still waiting to spawn. It is set to null when the cutscene ends, which stops
	/// Update.
	/// </summary>
	private ArrayList delayList;
	private ArrayList allAniObjList;
	
	/// <summary>
	/// Maps an XML type name to AOTYPE by exact match. Any unknown name falls back to red, so a
	/// misspelt type spawns the red prefab.
	/// </summary>
	public AOTYPE getAOTYPE(string s)
	{
		if(s.CompareTo("red")==0){
			return AOTYPE.red;
		}
		else if(s.CompareTo("yellow")==0){
			return AOTYPE.yellow;
		}
		else if(s.CompareTo("blue")==0){
			return AOTYPE.blue;
		}
		else if(s.CompareTo("green")==0){
			return AOTYPE.green;
		}
		else if(s.CompareTo("purple")==0){
			return AOTYPE.purple;
		}
		else if(s.CompareTo("ball_red")==0){
			return AOTYPE.ball_red;
		}
		else if(s.CompareTo("ball_yellow")==0){
			return AOTYPE.ball_yellow;
		}
		else if(s.CompareTo("ball_blue")==0){
			return AOTYPE.ball_blue;
		}
		else if(s.CompareTo("ball_green")==0){
			return AOTYPE.ball_green;
		}
		else if(s.CompareTo("ball_brown")==0){
			return AOTYPE.ball_brown;
		}
		else if(s.CompareTo("ball_purple")==0){
			return AOTYPE.ball_purple;
		}
		else if(s.CompareTo("boss")==0){
			return AOTYPE.boss;
		}
		else if(s.CompareTo("camera")==0){
			return AOTYPE.camera;
		}
		else if(s.CompareTo("ghost")==0){
			return AOTYPE.ghost;
		}
		else if(s.CompareTo("hamster")==0){
			return AOTYPE.hamster;
		}
		else if(s.CompareTo("cry2")==0){
			return AOTYPE.cry2;
		}
		else if(s.CompareTo("purplecry")==0){
			return AOTYPE.purplecry;
		}
		else if(s.CompareTo("greencry")==0){
			return AOTYPE.greencry;
		}
		else if(s.CompareTo("cry1")==0){
			return AOTYPE.cry1;
		}
		else if(s.CompareTo("green_laugh")==0){
			return AOTYPE.green_laugh;
		}
		else if(s.CompareTo("hearts")==0){
			return AOTYPE.hearts;
		}
		else if(s.CompareTo("dizzy")==0){
			return AOTYPE.dizzy;
		}
		else if(s.CompareTo("doubt")==0){
			return AOTYPE.doubt;
		}
		else if(s.CompareTo("surprised")==0){
			return AOTYPE.surprised;
		}
		else if(s.CompareTo("blue_laugh")==0){
			return AOTYPE.blue_laugh;
		}
		else if(s.CompareTo("bulb")==0){
			return AOTYPE.bulb;
		}
		else if(s.CompareTo("laugh1")==0){
			return AOTYPE.laugh1;
		}
		else if(s.CompareTo("laugh2")==0){
			return AOTYPE.laugh2;
		}
		else if(s.CompareTo("purple_laugh")==0){
			return AOTYPE.purple_laugh;
		}
		else if(s.CompareTo("red_love")==0){
			return AOTYPE.red_love;
		}
		else if(s.CompareTo("bosscry")==0){
			return AOTYPE.bosscry;
		}
		else if(s.CompareTo("celestial")==0){
			return AOTYPE.celestial;
		}
		else if(s.CompareTo("gun")==0){
			return AOTYPE.gun;
		}
		else if(s.CompareTo("aside")==0){
			return AOTYPE.aside;
		}
		else if(s.CompareTo("sunfx")==0){
			return AOTYPE.sunfx;
		}
		else if(s.CompareTo("comeon")==0){
			return AOTYPE.comeon;
		}else if(s.CompareTo("speechless")==0){
			return AOTYPE.speechless;
		}else if(s.CompareTo("sinistersmile")==0){
			return AOTYPE.sinistersmile;
		}else if(s.CompareTo("freak")==0){
			return AOTYPE.freak;
		}else if(s.CompareTo("pissedoff")==0){
			return AOTYPE.pissedoff;
		}else if(s.CompareTo("sweat")==0){
			return AOTYPE.sweat;
		}
		
		
		return AOTYPE.red;
	}
	
	/// <summary>
	/// Unknown state names fall back to stand1. States such as surprised, smoke or halo parse here
	/// but have no case in AnimatedObjects.updateAni.
	/// </summary>
	public AOSTATE getAOSTATE(string s)
	{
		if(s.CompareTo("surprised")==0){
			return AOSTATE.surprised;
		}
		else if(s.CompareTo("stand2")==0){
            return AOSTATE.stand2;
		}
		else if(s.CompareTo("stand1")==0){
			return AOSTATE.stand1;
		}
		else if(s.CompareTo("small")==0){
			return AOSTATE.small;
		}
		else if(s.CompareTo("smoke")==0){
			return AOSTATE.smoke;
		}
		else if(s.CompareTo("push")==0){
			return AOSTATE.push;
		}
		else if(s.CompareTo("move3")==0){
			return AOSTATE.move3;
		}
		else if(s.CompareTo("move2")==0){
			return AOSTATE.move2;
		}
		else if(s.CompareTo("move1")==0){
			return AOSTATE.move1;
		}
		else if(s.CompareTo("move_loop")==0){
			return AOSTATE.move_loop;
		}
		else if(s.CompareTo("move_around")==0){
			return AOSTATE.move_around;
		}
		else if(s.CompareTo("love")==0){
			return AOSTATE.love;
		}
		else if(s.CompareTo("laugh")==0){
			return AOSTATE.laugh;
		}
		else if(s.CompareTo("jump")==0){
			return AOSTATE.jump;
		}
		else if(s.CompareTo("hit")==0){
			return AOSTATE.hit;
		}
		else if(s.CompareTo("halo")==0){
			return AOSTATE.halo;
		}
		else if(s.CompareTo("doubt")==0){
			return AOSTATE.doubt;
		}
		else if(s.CompareTo("cry")==0){
            return AOSTATE.cry;
		}
		else if(s.CompareTo("crawl")==0){
			return AOSTATE.crawl;
		}
		else if(s.CompareTo("bulb")==0){
			return AOSTATE.bulb;
		}
		else if(s.CompareTo("disappear")==0){
			return AOSTATE.disappear;
		}
		else if(s.CompareTo("stop")==0){
			return AOSTATE.stop;
		}
		else if(s.CompareTo("stop_land")==0){
			return AOSTATE.stop_land;
		}
		else if(s.CompareTo("say")==0){
			return AOSTATE.say;
		}
		else if(s.CompareTo("lookat")==0){
			return AOSTATE.lookat;
		}
		else if(s.CompareTo("lookatmove")==0){
			return AOSTATE.lookatmove;
		}
		else if(s.CompareTo("laugh2")==0){
			return AOSTATE.laugh2;
		}
		else if(s.CompareTo("angry")==0){
			return AOSTATE.angry;
		}
		return AOSTATE.stand1;
	}
	
	/// <summary>
	/// Linear search of allAniObj that returns null when no entry has the type; Update then drops
	/// that entry without spawning anything.
	/// </summary>
	private Transform getAniTrans(AOTYPE type)
	{
		for (int i=0; i<allAniObj.Length; i++) {
			if(type == allAniObj[i].type){
				return allAniObj[i].trans;
			}
		}
		return null;
	}
	
	void Awake(){
		instance = this;
	}
	
	void Start () {
	}
	
	
	/// <summary>
	/// One order: a state, a position (for stand2, move2 and stop, pos.x is a slot number), a tween
	/// time, a delay counted from spawn, and faceto text that is a yaw, a speed or caption text
	/// depending on the state.
	/// </summary>
	public class AniOrderElements
	{
		public AOSTATE st;
		public Vector3 pos;
		public float time;
		public float laterTime;
		public string faceTo;
	}
	
	/// <summary>
	/// A script entry waiting to spawn; isCanOut becomes true once outDelay has counted down to
	/// zero or below.
	/// </summary>
	public class AniObjElements
	{
		public Transform trans;
		public AOTYPE type;
		public float outDelay;
		public ArrayList orderlist;
		public bool isCanOut(){ return outDelay<=0; }
	}
	
	//动画列表解析
	public void intAni(string aniname)
	{
		// Parses Resources/GameAnimation/<aniname>; if the asset is missing, it returns with the
		// lists untouched. allAniTime becomes the largest of its current value, every entry
		// timelater and every order timelater: entries at 0 and 2 with an order at 5 give 5.
		XMLParser parser = new XMLParser();
		TextAsset txtCont = null;
		txtCont = (TextAsset)Resources.Load("GameAnimation/"+aniname, typeof(TextAsset));
		if( txtCont==null ){	return; 	}
		delayList = new ArrayList();
		allAniObjList = new ArrayList();
		
		XMLNode node = parser.Parse(txtCont.text);
		
		
		XMLNodeList nodeList = node.GetNodeList("ROOT>0>animationscripts");
		for( int i=0; i<nodeList.Count; i++ )
		{
			string stype = node.GetValue("ROOT>0>animationscripts>"+i+">@type");
			// Seconds after playback starts before this entry's object is cloned.
			float outDelay = float.Parse( node.GetValue("ROOT>0>animationscripts>"+i+">@timelater"), CultureInfo.InvariantCulture );
			AniObjElements elem = new AniObjElements();
			elem.type = getAOTYPE(stype);
			elem.outDelay = outDelay;
			//增加每个分段动画物体
			elem.orderlist = new ArrayList();
			XMLNodeList orderList = node.GetNodeList("ROOT>0>animationscripts>"+i+">order"); //将animationscript 的order 文件解析，准备解析动画指令
			
			if(allAniTime<outDelay)
				allAniTime = outDelay;
			
			for( int j=0; j<orderList.Count; j++ )
			{
				AniOrderElements elems = new AniOrderElements();
				string sst = node.GetValue("ROOT>0>animationscripts>"+i+">order>"+j+">@state"); //动画状态机
				elems.st = getAOSTATE(sst);
				
				Vector3 ppp = Vector3.zero;
				string posx = node.GetValue("ROOT>0>animationscripts>"+i+">order>"+j+">@posx");
				string posy = node.GetValue("ROOT>0>animationscripts>"+i+">order>"+j+">@posy");
				string posz = node.GetValue("ROOT>0>animationscripts>"+i+">order>"+j+">@posz");
				
				// The position is kept only when all three coordinates are present; otherwise it
				// stays Vector3.zero.
				if(!isNullString(posx) && !isNullString(posy) && !isNullString(posz)){
					ppp = new Vector3( float.Parse(posx, CultureInfo.InvariantCulture), float.Parse(posy, CultureInfo.InvariantCulture), float.Parse(posz, CultureInfo.InvariantCulture) );
				}
				elems.pos = ppp;
				
				string timelater = node.GetValue("ROOT>0>animationscripts>"+i+">order>"+j+">@timelater");
				// A missing timelater or time leaves the field at 0, so such an order fires on the
				// first frame after spawn.
				if(!isNullString(timelater)){
					elems.laterTime = float.Parse(timelater, CultureInfo.InvariantCulture);
				}
				
				
				string allTime = node.GetValue("ROOT>0>animationscripts>"+i+">order>"+j+">@time");
				if(!isNullString(allTime)){
					elems.time = float.Parse(allTime, CultureInfo.InvariantCulture);
				}
				
				string stFaceTo = node.GetValue("ROOT>0>animationscripts>"+i+">order>"+j+">@faceto");
				elems.faceTo = stFaceTo;
				
				if(allAniTime<elems.laterTime)
					allAniTime = elems.laterTime;
					
				elem.orderlist.Add(elems);
			}
			delayList.Add(elem);
		}
		Debug.Log("allAniTime==="+allAniTime);
	}
	
	private bool isNullString(string s)
	{
		// True for null or empty; whitespace counts as text.
		return s==null || s.CompareTo(string.Empty)==0;
	}
	
	public bool isAni()
	{
		// True while the countdown is running and playback is enabled.
		return 	allAniTime>0 && Animationscripts.GameAniRate >= 0;
	}
	
	/// <summary>
	/// Zeroing the countdown makes the next Update run the end-of-cutscene step at once, and
	/// entries not yet spawned are discarded along with delayList.
	/// </summary>
	public void toSkipAni()
	{
		allAniTime = 0;
	}

	void Update () {
		// Does nothing until a script is loaded and GameAniRate has left -1, and pauses every
		// countdown while the loading screen shows.
		if(delayList==null || Animationscripts.GameAniRate==-1 ){ return; }
		if(Loading.instance.isShow()){ return; }

		if(allAniTime>0){
			allAniTime-=Time.deltaTime;
		}
		for (int i=0; i<delayList.Count; i++) {
			AniObjElements elem = (AniObjElements)delayList[i];
			// Each entry's delay counts from when playback began, not from the previous entry.
			elem.outDelay-=Time.deltaTime;
			if(elem.isCanOut()){
				Transform objTran = getAniTrans(elem.type);
				if(objTran!=null){
					objTran = (Transform)Instantiate(objTran);
					AnimatedObjects objAni = objTran.GetComponent<AnimatedObjects>();
					objAni.initOrderList(elem.orderlist);
					
					allAniObjList.Add(objAni);
				}
				
				delayList.RemoveAt(i);
			}
		}
		
		// End of the cutscene: rate 0 loads the newSelecthurdles scene behind the loading screen,
		// rate 1 opens the teaching screen if one exists, and other values do nothing more here.
		if (allAniTime <= 0) {
			//进入场景 
			switch (Animationscripts.GameAniRate) {
			case 0:
				Loading.resNGUI_StaticUse ();
				Loading.instance.toShow ();
				Application.LoadLevelAsync ("newSelecthurdles");
				break;
			case 1:
				if(newTeaching.instance!=null)
				{
					newTeaching.instance.showTeaching(0);
				}
				break;
			}
		
			// The null delayList makes the check at the top of Update return early from now on,
			// and the incremented rate is stored under the GameAniRate key in PlayerPrefs.
			delayList = null; //最后把这个清空，省内存
			Animationscripts.GameAniRate++ ;
			PlayerPrefs.SetInt ("GameAniRate", Animationscripts.GameAniRate);
		}
	}
}
