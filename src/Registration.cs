/*
 * Runs an eight-day sign-in panel. GameManager.qdday picks today's slot, and GameManager.isqd
 * records which days have been claimed. A claim through onClick_receiveb, or through
 * shuangbeilingqu for a doubled reward, marks the day, saves it to PlayerPrefs and sets isAni. On
 * the next frame Update slides the slot back into its grid position, grants the reward through
 * addReward, advances qdday and starts a one-second timer that closes the panel through
 * UniversalFormEffect. Start always leaves the panel hidden; toShow opens it and re-runs init.
 */
using UnityEngine;



[AddComponentMenu("MyGame/GameInterface/Registration")]

public class Registration : MonoBehaviour {
	/// <summary>
	/// Slot objects sprites_qd/isqd1 to isqd8; index i is day i+1.
	/// </summary>
	private GameObject[] sprite_qd;
	/// <summary>
	/// Grid positions and scales saved in Start. A claimed slot is animated back to these values.
	/// </summary>
	private Vector3[] lastpos_qd;
	private Vector3[] lastscale_qd;
	private GameObject closeb;
	
		//0 金币，1金币，2火焰果，3金币，4时光机,5金币，6礼包，7金币
	private string[] textinfo=new string[]{"金币","金币","火焰果","金币","时光机","金币","缤纷道具包","金币"};
	private int[] textinfonum=new int[]{200,400,	5	,500,3,	800,1	,400};

	/// <summary>
	/// -1 means that no close countdown is pending.
	/// </summary>
	private float time=-1;
	public Transform trans_notice;
	public static Registration instance;
	private GameObject receiveb;
	/// <summary>
	/// Set only by shuangbeilingqu. addReward doubles the amounts while it is set, then clears it.
	/// </summary>
	private bool ad_lingqu;
	private GameObject receiveb_ad;
	private UniversalFormEffect ufe;
	/// <summary>
	/// Set by a claim. Update handles it once on the next frame, then clears it.
	/// </summary>
	private bool isAni;
	private Notice notice;
	private float laterTime;
	
	void Awake(){
		instance=this;
	}
	// Use this for initialization
	void Start () {
		time=-1;
		sprite_qd=new GameObject[8];
		lastpos_qd=new Vector3[8];
		lastscale_qd=new Vector3[8];
		closeb=transform.Find("exitb").gameObject;
		UIEventListener.Get(closeb).onClick=this.onClick_closeb;
		closeb.SetActive(true);

		receiveb=transform.Find("receiveb").gameObject;
		UIEventListener.Get(receiveb).onClick=this.onClick_receiveb;
		receiveb.SetActive(false);

		receiveb_ad=transform.Find("receiveb_ad").gameObject;
		UIEventListener.Get(receiveb_ad).onClick=this.onClick_receiveb_ad;
		receiveb_ad.SetActive(false);



		this.gameObject.SetActive(false);

		// Slot 7's claim flag is reset here and again in init, so the eighth slot starts unclaimed
		// at setup.
		GameManager.isqd[7]=false;
		for(int i=0;i<sprite_qd.Length;i++){
			sprite_qd[i]=transform.Find("sprites_qd/isqd"+(i+1)).gameObject;
			lastpos_qd[i]=sprite_qd[i].transform.localPosition;
			lastscale_qd[i]=sprite_qd[i].transform.localScale;
			if(GameManager.isqd[i]){
				sprite_qd[i].SetActive(true);
			}else{
				sprite_qd[i].SetActive(false);
			}

		}
		init();
		// init may have activated the panel, but this line hides it again.
		this.gameObject.SetActive(false);
	}
	public void init(){
		// Nothing is set up when isGodRegistration is false; a claim sets that flag to false.
		if(!GameManager.isGodRegistration){
			return;
		}

		if(RegistrationbAni.intance!=null){
			RegistrationbAni.intance.toAni();
		}
		bool vip=GameManager.getNowDays()-GameManager.vip<10;
		bool chaozhi=GameManager.getNowDays()-GameManager.chaozhi<10;
		vip=false;
		chaozhi=false;

		receiveb.SetActive(true);
	

		
		// The ad button is shown only when getShowType_AD(1,1) returns a positive count.
		int count=Android_Interface.instance.getShowType_AD(1,1);
		receiveb_ad.SetActive(count>0);
	
	
		isAni=false;
		
		GameManager.isqd[7]=false;

		if(GameManager.isqd[GameManager.qdday]){
			sprite_qd[GameManager.qdday].SetActive(true);
		}else{
			sprite_qd[GameManager.qdday].SetActive(false);
		}


		Debug.Log("GameManager.qdday==="+GameManager.qdday);
		// An unclaimed day's slot is moved to the panel centre and enlarged to 862.5 x 517.5 as
		// the main display; Update later moves it back to its saved place.
		if(!GameManager.isqd[GameManager.qdday]){
			sprite_qd[GameManager.qdday].transform.localPosition=new Vector3(0,0,0);
			sprite_qd[GameManager.qdday].transform.localScale=new Vector3(862.5f,517.5f,0);
			this.gameObject.SetActive(true);
		}
	}
	public void setShow(bool isShow){
		this.gameObject.SetActive(isShow);
	}
	


