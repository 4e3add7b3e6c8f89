/*
 * Shows the results of a run when the panel starts, reading the score, coins, reward items and
 * jump count from GameCache. The coin and item counts are also added to the saved totals in
 * PlayerPrefs and the GameManager fields. On the first visit (Teach_XiaoYouXi below 4), it shows a
 * tutorial and grants one of each item before the displays are built, so the grant shows up in the
 * counts and is saved. The buttons either reload the game scene or return to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverPanel : MonoBehaviour {
	public Text game_score_text;
	public Text jinbiCount_text;
	public Text jump_text;
	public GameObject putao_ob;
	public GameObject tieqiu_ob;
	public GameObject zhadan_ob;
	//上次的帧数改变
	private float syn_delta_tmp;
	// Use this for initialization
	void Start () {
		//如果是第一次进入结算界面是需要新手引导的
		int teachType = PlayerPrefs.GetInt("Teach_XiaoYouXi");
		// Storing 4 marks the tutorial as seen, so later results screens skip it and grant nothing
		// extra.
		if (teachType < 4) {
			newTeaching.instance.showTeaching(103);
			PlayerPrefs.SetInt("Teach_XiaoYouXi",4);

			GameCache.Instance.ChangeIntDate("base_putao_jishu",1,true);
			GameCache.Instance.ChangeIntDate("base_tieqiu_jishu",1,true);
			GameCache.Instance.ChangeIntDate("base_zhadan_jishu",1,true);

		}
		// The coin and item syncs add to the saved totals, so each result must be processed once;
		// Start runs once per panel instance.
		syn_score_text ();
		syn_jinbiCount_text ();//奖励的金币的显示
		syn_jiangli_text ();//奖励道具的显示
		syn_jumpCount_text ();
		//音效
		MySoundManager.Instance.playYinXiao (GlobleValue.Audio_ID.Game_Over, false);
	}
	// Update is called once per frame
	void Update () {
		if (syn_delta_tmp > 0) {
			syn_delta_tmp -= Time.deltaTime;
		} else {
			syn_delta_tmp = 0.1f;
		}
	}

	//play again
	public void playeAgainClick(){
		// This loads synchronously; the new scene runs player.Awake again, which resets the life
		// count and the jump state.
		Application.LoadLevel("jumpBox");
	}
	//回首页
	public void MeumBackClick(){
		//加载器
		Loading.resNGUI_StaticUse ();
		RankSceneManager.isFromMenu = true;
		Loading.instance.toShow ();
		MySoundManager.Instance.cleanYinXiao ();
		MySoundManager.Instance.cleanYinYue ();
		Application.LoadLevelAsync ("newSelecthurdles");

	}
	//分数的显示
	void syn_score_text(){
		int score = GameCache.Instance.ReadIntDate ("tmp_game_score", 0);
		// Reaching 1000 or more passes 805 to call_TD and sets has_juese5, and it does so on every
		// run that reaches the threshold.
		if(score >= 1000){
			Android_Interface.instance.call_TD(805);
			PlayerPrefs.SetInt("has_juese5",1);
		}
		game_score_text.text = "" + score;
	}
	void syn_jinbiCount_text(){
		int cur_socre = GameCache.Instance.ReadIntDate ("base_jinbi_jishu", 0);
		jinbiCount_text.text = "" + cur_socre;
		// Example: 120 saved gold plus 35 from this run stores 155.
		int tmp_jinbi = PlayerPrefs.GetInt ("gold", 0);
		PlayerPrefs.SetInt ("gold", tmp_jinbi + cur_socre);//更新本身的金币资产
	}
	//跳跃次数的显示
	void syn_jumpCount_text(){
		int cur_score = GameCache.Instance.ReadIntDate ("tmp_jump", 0);
		jump_text.text = "" + cur_score;
	}
	//奖励道具状态的显示
	void syn_jiangli_text(){
		int putao_count = GameCache.Instance.ReadIntDate ("base_putao_jishu", 0);
		int tieqiu_count = GameCache.Instance.ReadIntDate ("base_tieqiu_jishu", 0);
		int zhadan_count = GameCache.Instance.ReadIntDate ("base_zhadan_jishu", 0);
		//文本修改
		putao_ob.GetComponentInChildren<Text> ().text = "x"+putao_count;
		tieqiu_ob.GetComponentInChildren<Text> ().text = "x"+tieqiu_count;
		zhadan_ob.GetComponentInChildren<Text> ().text = "x"+zhadan_count;
		//更新本身的奖励
		int putao_xiayici = PlayerPrefs.GetInt ("itemnum_lb", 0);
		int magic_xiayici = PlayerPrefs.GetInt ("itemnum_magic", 0);
		int flame_xiayici = PlayerPrefs.GetInt ("itemnum_flame", 0);
		// The mapping crosses: tieqiu counts go to itemnum_lb, putao counts to itemnum_magic, and
		// zhadan counts to itemnum_flame. The static field and the saved key receive the same sum.
		GameManager.itemnum_lb = putao_xiayici + tieqiu_count;
		PlayerPrefs.SetInt("itemnum_lb",putao_xiayici+tieqiu_count);
		GameManager.itemnum_magic = magic_xiayici + putao_count;
		PlayerPrefs.SetInt("itemnum_magic",magic_xiayici+putao_count);
		GameManager.itemnum_flame = flame_xiayici + zhadan_count;
		PlayerPrefs.SetInt("itemnum_flame",flame_xiayici+zhadan_count);
	}
}
