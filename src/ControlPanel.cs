/*
 * Turns a press and hold on this panel into a jump for the Player object, using the
 * "tmp_jumpState" value in GameCache as a shared lock: 0 lets a press start charging, 1 means
 * charging, and 2 means launched. While the press is held, Update grows jumpPressure. On release,
 * the pressure is clamped and sent to the player. Every 0.1 s, Update also copies the cached score
 * and jump count into the labels. The menu button stops both audio sources before loading the
 * selection scene asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ControlPanel : MonoBehaviour , IPointerDownHandler ,IPointerUpHandler{
	private bool isTouchJump;
	private float jumpPressure;
	public float jumpPressure_max;
	public float jumpPressure_min;
	public float jumpPressureDt;


	//上次的帧数改变
	private float syn_delta_tmp;
	//分数
	public Text game_score_text;
	public Text game_jump_text;
	//各种物体
	private GameObject player_tmp;
	private GameObject stageManager_tmp;
	private AudioSource cur_xuli_audio;//蓄力音效


	// Use this for initialization
	void Start () {
		player_tmp = GameObject.FindGameObjectWithTag ("Player");
		stageManager_tmp = GameObject.FindGameObjectWithTag ("StageManager");
		//各种控制状态的初始化
		isTouchJump = false;//是否按住屏幕的状态
		GameCache.Instance.ChangeIntDate ("tmp_game_score", 0, false);
		//启动音频
		cur_xuli_audio = GetComponent<AudioSource> ();
	}
	// Update is called once per frame
	void Update () {
		// Pressure grows linearly while held: with jumpPressureDt 10, holding for 0.5 s adds 5
		// before the clamp on release.
		if( isTouchJump ){
			//活动压力
			jumpPressure += Time.deltaTime * jumpPressureDt;
		}
		//定时进行分数的同步
		if (syn_delta_tmp > 0) {
			syn_delta_tmp -= Time.deltaTime;
		} else {
			// syn_delta_tmp starts at 0, so the labels sync on the first frame and then roughly
			// every 0.1 s.
			syn_delta_tmp = 0.1f;
			syn_score_text();
		}
	}
	//点击的动作
	public void OnPointerDown( PointerEventData eventData )
	{
		// While the tutorial is showing, presses are ignored, so no charge can start.
		if (newTeaching.instance.isTeaching()) {
			return;
		}

		// Only state 0, standing ready on a stage, starts a charge; this blocks a second press
		// during a charge or a flight.
		if (GameCache.Instance.ReadIntDate ("tmp_jumpState", 0) == 0) {
			//蓄力效果
			AudioClip tmp_audio = MySoundManager.Instance.FindAudioClip( GlobleValue.Audio_ID.Player_Ready);
			if( tmp_audio != null ){
				cur_xuli_audio.clip = tmp_audio;
				cur_xuli_audio.Play();
			}
			jumpPressure = 0;
			isTouchJump = true;
			// State 1 must be stored before readyJump is sent, because player.readyJump only acts
			// when the state is 1.
			GameCache.Instance.ChangeIntDate("tmp_jumpState" , 1 , false);
			player_tmp.SendMessage( "readyJump" );

		}
	}
	//抬起的动作
	public void OnPointerUp( PointerEventData eventData )
	{
		// These resets run on every release, even when no charge was started.
		cur_xuli_audio.Stop ();
		cur_xuli_audio.pitch = 1;
		isTouchJump = false;
		// Only a release that follows a charge launches; state 2 then blocks presses until the
		// player lands and sets 0 again.
		if (GameCache.Instance.ReadIntDate ("tmp_jumpState", 0) == 1) {
			GameCache.Instance.ChangeIntDate("tmp_jumpState" , 2 , false);
			//范围
			if( jumpPressure < jumpPressure_min ){
				jumpPressure = jumpPressure_min ;
			}
			if( jumpPressure > jumpPressure_max ){
				jumpPressure = jumpPressure_max ;
			}
			player_tmp.SendMessage( "jumpToNextStage" , jumpPressure );
		}
	}
	//同步数据
	void syn_score_text(){
		int cur_score = GameCache.Instance.ReadIntDate ("tmp_game_score", 0);
		// The cap is written back so the cached score matches the 9999 shown.
		if (cur_score > 9999) {
			cur_score = 9999;
			GameCache.Instance.ChangeIntDate("tmp_game_score",cur_score,false);//强行修改数值
		}
		game_score_text.text = "" + cur_score;
		int tmp_jump = GameCache.Instance.ReadIntDate ("tmp_jump", 0);
		game_jump_text.text = "" + tmp_jump;
	}
	//回首页
	public void MeumBackClick(){
		//加载器
		Loading.resNGUI_StaticUse ();
		RankSceneManager.isFromMenu = true;
		Loading.instance.toShow ();
		MySoundManager.Instance.cleanYinYue ();
		MySoundManager.Instance.cleanYinXiao ();
		Application.LoadLevelAsync ("newSelecthurdles");

	}

}
