/*
 * Plays the player's animations and sets the launch velocity. playReadyJump stores the stage
 * position and the jump axis, playJump stores the pressure and fires the jump animation, and
 * jumpBlendFinish applies the velocity. The velocity has three parts: the pressure as forward
 * speed along X or Z, an upward speed of minus gravity times 0.25, and a sideways speed that
 * brings the body back in line with the stage centre. While rising, Update zeroes the sideways
 * speed once the body is within 0.1 of that line.
 */
using UnityEngine;

public class playerModel : MonoBehaviour {

	Animator model_animator_tmp;
	private Rigidbody player_rigidbody_tmp;//(每次都拿这个有点伤)
	bool nextJump_IsX;//判断是否是X坐标
	private float jumpUpTime = 0.25f;
	private float jumpPressure;//跳跃的压力
	private Vector3 curStage_position;//当前stage的坐标
	//不同的皮肤
	public GameObject[] skinObj;

	// Use this for initialization
	void Start () {
		//加入不同皮肤的控制
		syn_UseSkin ();
		//进行处理
		player_rigidbody_tmp = gameObject.GetComponentInParent<Rigidbody> ();
		model_animator_tmp = gameObject.GetComponentInChildren<Animator> ();
	}
	// Update is called once per frame
	void Update () {

		//矫正速度方向的问题
		if (player_rigidbody_tmp.velocity.y > 0.1f) {
			if( nextJump_IsX ){
				Vector3 cur_p = player_rigidbody_tmp.gameObject.transform.position;
				// Stopping the sideways speed here keeps the correction from carrying the body
				// past the stage line.
				if( Mathf.Abs(cur_p.z - curStage_position.z)< 0.1f ){
					player_rigidbody_tmp.velocity = new Vector3(player_rigidbody_tmp.velocity.x , player_rigidbody_tmp.velocity.y , 0);
				}
			}else{
				Vector3 cur_p = player_rigidbody_tmp.gameObject.transform.position;
				if( Mathf.Abs(cur_p.x - curStage_position.x)< 0.1f ){
					player_rigidbody_tmp.velocity = new Vector3(0 , player_rigidbody_tmp.velocity.y , player_rigidbody_tmp.velocity.z);
				}
			}
		}

	}

	//跳跃动作
	public void jumpBlendFinish(){
		if (nextJump_IsX) {
			player_rigidbody_tmp.gameObject.transform.localEulerAngles = new Vector3(0 , 0 ,0);
			Vector3 cur_p = player_rigidbody_tmp.gameObject.transform.position;
			// Example with gravity -9.81: the upward speed is 2.45, giving a 0.25 s rise and about
			// 0.5 s back to the same height. An offset of 0.3 gives 0.3/0.25/2 = 0.6 per second,
			// which closes the offset in 0.5 s. The forward distance is about pressure × 0.5.
			player_rigidbody_tmp.velocity = new Vector3(jumpPressure , -Physics.gravity.y*jumpUpTime , (curStage_position.z - cur_p.z)/jumpUpTime / 2);
		}else{
			player_rigidbody_tmp.gameObject.transform.localEulerAngles = new Vector3(0 , -90 ,0);
			Vector3 cur_p = player_rigidbody_tmp.gameObject.transform.position;
			player_rigidbody_tmp.velocity = new Vector3((curStage_position.x - cur_p.x)/jumpUpTime / 2 , -Physics.gravity.y*jumpUpTime , jumpPressure);
		}
	}
	public void playJump( float tmp_jumpPressure ){
		jumpPressure = tmp_jumpPressure;
		model_animator_tmp.SetTrigger ("tiaoyue");
	}
	//蓄力的动作
	public void playReadyJump( Vector3 cur_stage_position ){
		curStage_position = cur_stage_position;
		// The axis is read when charging starts, so the launch uses the same axis even if the
		// cache changes during the charge.
		nextJump_IsX = GameCache.Instance.ReadBoolDate ("tmp_nextStage_isX", true);
		model_animator_tmp.SetTrigger ("xuli");
	}
	//重生
	public void playFuHuo(){
	}
	//使用不同的皮肤
	void syn_UseSkin(){
	}
	//组合跳
	public void playCombJump(float jump_dis , GameObject _cur_stage ){
		// Example: a distance of 4 gives 4/0.24/2 ≈ 8.33, which covers about 4.2 units in a 0.5 s
		// flight.
		jumpPressure = jump_dis / ( jumpUpTime - 0.01f) / 2;
		curStage_position = _cur_stage.transform.position;
		nextJump_IsX = GameCache.Instance.ReadBoolDate ("tmp_nextStage_isX", true);//没有这个主要是不准
	}
	public void playJumpClean(){
		model_animator_tmp.SetTrigger ("jumpClean");
	}
	//特效的清除
	public void TeXiaoClean(){
	}
	//小人身体上的特效显示
	public void playerModel_TX(string tx_name){
	}
}
