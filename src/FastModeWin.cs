/*
 * Runs the fast-mode reward wheel. toShow picks a tier from JellysData.instance.ClearanceIndex,
 * fills six wheel slots from that tier's row of the name and count tables, and starts an intro
 * that counts up the hit number. A start click calls toTurnTable, which draws the winning slot
 * from the tier's weights. updateTurnTable then spins the wheel up, slows it to a stop, grants the
 * reward and shows it. The first spin after toShow allows one more, re-armed through
 * toAgainTurnTable; st is -1 whenever the wheel is idle and ready.
 */
using UnityEngine;

public class FastModeWin : MonoBehaviour {
	public static FastModeWin instance;
	UniversalFormEffect ufe;
	public Vector3[] iconPos;
	public Transform trans_icon;
	GameObject turnTable;
	GameObject light_a;
	GameObject light_b;
	GameObject startb;
	GameObject nextb;
	GameObject againturnb;
	GameObject panel_Re;
	GameObject bazi;
	GameObject startbfx;
	UISprite title;
	UILabel text;

	Stv_buttonSelect stv_button;
	int lightFrame;
	float lightFrameDelay;

	bool isCanAgain = false;
	/// <summary>
	/// The tier tables share one layout: the row is the tier from getFastWinLv and the column is
	/// the slot, matching the six slots placed at 60-degree steps.
	/// </summary>
	public static string[,] iconname = new string[,]{
		{"金币","金币","金币","金币","金币","金币"},
		{"金币","金币","金币","金币","金币","金币"},
		{"铁球","葡萄","火焰果","时钟","金币","复活药"},
		{"铁球","葡萄","火焰果","时钟","复活药","金币"},
		{"新手礼包1","金币","金币","金币","复活药","金币"}
	};

	public static int[,] iconnum = new int[,]{
		{10  ,12  ,15  ,18  ,20  ,25  },
		{50  ,100,150,175,200,125},
		{1   ,1   ,1   ,1   ,200    ,1     },
		{2   ,2   ,2   ,2     ,2     ,1000 },
		{1   ,600 ,800 ,2000  ,2     ,400}
	};


	public static string[] titlename = new string[]{
		"极速达人","青铜奖励","白银奖励","黄金奖励","钻石奖励"
	};

	int hitNum;

	/// <summary>
	/// These are weights for slots 0 to 4 in each tier; slot 5 takes whatever remains of the roll
	/// range, which is 100, or 1000 for tier 4.
	/// </summary>
	public static int[,] iconRange = new int[,]{
		{18 ,18 , 18, 18, 18,10},
		{20 ,30 , 10, 8, 2,30},
		{15 ,15 , 15, 15,30 ,10},
		{20 ,20 , 20, 20,10 ,10},
		{1,500,100,10,89,300}
	};

	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		stv_button = GetComponent<Stv_buttonSelect>();
		turnTable = transform.Find("panel_zp/zhuanpan").gameObject;
		panel_Re = transform.Find("panel_Re").gameObject;
		panel_Re.SetActive(false);
		bazi = transform.Find("bazi").gameObject;
		light_a = transform.Find("panel_zp/light_a").gameObject;
		light_a.SetActive(false);
		light_b = transform.Find("panel_zp/light_b").gameObject;
		light_b.SetActive(false);
		startb = transform.Find("panel_zp/startb").gameObject;
		UIEventListener.Get(startb).onClick = click_startb;

		startbfx = startb.transform.Find("fx").gameObject;
		startbfx.SetActive(true);
		nextb = transform.Find("nextb").gameObject;
		UIEventListener.Get(nextb).onClick = click_nextb;
		nextb.SetActive(false);
		againturnb = transform.Find("againturnb").gameObject;
		UIEventListener.Get(againturnb).onClick = click_againturnb;

