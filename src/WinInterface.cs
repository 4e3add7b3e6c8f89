/*
 * Runs the end-of-level win screen. toWin records the clearance, achievements, tasks and unlocks,
 * then either hands off to FastModeWin in TimeMode or opens this panel. While the panel is open,
 * Update runs a small state machine in st: 0 counts the score up over about one second, 6 waits
 * for the three star rates to finish animating, 7 waits for the button tweens to stop, and 8 is
 * idle. Start caches each widget by its scene path and hides the panel. The buttons reload the
 * level-selection scene and set flags on RankSceneManager telling it whether to replay or advance.
 */
using UnityEngine;

[AddComponentMenu("MyGame/GameUi/WinInterface")]

public class WinInterface : MonoBehaviour
{
	public static WinInterface instance;
	private GameObject tips;
	private GameObject p_win;
	private UILabel winScore;
	private UILabel tilinum;
	private GameObject b_again;
	private GameObject b_next;
	private GameObject b_back;
	private UISprite[] starRate;
	private UILabel[] startext;
	private UILabel[] starRate_num;
	public Transform trans_ranking;
	public Transform trans_laststepsfx;
	public Transform trans_heartfx_add;

	public Transform trans_winstarFX;

	private GameObject[] winStar;
	private GameObject[] textWinStar;
	private float[] winStarFX_Delay;
	private TweenScale[] winStarTS;

	/// <summary>
	/// Seconds left before the score count-up starts; toOtherModeWin sets it to 0.5 each time the
	/// panel opens.
	/// </summary>
	private float winDely;

	/// <summary>
	/// Screen state: 0 is counting, 6 is animating stars, 7 is waiting on button tweens, 8 is
	/// finished.
	/// </summary>
	private int st;
	private int tempScore;
	private GameObject fastModeWin;
	
	private Stv_buttonSelect stv_buttons;

	private UIPanel starTextPanel;
	private GameObject highScoreLabel;
	private bool isHigherScore; 

	private float startextDelay = 0f;
	private int bigStarIndex = 0;
	private bool[] isStarSound;

	/// <summary>
	/// Count-up progress from 0 to 1, advanced by frame time, so the count-up lasts about one
	/// second.
	/// </summary>
	private float endsec;

	/// <summary>
	/// Interval in seconds between last-step effects, computed as 1 / gameSteps; temp_addtime
	/// accumulates toward it.
	/// </summary>
	private float stepfx_addtime;
	private float temp_addtime;
	private int tempSteps;

	/// <summary>
	/// Multiplier applied only to the score shown during the count-up, not to the stored score or
	/// the high score.
	/// </summary>
	private float juese_jiacheng=1;
	
