/*
 * Runs the player's landing and game-over rules. ControlPanel drives it through readyJump and
 * jumpToNextStage, and the jump state in GameCache gates those messages. Collisions with an object
 * tagged Stage count as landings: the very first is accepted at once, and later ones are confirmed
 * a frame later by a downward raycast. Any other collision, or a failed check, starts
 * ShowGameOver, which frees the body, plays the fail sound, subtracts a life and opens
 * GameOverPanel after 1 s. fuHuo drops the player back above the current stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class player : MonoBehaviour {

	//模型
	public GameObject player_model;
	public GameObject yinying_model;
	//刚体
	private Rigidbody player_rigidbody_tmp;
	GameObject last_stage_tmp;//上一个物体
	GameObject cur_stage_tmp;//当前物体
	GameObject cur_collision_tmp;//当前碰撞的物体

	//状态
	bool isGameOver;
	bool onStage;//是否已经上在了平台上
	bool isFirstOnStage;

	// Use this for initialization
	void Awake() {
		// State 2 blocks presses until the first landing sets state 0.
		GameCache.Instance.ChangeIntDate ("tmp_life_count", 3, false);
		GameCache.Instance.ChangeIntDate ("tmp_jumpState", 2, false);
	}

	void Start () {
		isGameOver = false;
		onStage = false;
		isFirstOnStage = true;

		cur_stage_tmp = last_stage_tmp = null;
		player_rigidbody_tmp = gameObject.GetComponent<Rigidbody> ();
		//设置固定位置
		player_rigidbody_tmp .constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
	}
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// During play, touching anything not tagged Stage ends the game; after game over, all
	/// collisions are ignored.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		//通过tag进行判断,不必进行多层continue
		if (isGameOver || collision.gameObject.tag != "Stage") {
			//过滤地球，撞击到地球的判断
			if( !isGameOver){
				player_model.SendMessage("playJumpClean");
				cur_stage_tmp.SendMessage("stageClean");
				StartCoroutine(ShowGameOver());
			}
		} else {//检测碰撞了物体的状态内容
			//在游戏没有结束，加入了里面的stage中碰撞的处理
			if( !onStage ){
				//重置速度
				player_rigidbody_tmp.velocity = Vector3.zero;
				// The touched stage is held here and becomes the current stage only once the check
				// passes.
				cur_collision_tmp = collision.gameObject;
				yinying_model.SetActive(true);
				if( !isFirstOnStage ){
					StartCoroutine( CheckPlayerPhysic() );
				}else{
					cur_stage_tmp = cur_collision_tmp;
					onStage = true;
					GameCache.Instance.ChangeIntDate("tmp_jumpState" , 0 , false);
				}
				// Only the very first landing skips the raycast check.
				isFirstOnStage = false;
			}//否则为正常的动作
		}
	}

	//进入下个阶段的跳跃
	public void jumpToNextStage( float jumpPressure ){
		// The pressure passes to the model, which later uses it as the forward launch speed.
		if( onStage && !isGameOver ){
			player_model.SendMessage("playJump" , jumpPressure);
			player_model.SendMessage("TeXiaoClean");//特效的清理
			cur_stage_tmp.SendMessage("stageBlend");
		}
	}
	//准备提升的动作
	public void readyJump(){
		// This requires state 1, which ControlPanel stores just before sending this message.
		if (!isGameOver && onStage && GameCache.Instance.ReadIntDate ("tmp_jumpState", 0) == 1) {
			//增加一个固定的物理动作
			player_rigidbody_tmp .constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			player_model.SendMessage("playReadyJump" , cur_stage_tmp.transform.position);
			cur_stage_tmp.SendMessage("stageReady");
		}

	}
	//跳到平台之后
	public void playerJumpOver(){
		if (onStage && !isGameOver) {
			//增加一个固定的物理动作
			player_rigidbody_tmp .constraints = RigidbodyConstraints.FreezeRotation;
			//这里进行了晃动时间的修改
			player_model.SendMessage("jumpBlendFinish");
			// Levels the body but keeps its yaw.
			gameObject.transform.localEulerAngles = new Vector3(0 , gameObject.transform.localEulerAngles.y ,0);
			yinying_model.SetActive(false);
			// With onStage false, the next Stage contact is treated as a new landing.
			onStage = false;
			cur_stage_tmp.SendMessage("stageBounce");
		}
	}
	//检测站立状态的动画
	IEnumerator CheckPlayerPhysic(){
		//需要做的动作
		player_model.SendMessage("playJumpClean");
		cur_stage_tmp.SendMessage("stageClean");
		yield return null;
		//提起了一个帧数
		Vector3 cur_tmp_p = gameObject.transform.position;
		//进行射线检测
		Ray ray = new Ray( cur_tmp_p , Vector3.down);
		RaycastHit hit;
		Physics.Raycast(ray, out hit,Mathf.Infinity);
		//判断是不是掉落到了地上
		if( cur_tmp_p.y > 0.39f && hit.collider.name != "Ground"){
			onStage = true;
			//平台的更新
			if (cur_stage_tmp != cur_collision_tmp) {
				cur_stage_tmp = cur_collision_tmp;
				cur_stage_tmp.SendMessage("checkEndStage");
			}
			// State 0 lets the next press start a charge.
			GameCache.Instance.ChangeIntDate("tmp_jumpState" , 0 , false);
		}else{
			//游戏结束的判断
			StartCoroutine(ShowGameOver());
			yield break;
		}
	}
	//显示gameover
	IEnumerator ShowGameOver(){
		//锁定一些状态的位置和清理某些东西
		isGameOver = true;
		// Removing the constraints lets the body fall and topple freely.
		player_rigidbody_tmp.constraints = RigidbodyConstraints.None;
		GameCache.Instance.ChangeIntDate ("tmp_jumpState", 2, false);
		yinying_model.SetActive(false);
		player_model.SendMessage("TeXiaoClean");
		//音频的更新
		AudioSource yinxiao_source = MySoundManager.Instance.getYinXiaoAudioSource();
		yinxiao_source.Stop();//现停止
		yinxiao_source.pitch = 1;
		MySoundManager.Instance.playYinXiao (GlobleValue.Audio_ID.Jump_Fail, false);
		GameCache.Instance.ChangeIntDate ("tmp_life_count", -1, true);
		UnityEngine.Debug.Log ("****GAME OVER*******");
		// The 1 s wait lets the fall play out before the results panel replaces the game UI.
		yield return new WaitForSeconds( 1.0f );//动画之间的时间
		//进入下一个环节

		GameObject.FindGameObjectWithTag ("UIManager").SendMessage ("ChangeShowUI",  "GameOverPanel");

	}
	/// <summary>
	/// Drops the player from y 10 over the current stage, facing 0 for an X-axis next stage and -90
	/// otherwise. The next landing goes through the raycast check.
	/// </summary>
	void fuHuo(){
		//确立站台
		player_rigidbody_tmp.velocity = Vector3.zero;
		Vector3 cur_stage_p = cur_stage_tmp.transform.position;
		gameObject.transform.position = new Vector3(cur_stage_p.x , 10 , cur_stage_p.z);
		bool nextStage_isx = GameCache.Instance.ReadBoolDate ("tmp_nextStage_isX", true);
		if (nextStage_isx) {
			gameObject.transform.localEulerAngles = Vector3.zero;
		} else {
			gameObject.transform.localEulerAngles = new Vector3(0 , -90 ,0);
		}
		//状态恢复
		isGameOver = false;
		onStage = false;
		player_rigidbody_tmp.useGravity = true;
		player_rigidbody_tmp.isKinematic = false;
	}
	//组合跳跃
	public void combJump( float jump_dis ){
		if (onStage && !isGameOver) {
			// The distance goes to the model, which turns it into a launch speed.
			player_model.GetComponent<playerModel>().playCombJump( jump_dis , cur_stage_tmp);
		}
	}
}