		againturnb.SetActive(false);
		title = transform.Find("panel_title/title").GetComponent<UISprite>();
		text = transform.Find("text").GetComponent<UILabel>();
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Determines whether this instance is can click.
	/// </summary>
	/// <returns><c>true</c> if this instance is can click; otherwise, <c>false</c>.</returns>
	bool isCanClick(){
		// Clicks are ignored while any of these overlays is open, during teaching, or before the
		// enter effect finishes.
		if(Taskinshop.instance.isShow() || GameShop.instance.isShow() || PushUi.instance.isShow() || Loading.instance.isShow()||newTeaching.instance.isTeaching()){
			return false;
		}
		if(ufe!=null && !ufe.isEnterOver()){
			return false;
		}
		return true;
	}
	public void click_startb(GameObject g){
			if(isCanClick()){
				// The first spin is allowed by isCanAgain; after that, a spin needs
				// GameManager.isopenwelfareb.
				if(isCanAgain){
					toTurnTable();
				}else{
					if(GameManager.isopenwelfareb){
						toTurnTable();
					}
				}
			}
	}

	public void click_nextb(GameObject g){
		if(isCanClick()){
			WinInterface.instance.toWinNext();
		}
	}

	public void click_againturnb(GameObject g){
		if(isCanClick()){
			if(GameManager.isopenwelfareb){
			}
		}
	}

	public void toAgainTurnTable(){
		startb.SetActive(true);
		againturnb.SetActive(false);
		panel_Re.SetActive(false);
		startbfx.SetActive(true);
		// Restores the wheel scale that the reward display shrank to zero.
		turnTable.transform.parent.localScale = new Vector3(1,1,1);


		text.text = "真棒!再来一次好运连连~";
		stv_button.setButtons(new GameObject[]{startb});
	}

	public bool isShow(){
		return gameObject.activeSelf;
	}
	public void toShow(){
		ufe = new UniversalFormEffect(gameObject,0 ,new Vector3(0,1032,0),Vector3.zero);
		gameObject.SetActive(true);

		// Sets fastWinLv, which toTurnTable and the reward code read afterwards.
		getFastWinLv();

		int lv = fastWinLv;
		if(lv>=3){
			// Only tiers 3 and 4 report to Huodong.
			Huodong.updateReceiveHuoDong(5,1);//领取活动送礼枫
		}


		for(int i=0 ;i<6;i++){
			Transform go = (Transform)GameObject.Instantiate(trans_icon);
			go.parent = turnTable.transform;
			go.localScale = new Vector3(1,1,1);
			go.localPosition = iconPos[i];
			// Each slot is rotated 60 degrees further than the last, so slot i sits at i*60
			// degrees.
			go.localEulerAngles +=new Vector3(0,0,60*i);
			UISprite icon = go.Find("icon").GetComponent<UISprite>();
			icon.spriteName = iconname[lv<0?0:lv,i];
			UILabel num = go.Find("num").GetComponent<UILabel>();
			num.transform.localScale = new Vector3(20,20,0);
			int a = iconnum[lv<0?0:lv,i];
			num.text = "x"+a;
		}
		Debug.Log("asdasdasdas==="+titlename[lv<0?0:lv]);
		title.spriteName = titlename[lv<0?0:lv];
		// Arms the wheel (st -1) and restarts the intro count (m_st 0 after a 1.8 s wait).
		st = -1;
		m_st = 0;
		m_delay = 1.8f;
		isCanAgain = true;
		GameManager.addTDGAMission("completed");
	}

