/*
 * After a random wait of 5 to 9 whole seconds, the object tweens 10 units along x over 5 seconds
 * and back. The animator runs at half speed going out, 1.5 on return and 1 at rest. After each
 * return the object leaves again only on a 10 percent roll; a failed roll moves to state 10, which
 * rolls again after each fresh wait.
 */
using UnityEngine;

/// <summary>
/// 飞碟动画
/// </summary>
public class MainMenuAni_Sp_Partents : MonoBehaviour {
	Animator m_ani;
	int st; //0 闪烁播放 1飞出视野 2飘回来
	float delay;//随机飞出视野的时间间隔
	Vector3 lastPos;
	int rand;//飞碟出现概率
	// Use this for initialization
	void Start () {
		m_ani = GetComponent<Animator>();
		delay = Random.Range(5,10);
		lastPos = transform.localPosition;
		rand = Random.Range(0,100);
	}
	
	// Update is called once per frame
	void Update () {
		delay -= Time.deltaTime;
		if (delay <= 0) {
			switch(st) {
			case 0:
				m_ani.speed = 0.5f;
				iTween.moveTo(gameObject,5f,0f,new Vector3(lastPos.x+10,lastPos.y,0));
				st = 1;
				break;
			case 1:
				if(transform.localPosition == new Vector3(lastPos.x+10,lastPos.y,0)) {
					m_ani.speed = 1.5f;
					iTween.moveTo(gameObject,5f,0f,lastPos);
					st = 2;
				}
				break;
			case 2:
				if(transform.localPosition == lastPos) {
					delay = Random.Range(5,10);
					m_ani.speed = 1f;
				    if (rand < 10)
				    {
				        st = 0;
				    }
				    else
				    {
				        st = 10;
				    }
				}
				break;
			case 10:
			        rand = Random.Range(0, 100);
				if(rand < 10) {
					st = 0;
				}else {
					delay = Random.Range(5,10);
				}
				break;
			}
		}
	}
}
