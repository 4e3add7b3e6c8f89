/*
 * Runs app-wide background upkeep each frame. It counts play seconds and minutes, rewards activity
 * 0 once per 60 seconds, refreshes events and daily state on a day change, and handles pause and
 * resume reporting. It then recomputes strength and the refill countdown from the stored time in
 * GameManager. OnApplicationPause sets isout, and updateOnApplicationPause reports the resume two
 * frames later.
 */
using UnityEngine;

public class Houtaijianting : MonoBehaviour {
	public static Houtaijianting instance;
	public static bool isfirst = true;
	private AudioSource m_audio;
	public AudioClip a_popInterface;//弹出界面
	public static float gametime;
	private float lastSec ;
	public static float sec,min,temp_millis;
	void Awake(){
		instance = this;
		m_audio = audio;
	}
	public void playSound(AudioClip audio){
		m_audio.PlayOneShot(audio);
	}
	// Use this for initialization
	void Start () {
		
	}
	public static bool isout = false;
	float time;
	// Update is called once per frame
	void Update () {
		// temp_millis climbs to 1 over one second of frame time, then adds a second. At 60 seconds
		// it resets and adds a minute.
		temp_millis = Mathf.MoveTowards(temp_millis, 1, Time.deltaTime);
		if(temp_millis == 1){
			temp_millis = 0;
			sec ++;
		}
		if(sec!=0&&sec%60==0){
			sec = 0;
			min ++;
		}
		// Only while activity 0 is running, every 60 seconds of frame time credits it one unit.
		if (Huodong.huoDongID == 0) {
			gametime = Mathf.MoveTowards (gametime, 60, Time.deltaTime);
			if (gametime >= 60) {
				Huodong.updateReceiveHuoDong(0, 1);
				gametime = 0;
			}
		}
		updateOnApplicationPause ();
		updateGameEvent ();
		//体力处理
		if (GameManager.strength >= GameManager.strengthMax) {
			return;
		}
		// Strength is strengthMax plus whole 30-minute steps since tilimills, capped at 5. For
		// example, strengthMax 5 with tilimills 45 minutes ahead of now gives (150−45)/30 = 3.5,
		// truncated to 3.
		double ap_millis = 30*60*GameManager.strengthMax*1000 - (System.DateTime.Now.Subtract(new System.DateTime(1970, 1, 1)).TotalMilliseconds - GameManager.tilimills);
		GameManager.tiliMin = (int)(ap_millis / 1000 / 60) % 60 % 30;
		GameManager.tiliSec = (int)(ap_millis / 1000) % 60;
		double aap_millis = (System.DateTime.Now.Subtract(new System.DateTime(1970, 1, 1)).TotalMilliseconds - GameManager.tilimills )
												+ 30*60*GameManager.strengthMax*1000 ;
		GameManager.strength = (int)(aap_millis / (30 * 60 * 1000));
		if (GameManager.strength > 5) {
			GameManager.strength = 5;
		}
	}
	/// <summary>
	/// 后台运行游戏事件
	/// </summary>
	private void updateGameEvent(){
		// The activity first starts once the player has logged in on at least one day. After that
		// it restarts when twice the days since its start plus the current mark exceeds the stored
		// mark, e.g. one day later with both marks 3 gives 2+3 > 3.
		if (Huodong.initHuodongMark == -1 && GameManager.disembarkDay >= 1) {
			Huodong.initHuoDong ();
			Huodong.initHuodongMark = Huodong.getHuodongMark();
			PlayerPrefs.SetInt("initHuodongMark", Huodong.initHuodongMark);
			Huodong.huodongMarkDay = GameManager.getNowDays();
			PlayerPrefs.SetString("huodongMarkDay", ""+Huodong.huodongMarkDay);//活动开启时间
		}else if (Huodong.huodongMarkDay != -1 && (GameManager.getNowDays() - Huodong.huodongMarkDay) * 2 
									+ Huodong.getHuodongMark() > Huodong.initHuodongMark) {
			Huodong.initHuoDong ();
			Huodong.initHuodongMark = Huodong.getHuodongMark();
			PlayerPrefs.SetInt("initHuodongMark", Huodong.initHuodongMark);
			Huodong.huodongMarkDay = GameManager.getNowDays();
			PlayerPrefs.SetString("huodongMarkDay", ""+Huodong.huodongMarkDay);//活动开启时间
		}
		// This runs once per calendar day change. It advances the login day count, spends one
		// welfare claim, moves the package push on and resets both push counters.
		if (GameManager.getNowDays() != GameManager.lasttimes) {
			GameManager.disembarkDay++;
			PlayerPrefs.SetInt("disembarkDay", GameManager.disembarkDay);
			if (GameManager.isopenwelfareb&&GameManager.receiveWelfarenum > 0) {
				GameManager.isReceiveWelfare = false;
				GameManager.receiveWelfarenum--;
				PlayerPrefs.SetInt("receiveWelfarenum", GameManager.receiveWelfarenum);
				PlayerPrefs.SetString("isReceiveWelfare", GameManager.isReceiveWelfare+"");
			}
			// The push level moves on only when the current package is bought and is not the last
			// one. Reaching level 2 with welfare open marks it bought and skips to 3.
			if(GameManager.isBuyed_libao[GameManager.push_libaoRate]
				&&GameManager.push_libaoRate < GameManager.isBuyed_libao.Length-1) {
				GameManager.push_libaoRate++;;
				if(GameManager.push_libaoRate == 2&&GameManager.isopenwelfareb){
					GameManager.isBuyed_libao[GameManager.push_libaoRate] = true;
					PlayerPrefs.SetString("isShowLibaob", GameManager.isBuyed_libao[GameManager.push_libaoRate]+"");
					GameManager.push_libaoRate++;
				}
				PlayerPrefs.SetInt("push_libaoRate", GameManager.push_libaoRate);
			}
			if(GameManager.isPush_libao1>=1){
				GameManager.isPush_libao1 = 0;
				PlayerPrefs.SetInt("isPush_libao1", GameManager.isPush_libao1);
			}
			if(GameManager.isPush_libao2>=1){
				GameManager.isPush_libao2 = 0;
				PlayerPrefs.SetInt("isPush_libao2", GameManager.isPush_libao2);
			}
			GameManager.isGodRegistration = true;
			// If the level-select scene is active, it reloads behind the loading screen so the new
			// day's state shows.
			if (RankSceneManager.instance != null) {
				Loading.resNGUI_StaticUse();
				Loading.instance.toShow();
				Application.LoadLevelAsync("newSelecthurdles");
			}
			PlayerPrefs.SetString("isGodRegistration", GameManager.isGodRegistration+"");
			GameManager.lasttimes = GameManager.getNowDays();
			PlayerPrefs.SetString("lasttimes", "" + GameManager.lasttimes);
		}
	}
	private void updateOnApplicationPause(){
		if(!Application.isLoadingLevel){
			Loading.instance.setNoShow();
		}
		// Counts Update frames after a resume, so the resume is reported once, on the second
		// frame.
		if(isout&&!isfirst){
			time++;
			if(time == 2){
				Mainmenu.TDOnStart();
				GameManager.addTD_StartGameEnter("中断恢复");
				Debug.Log("恢复了！！！！！！！！！！！！！！！");
				isout = false;
			}
		}
	}
	void OnEnable(){
	}
	void OnApplicationFocus(){
	}
	void OnApplicationPause(){
		// The first pause callback is skipped. Later ones record the interruption once until the
		// resume clears isout.
		if(isfirst){
			isfirst = false;
			return;
		}
		if(!isout){
			GameManager.addTD_StartGameQuit ("中断游戏");
			GameManager.addTD_EndGameInBreakOff ();
			Loading.instance.toShow();
			time = 0;
			isout = true;
			Debug.Log("挂起了！！！！！！！！！！！！！！！");
		}
	}
	void OnApplicationQuit(){
	}
}