	public void toShow(){
		this.gameObject.SetActive(true);
		
		// A new effect is built on every open, so the leave state of an earlier open is not
		// reused.
		ufe=new UniversalFormEffect(this.gameObject,new Vector3(0,1500,0));
	
		// leaveMark 10 records that GameReady was closed for this panel. When this panel finishes
		// leaving, Update calls toShowLastGameReady to bring it back.
		if(GameReady.instance.isShow()){
			ufe.leaveMark=10;
			GameReady.instance.click_closeb(null);
		}
	
		laterTime=-1;
		init();

		Android_Interface.instance.call_TD(301);
	}
	public bool isShow(){
		return	this.gameObject.activeSelf;
	}
	/// <summary>
	/// Every click handler is blocked while the exit box is shown.
	/// </summary>
	private bool isCanClick(){
		if(ExitBox.instance!=null&&ExitBox.instance.isShow()){
			return false;
		}
		return true;
	}
	private void onClick_closeb(GameObject g){
		if(!isCanClick()){
			return;
		}
		if(ufe!=null){
			ufe.toLeave();
		}
	}
	/// <summary>
	/// This only logs an event and shows an ad; the reward itself is granted in shuangbeilingqu.
	/// </summary>
	public void onClick_receiveb_ad(GameObject g){
		if(!isCanClick()){
			return;
		}
		if(isAni){
			return;
		}
		Android_Interface.instance.call_TD(302);
		Android_Interface.instance.showAD();
		
	}
	public void shuangbeilingqu(){
		if(!isCanClick()){
			return;
		}
		if(isAni){
			return;
		}


		// Makes addReward double the amounts for this claim.
		ad_lingqu=true;
		
		// qdday is capped at 7 in Update, so this check keeps the isqd index in range.
		if(GameManager.qdday<GameManager.isqd.Length){
			GameManager.isqd[GameManager.qdday]=true;
			PlayerPrefs.SetString("isqd"+GameManager.qdday,GameManager.isqd[GameManager.qdday].ToString());

			isAni=true;
			GameManager.isGodRegistration=false;
			PlayerPrefs.SetString("isGodRegistration",GameManager.isGodRegistration.ToString());
			
		}
		//检测七日好礼是否开启
		if(GameManager.qdday+1==4){
			Android_Interface.instance.call_TD(804);
			PlayerPrefs.SetInt("has_juese2",1);
		}
		if(GameManager.qdday+1==8){
			Android_Interface.instance.call_TD(803);
			PlayerPrefs.SetInt("has_juese3",1);
		}

		// Hiding both buttons blocks a second claim on the same day.
		receiveb_ad.SetActive(false);
		receiveb.SetActive(false);
		
	}
	public void onClick_receiveb(GameObject g){
		if(!isCanClick()){
			return;
		}
		if(isAni){
			return;
		}

		Android_Interface.instance.call_TD(801);
		
			if(GameManager.qdday<GameManager.isqd.Length){
				GameManager.isqd[GameManager.qdday]=true;
			PlayerPrefs.SetString("isqd"+GameManager.qdday,GameManager.isqd[GameManager.qdday].ToString());
				
				isAni=true;
				GameManager.isGodRegistration=false;
				PlayerPrefs.SetString("isGodRegistration",GameManager.isGodRegistration.ToString());
				
			}
			//检测七日好礼是否开启
			if(GameManager.qdday+1==4){
				Android_Interface.instance.call_TD(804);
				PlayerPrefs.SetInt("has_juese2",1);
			}
			if(GameManager.qdday+1==8){
				Android_Interface.instance.call_TD(803);
				PlayerPrefs.SetInt("has_juese3",1);
			}			
			
		
		receiveb_ad.SetActive(false);
		receiveb.SetActive(false);
		
	}
	private void onClick_chaozhi_buy(GameObject g){
		ScriptForEgame.Instance.pay("005", string.Empty, string.Empty, true);
	}
	private void onClick_vip_buy(GameObject g){
		ScriptForEgame.Instance.pay("003", string.Empty, string.Empty, true);
	}
	