	float m_delay;
	int m_st;
	int fastWinLv;
	public int getFastWinLv(){
		
		// The thresholds are cumulative: ClearanceIndex 20 passes 0, 5 and 15, giving tier 2.
		// Below 0 no check passes and fastWinLv keeps its earlier value.
		int lv = JellysData.instance.ClearanceIndex;
		if(lv>=0){
			fastWinLv = 0;
		}
		if(lv>=5){
			fastWinLv = 1;
		}
		if(lv>=15){
			fastWinLv = 2;
		}
		if(lv>=30){
			fastWinLv = 3;
		}
		if(lv>=50){
			fastWinLv = 4;
		}
		return fastWinLv;
	}
	public void toTurnTable(){
		// The spin starts only when the wheel is idle, so clicks during a spin do nothing.
		if(st==-1){
			turnTable.transform.localEulerAngles = Vector3.zero;
			st = 0;
			delay = 1.5f;
			angle = 0 ;
			sp = 0;

			lightFrameDelay = 100f;
			int ra = Random.Range(0,100);
			if(fastWinLv==4){
				ra = Random.Range(0,1000);
			}
			int minI = iconRange[fastWinLv,0];
			int mediI = iconRange[fastWinLv,1];
			int magicI = iconRange[fastWinLv,2];
			int timeI = iconRange[fastWinLv,3];
			int fuHuoDrugI = iconRange[fastWinLv,4];

			// This is a cumulative weight test: tier 2 weights 15, 15, 15, 15, 30 give bounds 15,
			// 30, 45, 60, 90, so a roll of 62 picks slot 4 and rolls of 90 to 99 pick slot 5.
			if(ra<minI){
				id = 0;
			}else if(ra>=minI &&ra<minI+mediI){
				id = 1;
			}else if(ra>=minI+mediI && ra<minI+mediI+magicI){
				id = 2;
			}else if(ra>=minI+mediI+magicI && ra<minI+mediI+magicI+timeI){
				id = 3;
			}else if(ra>=minI+mediI+magicI+timeI && ra<minI+mediI+magicI+timeI+fuHuoDrugI){
				id = 4;
			}else{
				id = 5;
			}
			text.text = "呼啦~呼啦转啊转~赚大奖喽~";
			bazi.SetActive(false);
			Debug.Log("id====="+id);
			startb.SetActive(false);

			JellysData. instance. playSound(JellysData. instance. a_fastModeTurn);
			// Clearing the selectable buttons keeps input off the wheel while it spins.
			stv_button.setButtons(null);
		}
	}
	void updateTurnTable(){
		if(!gameObject.activeSelf){
			return;
		}
		if(st!=-1){

			// The lights blink faster with speed: a delay of 100 drained at sp per second flips
			// them every 0.1 s at the full speed of 1000.
			lightFrameDelay -= sp*Time.deltaTime;
			if(lightFrameDelay<0){
				isLight = !isLight;
				light_a.SetActive(isLight);
				light_b.SetActive(!isLight);
				lightFrameDelay = 100;
			}
		}

		switch(st){
		case 0:
			sp = Mathf.MoveTowards(sp,1000,800*Time.deltaTime);
			turnTable.transform.localEulerAngles -=new Vector3(0,0,sp*Time.deltaTime);
			angle += sp*Time.deltaTime;
			// Braking starts at a point that depends on id: at full speed the trigger is 451 plus
			// 60 per slot past 632 degrees. Braking at 200 per second from 1000 takes 5 s and
			// covers about 2500 degrees, so the stop angle shifts 60 degrees per slot.
			if(sp==1000 && (angle-632)>=(471+(id*60-20))){
				st = 1;
			}
			break;
		case 1:
			turnTable.transform.localEulerAngles -=new Vector3(0,0,sp*Time.deltaTime);
			sp = Mathf.MoveTowards(sp,0,200*Time.deltaTime);
			angle += sp*Time.deltaTime;
			if(sp==0){

				Vector3 ppp = nextb.transform.localPosition;
				nextb.transform.localPosition = new Vector3(0,ppp.y,0);
				JellysData.instance.playSound(JellysData. instance. a_fastModeWinning);
				nextb.SetActive(true);
				toGetReward();
				if(getRewardIcon!=null){
					// Keeps only one reward icon at a time in panel_Re.
					Destroy(getRewardIcon);
				}
				Transform go = (Transform)GameObject.Instantiate(trans_icon);
				getRewardIcon = go.gameObject;
				go.parent = panel_Re.transform;
				go.localScale = new Vector3(4,4,4);
				go.localPosition = Vector3.zero;
				UISprite icon = go.Find("icon").GetComponent<UISprite>();
				int g = fastWinLv;
				icon.spriteName = iconname[g<0?0:g,id];
				UILabel num = go.Find("num").GetComponent<UILabel>();
				int a = iconnum[g<0?0:g,id];
				num.text = "x"+a;
				panel_Re.SetActive(true);
				panel_Re.transform.localScale = Vector3.zero;
				// The wheel shrinks away while the reward panel grows in after a half-second
				// delay.
				iTween.scaleTo(turnTable.transform.parent.gameObject ,0.5f,0,Vector3.zero);
				iTween.scaleTo(panel_Re,0.5f,0.5f,new Vector3(1,1,1));


				if(isCanAgain){
					isCanAgain = false;
					// After the first spin both buttons are offered, and state 2 re-arms the wheel
					// after 1.5 s; after the second spin only next is offered.
					stv_button.setButtons(new GameObject[]{againturnb,nextb},1);
					st = 2;
					delay = 1.5f;
				}else{
					stv_button.setButtons(new GameObject[]{nextb},2);
					st = -1;
				}

				
			}
			break;
		case 2:
			delay-=Time.deltaTime;
			if(delay<=0){
				toAgainTurnTable();
				st = -1;
			}
			break;
		}

	}
	void toGetReward(){
		int g = fastWinLv;
		string name = iconname[g<0?0:g,id];
		int num = iconnum[g<0?0:g,id];
		// Each reward name maps to its own GameManager counter, saved to PlayerPrefs under that
		// counter's name; gold goes through GameManager.addGold instead.
		if(name.CompareTo("金币")==0){
			GameManager.addGold(num);

			text.text = "恭喜获得："+name+"x"+num+"奖励!";
		}else if(name.CompareTo("铁球")==0){
			GameManager.itemnum_lb += num;
			PlayerPrefs.SetInt("itemnum_lb",GameManager.itemnum_lb);
			text.text = "恭喜获得："+"破坏弹x"+num+"奖励!";
		}else if(name.CompareTo("葡萄")==0){
			GameManager.itemnum_magic += num;
			PlayerPrefs.SetInt("itemnum_magic",GameManager.itemnum_magic);
			text.text = "恭喜获得："+"魔法葡萄x"+num+"奖励!";
		}else if(name.CompareTo("火焰果")==0){
			GameManager.itemnum_flame += num;
			PlayerPrefs.SetInt("itemnum_flame",GameManager.itemnum_flame);
			text.text = "恭喜获得："+name+"x"+num+"奖励!";
		}else if(name.CompareTo("时钟")==0){
			GameManager.timeclocknum += num;
			PlayerPrefs.SetInt("timeclocknum",GameManager.timeclocknum);
			text.text = "恭喜获得："+"时光机x"+num+"奖励!";
		}else if(name.CompareTo("复活药")==0){
			GameManager.fuHuoDrugNum += num;
			PlayerPrefs.SetInt("fuHuoDrugNum",GameManager.fuHuoDrugNum);
			text.text = "恭喜获得："+name+"x"+num+"奖励!";
		}
		else if(name.CompareTo("新手礼包1")==0){
			// The pack reward ignores the count from the table.
			ItemShop.instance.addlibao0();
			text.text = "恭喜获得："+"新手礼包奖励!";
		}

	}
	float sec;
	void updateShow(){
		m_delay-= Time.deltaTime;
		switch(m_st){
		case 0:
			if(m_delay<=0){
				m_st = 1;
			}
			break;
		case 1:
			sec = Mathf.MoveTowards(sec,1f,Time.deltaTime);
			// hitNum rises from 0 to ClearanceIndex as sec moves to 1 over one second.
			hitNum =(int)(sec*JellysData.instance.ClearanceIndex);
			text.text =  "什么!居然命中了"+hitNum+"个!真厉害!";
			if(sec==1){
				m_st = 2;
				Transform t = (Transform)GameObject.Instantiate(trans_fx_star);
				t.localPosition = new Vector3(0,0,0);
				t.parent = title.transform;

			}
			break;
		case 2:

			break;
		case 3:

			break;
		}
	}
	int st;
	float delay;
	float sp;
	float angle;
	int id;
	bool isLight;
	GameObject getRewardIcon;
	public Transform trans_fx_star;
	void updateFastWin(){
		if(!gameObject.activeSelf){
			return;
		}
		if(ufe!=null){
			updateShow();
			// updateShow runs only once a ufe exists, so the intro count starts with toShow.
			ufe.update();
			if(ufe.isEnterOver()){

			}
			if(ufe.isLeaveOver()){
				// The form hides once the leave effect finishes.
				gameObject.SetActive(false);
			}
		}
	}
	// Update is called once per frame
	void Update () {
		updateFastWin();
		// Each frame runs the form effect first, then the wheel.
		updateTurnTable();
	}
}