	// Use this for initialization
	void Start()
	{
		// The static instance is assigned in Start, not Awake, so other scripts can't reach it
		// before this object's first frame.
		instance = this;

		UILabel j_label = GameObject.Find ("UI Root (2D)/Camera/Anchor/winInterface/jiachengpanel/score").GetComponent<UILabel>();

		// The multiplier comes from the saved use_juese value, and any value outside 1 to 5 leaves
		// it at 1.
		switch (PlayerPrefs.GetInt ("use_juese")) {
		case 1:
			j_label.text = string.Empty;
			juese_jiacheng = 1f;
			break;
		case 2:
			j_label.text = "汉克狗分数加成10%";
			juese_jiacheng = 1.1f;
			break;
		case 3:
			j_label.text = "安吉拉分数加成20%";
			juese_jiacheng = 1.2f;
			break;
		case 4:
			j_label.text = "狗狗本分数加成15%";
			juese_jiacheng = 1.5f;
			break;
		case 5:
			j_label.text = "金杰猫分数加成5%";
			juese_jiacheng = 1.1f;
			break;
		}

		highScoreLabel = GameObject.Find ("UI Root (2D)/Camera/Anchor/winInterface/higherscore");
		highScoreLabel.SetActive (false);

		starTextPanel = GameObject.Find ("UI Root (2D)/Camera/Anchor/winInterface/starstext").GetComponent<UIPanel> ();
		starTextPanel.alpha = 0f;

		tips = GameObject.Find ("UI Root (2D)/Camera/Anchor/winInterface/tips").gameObject;
		tips.SetActive (false);

		// Every lookup here uses GameObject.Find, which only finds active objects, so the panel
		// must be active when Start runs and is hidden only at the end of Start.
		p_win = GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface").gameObject;
		stv_buttons = p_win.GetComponent<Stv_buttonSelect> ();

		winScore = GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface/scorepanel/score").GetComponent<UILabel>();
		b_again = GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface/b_again");
		UIEventListener.Get(b_again).onClick = clickAgain;
		b_next = GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface/b_next");
		UIEventListener.Get(b_next).onClick = clickNext;
		b_back = GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface/b_back");
		UIEventListener.Get(b_back).onClick = click_back;

		// Big stars are shown in this order, left to right, as each comment star reaches its
		// maximum, whichever comment star it is.
		winStar = new GameObject[]{GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface/star0"),
			GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface/star1"),
			GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface/star2")};
		winStarTS = new TweenScale[winStar.Length];
		for(int i=0; i<winStar.Length; i++)
		{
			winStarTS[i] = winStar[i].GetComponent<TweenScale>();
			winStar[i].SetActive(false);
		}
		
		textWinStar = new GameObject[]{GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface/starstext/star0"),
			GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface/starstext/star1"),
			GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface/starstext/star2")};
		for(int i=0; i<textWinStar.Length; i++)
		{
			textWinStar[i].SetActive(false);
		}

		tilinum = GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface/Panel/tilinum").GetComponent<UILabel>();
		tilinum.text = GameManager.strength+"/"+GameManager.strengthMax;

		startext = new UILabel[3];
		starRate = new UISprite[3];
		
		starRate_num = new UILabel[3];
		
		for (int i = 0; i < startext.Length; i++) {
			startext[i] = GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface/starstext/star_text"+i).GetComponent<UILabel>();
			
			starRate_num[i] = GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface/starstext/star_ratenum"+i).GetComponent<UILabel>();
			
			starRate[i] = GameObject.Find("UI Root (2D)/Camera/Anchor/winInterface/starstext/star_rate"+i).GetComponent<UISprite>();

			// The rate bars start empty and are filled in updateWinStarFX.
			starRate[i].fillAmount=0f;
		}
		
		p_win.SetActive(false);
	}

	/// <summary>
	/// Clicks on this panel are ignored while a shop, push, loading or teaching overlay, or the
	/// fast-mode win screen, is showing.
	/// </summary>
	private bool isCanClick()
	{
		if (Taskinshop.instance.isShow()
		    || GameShop.instance.isShow()
		    || PushUi.instance.isShow()
		    || Loading.instance.isShow()
		    || newTeaching.instance.isTeaching()
		    || FastModeWin.instance.isShow())
		{
			return false;
		}
		return true;
	}
	void clickb_close(GameObject g)
	{
		if (!p_win.activeSelf)
		{
			return;
		}
		if (!isCanClick())
		{
			return;
		}
		if (isBossLocked ())
		{
			return;
		}
		Loading.resNGUI_StaticUse();
		Loading.instance.toShow();
		Application.LoadLevelAsync("newSelecthurdles");
	}
	public void toWinBack()
	{
	}
	public void clickAgain(GameObject g)
	{
		// Each button handler first checks that this panel is visible, then checks that no overlay
		// blocks it.
		if (!p_win.activeSelf)
		{
			return;
		}
		if (!isCanClick())
		{
			return;
		}
		toWinAgain();
	}
	public void toWinAgain()
	{
		// Replaying counts as another play through addExhaustion_num, and isAgainGO tells the
		// selection scene to restart the level.
		GameManager.addExhaustion_num();

		Loading.resNGUI_StaticUse();
		Loading.instance.toShow();
		RankSceneManager.isAgainGO = true;
		Application.LoadLevelAsync("newSelecthurdles");
	}

	public void click_back(GameObject g)
	{
		if (!p_win.activeSelf)
		{
			return;
		}
		if (!isCanClick())
		{
			return;
		}
		Loading.resNGUI_StaticUse();
		Loading.instance.toShow();
		Application.LoadLevelAsync("newSelecthurdles");
	}
	
	public void clickNext(GameObject g)
	{
		if (!p_win.activeSelf)
		{
			return;
		}
		if (!isCanClick())
		{
			return;
		}
		toWinNext();
	}

	/// <summary>
	/// Decides whether advancing must stop at a boss lock after rank 35 or rank 69, the ones just
	/// before boss ranks 36 and 70. On the first win there, with the boss not yet cleared, it sets
	/// and saves the lock mark, resets the lock timer, loads the selection scene and returns true.
	/// The caller must then return without loading a second time.
	/// </summary>
	bool isBossLocked()
	{
		if (GameManager.bosslockedmark[36] == 0 && RankData.rank == 35 && !(GameManager.isRanked [36])) {
			GameManager.bosslockedmark[36] = 1;
			PlayerPrefs.SetInt ("bosslockedmark36", GameManager.bosslockedmark [36]);
			
			Loading.resNGUI_StaticUse();
			Loading.instance.toShow();
			Application.LoadLevelAsync("newSelecthurdles");
			
			GameManager.resBossLockTime ();
			return true;
			
		}else if (GameManager.bosslockedmark[70] == 0 && RankData.rank == 69 && !(GameManager.isRanked [70])) {
			GameManager.resBossLockTime ();
			GameManager.bosslockedmark[70] = 1;
			PlayerPrefs.SetInt ("bosslockedmark70", GameManager.bosslockedmark [70]);
			
			Loading.resNGUI_StaticUse();
			Loading.instance.toShow();
			Application.LoadLevelAsync("newSelecthurdles");
			
			Debug.Log("22222222222222222");
			return true;
		}
		
		// On later wins at those ranks, advancing is refused while GameManager.isOpenBossLock()
		// reports the lock as closed.
		if (RankData.rank == 35 || RankData.rank == 69) {
			if (!GameManager.isOpenBossLock()) {
				Loading.instance.toShow();
				Application.LoadLevelAsync("newSelecthurdles");
				return true;
			}
		}
		return false;
	}

	public void toWinNext()
	{
		if (isBossLocked())
		{
			return;
		}
		// isRankingGO tells the selection scene to move on to the next rank.
		RankSceneManager.isRankingGO = true;
		Loading.resNGUI_StaticUse();
		Loading.instance.toShow();
		Application.LoadLevelAsync("newSelecthurdles");

		// When the rank just won is one of the master-opening ranks, the function returns before
		// addExhaustion_num, so advancing from it isn't counted as another play.
		for(int i=0; i<GameManager.masterOpenRank.Length; i++)
		{
			if(RankData.rank == GameManager.masterOpenRank[i])
			{
				return;
			}
		}

		GameManager.addExhaustion_num();
	}

	public bool isShow()
	{
		// Reports true for the fast-mode win screen too, so callers can treat both win screens as
		// one.
		return p_win.activeSelf||FastModeWin.instance.isShow();
	}
	
	/// <summary>
	/// Spawns the heart effect prefab centred on the panel at unit scale.
	/// </summary>
	void addHeartFX_add()
	{
		Transform trans_fx = Instantiate (trans_heartfx_add) as Transform;
		trans_fx.parent = p_win.transform;
		trans_fx.localPosition = new Vector3 (0f, 0f, 0f);
		trans_fx.localScale = new Vector3 (1, 1, 1);
	}

	public void toWin()
	{
		//realise achievement:
		if(RankData.rank == 0)
		{
			// Winning rank 0 reports event 108 through the Android interface before the shared win
			// logic runs.
			Android_Interface.instance.call_TD(108);
		}
		//end.
		toWin2 ();
	}

	/// <summary>
	/// Plays the win sound, hides the game UI and stops the music. It then does all the bookkeeping
	/// before choosing which win screen to show.
	/// </summary>
	public void toWin2()
	{
		JellysData.instance.playSound (JellysData.instance.a_gamewin);
		GameUi.instance.setGameUiAlpha(0);
		Sence.instance.stopSceneMusic();
		
		endsec = 0f;
		switch (RankData.instance.gamemode) 
		{
		case RankData.GameMode.BossMode:
			// Time used is the configured boss time minus getBossTime(). For example, 180 − 90 =
			// 90 is under 100 and counts one toward the time comment star.
			float passBossTime = RankData.instance.m_关卡数[RankData.getRankID()].bosstime-GameUi.instance.getBossTime();
			if(passBossTime<100f)
			{
				RankData.updateC_StarRate(RankData.CommentonStarType.time,1);
			}
			break;
		}
		
		//masterRank achievement. 
		if(RankData.masterRank>=0) 
		{
			// Master-rank marks go 0 (locked), then 1 (opened), then 2 (won). Winning an opened
			// master rank adds achievement 20 once and saves mark 2.
			if(GameManager.masterRankMark[RankData.masterRank]==1)
			{
				Achievement2.addcondition(20,1,false);
				GameManager.masterRankMark[RankData.masterRank]=2;
				PlayerPrefs.SetInt("masterRankMark"+RankData.masterRank,GameManager.masterRankMark[RankData.masterRank]);
			}
		}else
		{
			// Milestone achievements use the 1-based rank number, so winning rank index 0 counts
			// as rank 1 and triggers achievement 11.
			switch (RankData.rank+1)
			{
			case 1:Achievement2.addcondition(11,1,false);break;
			case 5:Achievement2.addcondition(12,1,false);break;
			case 8:Achievement2.addcondition(13,1,false);break;
			case 24:Achievement2.addcondition(14,1,false);break;
			case 40:Achievement2.addcondition(15,1,false);break;
			case 54:Achievement2.addcondition(16,1,false);break;
			case 70:Achievement2.addcondition(17,1,false);break;
			case 85:Achievement2.addcondition(18,1,false);break;
			case 100:Achievement2.addcondition(19,1,false);break;
			}
		}
		//end. 
		
		
		//任务更新
		if(!GameManager.isRanked[RankData.getRankID()])//该关没有过. 
		{
			//huodong start.
			Huodong.updateReceiveHuoDong(1, 1);
			// Everything in this block runs only on the first clear of the level, so repeat wins
			// don't raise difficulty or clearance counts again.
			Huodong.updateReceiveHuoDong(2, 1);
			//huodong end.
			switch (RankData.instance.gamemode) 
			{
			case RankData.GameMode.StepMode:
				GameManager.updateGlobalDifficulty(false);
				break;
			case RankData.GameMode.BossMode:
				GameManager.updateGlobalDifficulty(true);
				break;
			}
			GameManager.addClearanceNum_TD();
			// Marks this rank as cleared and its button as Ranked; clearing rank 4 also opens
			// function 1.
			GameManager.isRanked[RankData.rank]=true;
			GameManager.rankbuttons_st[RankData.rank]=Rankbutton.State.Ranked;
			
			if(RankData.rank==4)
			{
				GameManager.openFunctionSt[1] = 1;
				PlayerPrefs.SetInt("openFunctionSt1", GameManager.openFunctionSt[1]);
			}
			
			// Unlocks the next rank's button unless this is the last rank. For example, clearing
			// index 4 sets button 5 to Ranking and the user level to 6.
			if(RankData.rank<GameManager.isRanked.Length-1)
			{
				GameManager.rankbuttons_st[RankData.rank+1]=Rankbutton.State.Ranking;
				Mainmenu.setUserLevel(RankData.rank+2);
			}
			
			// Any master rank whose opening rank is now cleared moves from mark 0 to 1 and is
			// saved.
			for(int i=0; i<GameManager.masterOpenRank.Length; i++)
			{
				if(GameManager.masterRankMark[i]==0 && GameManager.isRanked[GameManager.masterOpenRank[i]])
				{
					GameManager.masterRankMark[i]=1;
					PlayerPrefs.SetInt("masterRankMark"+i,GameManager.masterRankMark[i]);
				}
			}
			
			PlayerPrefs.SetString("isRanked"+RankData.rank,GameManager.isRanked[RankData.rank].ToString()); 
			GameManager.frequency_Clearance_dif++;
			PlayerPrefs.SetInt("frequency_Clearance_dif",GameManager.frequency_Clearance_dif); 
		}
		
		
		Task.updateTaskRate(3, 0);		
		// Winning a boss rank advances all ten entries of task type 2.
		for(int i=0; i<GameManager.bossrankid.Length; i++)
		{
			if(RankData.rank == GameManager.bossrankid[i])
			{
				for(int j=0; j<10; j++)
				{
					Task.updateTaskRate(2, j);
				}
			}
		}
		
		//end 任务更新
		
		if (RankData.instance.gamemode == RankData.GameMode.TimeMode) {
			// TimeMode uses the separate fast-mode win screen; every other mode opens this panel.
			toFastModeWin ();
		} else {
			toOtherModeWin ();
		}
		GameManager.addTDGAMission("completed");
	}
	
	void toFastModeWin()
	{
		FastModeWin.instance.toShow ();
	}
	
	void toOtherModeWin()
	{
		// Resets the count-up state and opens the panel; Update starts counting after the 0.5
		// second delay.
		winDely = 0.5f;
		p_win.SetActive(true);
		
		st = 0;
		tempScore = 0;
		tempSteps = JellysData.instance.gameSteps;
		// With 20 game steps the interval is 0.05 seconds, so one last-step effect fires every
		// 0.05 seconds during the count-up.
		stepfx_addtime = 1f/JellysData.instance.gameSteps;
		temp_addtime = 0f;
		winScore.text = string.Empty+0;
		
		//realise achievement
		if(JellysData.instance.isNoSteps())
		{
			Achievement2.addcondition(34,1,false);
		}
		//end.

		isHigherScore = false;
		// Only a strictly higher raw score replaces and saves the high score, and only then does
		// the high-score label appear later.
		if (GameManager.rankHighScore [RankData.rank] < GameManager.instance.score) {
			GameManager.rankHighScore [RankData.rank] = GameManager.instance.score; 
			PlayerPrefs.SetInt ("rankHighScore" + RankData.rank, GameManager.rankHighScore [RankData.rank]);
			isHigherScore = true;
		}

		for (int i = 0; i < startext.Length; i++) {		
			startext[i].text = RankData.c_stars[i].text;
			
			starRate_num[i].text = string.Empty+RankData.c_stars[i].rate+"/"+RankData.c_stars[i].num;
			
			// Each comment star at its maximum is saved as earned for this rank, and the flag is
			// never cleared here.
			if (RankData.c_stars[i].isMax()) {
				GameManager.c_StarMark[RankData.rank,i] = true;
				PlayerPrefs.SetString ("c_StarMark"+RankData.rank+"_"+i,GameManager.c_StarMark[RankData.rank,i].ToString () ); 
			}
		}

		int num = RankData.getStarNum ();
		// The saved star count only ever rises; a worse result keeps the earlier best.
		if (GameManager.rankStarNum [RankData.rank] < num) {
			GameManager.rankStarNum [RankData.rank] = num; 
			PlayerPrefs.SetInt ("rankStarNum" + RankData.rank, GameManager.rankStarNum [RankData.rank]);
		}

		// The star text fades in after 2.5 seconds. Comment stars 0, 1 and 2 start filling at 2.8,
		// 3.3 and 3.6 seconds.
		startextDelay = 2.5f;
		winStarFX_Delay = new float[]{2.8f, 3.3f, 3.6f};
		
		if (RankData.rank == 0) { 
			tips.SetActive(true);
		}
		bigStarIndex = 0;
		// A fresh array is created on each win.
		isStarSound = new bool[3];
	}

	void updateWinStarFX()
	{
		// The delays stay null until the panel is first opened, so nothing animates before then.
		if (winStarFX_Delay == null) {
			return;
		}

		// Once the delay has passed, the panel alpha rises by one per second and reaches full
		// within a second.
		startextDelay -= Time.deltaTime;
		if (startextDelay <= 0f) {
			starTextPanel.alpha = Mathf.MoveTowards(starTextPanel.alpha,1f,Time.deltaTime);
		}
		
		
		// flag stays true only when every delay has reached the −1 done marker, meaning all stars
		// have finished.
		bool flag = true;
		for(int i=0; i<winStarFX_Delay.Length; i++)
		{
			if(winStarFX_Delay[i]>0f)
			{
				winStarFX_Delay[i]-=Time.deltaTime;
				flag = false;
			}
		}
		
		for(int i=0; i<winStarFX_Delay.Length; i++)
		{
			// A delay of −1 marks a finished star; a delay at or below zero that isn't −1 means
			// that star's bar is still filling.
			if(winStarFX_Delay[i]!=-1 && winStarFX_Delay[i]<=0)
			{
				flag = false;
				RankData.CommentonStar comment_star = RankData.c_stars[i];
				// For example, rate 3 of num 4 gives 0.75, which MoveTowards reaches in about 0.75
				// seconds.
				float starrate = comment_star.rate*1f/comment_star.num;
				starRate[i].fillAmount = Mathf.MoveTowards(starRate[i].fillAmount,starrate,Time.deltaTime);
				
				// MoveTowards returns the target exactly once it is within one step, so this
				// equality test does end the fill.
				if(starRate[i].fillAmount == starrate)
				{//星星的比分变化结束. 
					if (comment_star.isMax()) {//如果满足要求,展示大星星. 
						// bigStarIndex counts the big stars already shown, so earned stars appear
						// in order. The panel shakes and an effect is attached to the new star.
						winStar [bigStarIndex].SetActive (true);
						iTween.shake (p_win.gameObject, 0.3f, 0.3f, new Vector3 (10, 10, 10));
						textWinStar [i].SetActive (true);
						bigStarIndex ++;
						Transform trans_fx = Instantiate (trans_winstarFX) as Transform;
						trans_fx.parent = winStar[bigStarIndex-1].transform;
						trans_fx.localPosition = new Vector3 (0f, 0f, 0f);
					}
					// Setting −1 keeps this star from being filled or rewarded again on later
					// frames.
					winStarFX_Delay [i] = -1;
				}
			}
		}
		
		if (flag) {
			// The high-score label and the move to state 7 wait until both the count-up (state 6)
			// and all star fills are done.
			if(st == 6)
			{
				if(isHigherScore)
				{
					highScoreLabel.SetActive(true);
				}
				st = 7;
			}
		}
	}
	
	void addLastStepsFX(Vector3 outPos)
	{
		Instantiate (trans_laststepsfx, outPos, Quaternion.identity);
	}

	void Update()
	{
		// The strength label is refreshed every frame, even while the panel is hidden.
		tilinum.text = GameManager.strength+"/"+GameManager.strengthMax;
		if (!p_win.activeSelf) {
			return;
		}
		updateWinStarFX ();
		
		winDely -= Time.deltaTime;

		// Button navigation and the first unseen teaching step among 87, 88 and 89 start only
		// after both button scale tweens have stopped.
		if (st == 7) {
			TweenScale ts_next = b_next.GetComponent<TweenScale>();
			TweenScale ts_again = b_again.GetComponent<TweenScale>();
			if(!ts_next.enabled && !ts_again.enabled)
			{
				stv_buttons.setButtons(new GameObject[]{b_next,b_again});
				st = 8;

				if(!GameManager.teachingMark[87])
				{
					newTeaching.instance.showTeaching(87);
				}else if(!GameManager.teachingMark[88])
				{
					newTeaching.instance.showTeaching(88);
				}else if(!GameManager.teachingMark[89])
				{
					newTeaching.instance.showTeaching(89);
				}
			}
		}

		// Counting runs only in state 0 after the start delay. Once st becomes 6 this returns
		// early and the score label keeps its last value.
		if (winDely > 0f || st != 0) {
			return;
		}
		
		endsec = Mathf.MoveTowards (endsec,1f,Time.deltaTime);
		// The shown score is truncated to an integer. For example, 1000 × 0.5 × 1.2 shows 600
		// halfway and 1200 at the end.
		tempScore = (int)(GameManager.instance.score*endsec*juese_jiacheng);
		switch (RankData.instance.gamemode) {
		case RankData.GameMode.TimeMode:
		case RankData.GameMode.BossMode:
			tempSteps = (int)(GameUi.instance.getBossTime()*(1f-endsec));
			// In TimeMode and BossMode, a last-step effect is spawned each time temp_addtime
			// reaches the interval, and the timer then restarts from zero.
			temp_addtime = Mathf.MoveTowards(temp_addtime,stepfx_addtime,Time.deltaTime);
			if(temp_addtime == stepfx_addtime){
				temp_addtime = 0f;
				addLastStepsFX(new Vector3(1.6f,1.2f,4.3f));;
			}
			break;
		}
		
		
		// When the count reaches 1, this block runs once: it adds the heart effect, adds the
		// ranking panel under the anchor, moves to state 6 and checks the one-time gift pushes.
		if (endsec == 1f) {
			
			addHeartFX_add();
			Transform t_ranking = Instantiate (trans_ranking) as Transform;
			Ranking t_rank_3 = t_ranking.GetComponent<Ranking> ();
			t_rank_3.init ();
			t_ranking.parent = GameObject.Find("UI Root (2D)/Camera/Anchor").transform;
			t_ranking.localPosition = new Vector3 (0, 0, 0);
			t_ranking.localScale = new Vector3 (1, 1, 1);
			
			//星星得分信息
			st = 6;
			
			//礼包推送. 
			if(RankData.rank>=40 && GameManager.isopenwelfareb && GameManager.gold<1000 && GameManager.isPush_libao1 ==-1)
			{
				// Gift push 0 appears once, from rank 40 on, with welfare enabled and under 1000
				// gold; the saved flag stops it from repeating.
				PushUi.instance.toShow(0); 
				GameManager.isPush_libao1 = 1;
				PlayerPrefs.SetInt("isPush_libao1",GameManager.isPush_libao1);
			}
			
			int itemnum = GameManager.itemnum_lb+GameManager.itemnum_magic+GameManager.itemnum_flame+GameManager.timeclocknum;
			// Gift push 1 needs rank 100 or more and fewer than four items in total across the
			// four item counters.
			if(RankData.rank>=100 && GameManager.isopenwelfareb && itemnum<4 && GameManager.isPush_libao2 ==-1)
			{
				PushUi.instance.toShow(1); 
				GameManager.isPush_libao2 = 1;
				PlayerPrefs.SetInt("isPush_libao2",GameManager.isPush_libao2);
			}
		}
		
		//分数显示
		winScore.text = string.Empty+tempScore;
	}
	
}