	// Update is called once per frame
	void Update () {
		if(ufe!=null){

			ufe.update();
			// When the leave animation finishes, the panel is hidden, and GameReady is reopened
			// first if leaveMark is 10.
			if(ufe.isLeaveOver()){
				if(ufe.leaveMark==10){
					RankSceneManager.instance.toShowLastGameReady();
					ufe.leaveMark=0;
				}
				this.gameObject.SetActive(false);
			}
		}
		if(isAni){
			sprite_qd[GameManager.qdday].SetActive(true);
			// Moves and scales the slot back to its grid place over 0.4 seconds.
			iTween.moveTo(sprite_qd[GameManager.qdday],0.4f,0,lastpos_qd[GameManager.qdday]);
			iTween.scaleTo(sprite_qd[GameManager.qdday],0.4f,0,lastscale_qd[GameManager.qdday]);

			bool vip=GameManager.getNowDays()-GameManager.vip<10;
			bool chaozhi=GameManager.getNowDays()-GameManager.chaozhi<10;
			vip=false;
			chaozhi=false;
			
						// addReward returns r, which stays 0, so time becomes 1 and the panel
						// closes one second later. The reward notice starts 50 units left of the
						// slot.
						time=1+addReward(textinfo[GameManager.qdday],textinfonum[GameManager.qdday],lastpos_qd[GameManager.qdday]-new Vector3(50,0,0));
			
			// qdday rises by one per claim up to 7, then stays at 7, and is saved to PlayerPrefs.
			if(GameManager.qdday<7){
				GameManager.qdday++;
			}
						PlayerPrefs.SetInt("qdday",GameManager.qdday);
			
			isAni=false;
			if(RegistrationbAni.intance!=null){
				RegistrationbAni.intance.leaveAni();
			}
		}

		if(time!=-1){
			
			time-=Time.deltaTime;
			
			// When the countdown reaches zero, the leave animation starts, and -1 stops further
			// counting.
			if(time<=0){
				ufe.toLeave();
				time=-1;
			}
		}
		// The Escape key acts like the close button.
		if(Input.GetKeyDown(KeyCode.Escape)){
			onClick_closeb(null);
		}
	}
	/// <summary>
	/// Finds the reward type by comparing s with four names. The amount is num, or num*2 when
	/// ad_lingqu is set; for example, index 1 gives 400 gold, or 800 after an ad.
	/// </summary>
	private float addReward(string s,int num,Vector3 outPos){
		float r=0;
		
		string[] awardname=new string[]{""};
		string[] awardnum=new string[]{""};
		
		
		
		if(s.CompareTo("金币")==0){
			if(ad_lingqu){
				GameManager.addGold(num*2);
			}else{
				GameManager.addGold(num);
			}
			
			awardname=new string[]{"金币"};
			awardnum=new string[]{"+"+textinfonum[GameManager.qdday]};
			
		}else if(s.CompareTo("时光机")==0){
			if(ad_lingqu){
				GameManager.timeclocknum+=num*2;
				PlayerPrefs.SetInt("timeclocknum",GameManager.timeclocknum);
			}else{
				GameManager.timeclocknum+=num;
				PlayerPrefs.SetInt("timeclocknum",GameManager.timeclocknum);
			}
			awardname=new string[]{"时钟"};
			awardnum=new string[]{"+"+textinfonum[GameManager.qdday]};
			
		}else if(s.CompareTo("火焰果")==0){
			if(ad_lingqu){
				GameManager.itemnum_flame+=num*2;
				PlayerPrefs.SetInt("itemnum_flame",GameManager.itemnum_flame);
			}else{
				GameManager.itemnum_flame+=num;
				PlayerPrefs.SetInt("itemnum_flame",GameManager.itemnum_flame);
			}
			awardname=new string[]{"火焰果"};
			awardnum=new string[]{"+"+textinfonum[GameManager.qdday]};
			
		}else if(s.CompareTo("缤纷道具包")==0){
			// The bundle ignores num and grants fixed counts: 10/7/8/8, or 20/14/16/16 with the
			// ad.
			if(ad_lingqu){
				GameManager.itemnum_lb+=20;
				PlayerPrefs.SetInt("itemnum_lb",GameManager.itemnum_lb);
				GameManager.itemnum_flame+=14;
				PlayerPrefs.SetInt("itemnum_flame",GameManager.itemnum_flame);
				GameManager.itemnum_magic+=16;
				PlayerPrefs.SetInt("itemnum_magic",GameManager.itemnum_magic);
				GameManager.timeclocknum+=16;
				PlayerPrefs.SetInt("timeclocknum",GameManager.timeclocknum);
			}else{
				GameManager.itemnum_lb+=10;
				PlayerPrefs.SetInt("itemnum_lb",GameManager.itemnum_lb);
				GameManager.itemnum_flame+=7;
				PlayerPrefs.SetInt("itemnum_flame",GameManager.itemnum_flame);
				GameManager.itemnum_magic+=8;
				PlayerPrefs.SetInt("itemnum_magic",GameManager.itemnum_magic);
				GameManager.timeclocknum+=8;
				PlayerPrefs.SetInt("timeclocknum",GameManager.timeclocknum);
			}
			awardname=new string[]{"铁球","火焰果","葡萄","时钟"};
			awardnum=new string[]{"+10","+7","+8","+8"};
		}
		// The notice shows the reward at outPos; ad_lingqu is then cleared, so the next claim is
		// not doubled.
		RankSceneManager.instance.addNotice(awardname,awardnum,outPos);
		ad_lingqu=false;
		return r;
	}
	
}
