/*
 * Shows a floating "+N" above the player: showAddScoreEffect sets the text, makes it visible and
 * starts a 0.4 s timer. Update raises the text at 4 units per second until 0.15 s remain, then
 * fades the alpha by 10 per second.
 */
using UnityEngine;

public class ScoreEffect : MonoBehaviour {
	
	private TextMesh cur_textmesh;
	private GameObject player_tmp;
	float uptime;//上升动画的时间
	// Use this for initialization
	void Start () {
		cur_textmesh = GetComponent<TextMesh> ();
		gameObject.transform.localPosition = new Vector3 (0, 1.1f, 0);
		// Pushes alpha far below zero so the text stays hidden until a score is shown.
		cur_textmesh.color = cur_textmesh.color + new Color (0, 0, 0, -255);//透明
		player_tmp = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if (uptime > 0.15) {
			//进行一会的上升
			uptime -= Time.deltaTime;
			gameObject.transform.Translate (Vector3.up * Time.deltaTime * 4);
			//检测状态
			if( player_tmp.transform.localRotation.x > 0.05f ||
			    player_tmp.transform.localRotation.z > 0.05f ){
				cur_textmesh.color = new Color (0, 0, 0, 0);
			}
		}else if (uptime > 0) {
			//变透明,生间的三分之一
			uptime -= Time.deltaTime;
			cur_textmesh.color = cur_textmesh.color + new Color (0, 0, 0, -10 * Time.deltaTime);//透明
		}
	}
	//分数的加成动画
	public void showAddScoreEffect(int addScore){
		cur_textmesh.text = "+" + addScore;
		cur_textmesh.color = cur_textmesh.color + new Color (0, 0, 0, 255);//显示
		gameObject.transform.localPosition = new Vector3 (0, 1.1f, 0);
		uptime = 0.4f;
	}
}
