/*
 * Runs a snail through Animator states, clearing each trigger bool once its state is entered and
 * advancing on normalizedTime. Move goes to Stand after five clip loops, and Startle goes to Flee
 * when isFlee is set or to Toshell otherwise. Toshell leads to Inshell for ten loops, then
 * Outshell and back to Stand. Walking, standing and hiding each call toFlee, which sets isFlee and
 * startles the snail when any jelly is within two h_interval of its z; Start resets isFlee and
 * nothing shown clears it later.
 */
using UnityEngine;

[AddComponentMenu("MyGame/Snail")]
public class Snail : MonoBehaviour {

	// Use this for initialization
	private Animator m_ani ;
	[HideInInspector]
	public float m_movespeed = 0.1f;
	private Vector3 m_boxsize_out ;
	private Vector3 m_boxcenter_out ;
	private Vector3 m_boxsize_in ;
	private Vector3 m_boxcenter_in ;
	private BoxCollider m_boxcollider;
	private float m_stayShellTime = 0.0f;
	private bool isFlee =false;
	void Start () {
		m_ani = GetComponent<Animator> ();
		m_boxcollider = GetComponent <BoxCollider>();
		m_boxsize_out = new Vector3 (1f, 0.6f, 0.4f);
		m_boxcenter_out = new Vector3 (0f, 0.3f, 0f);
		m_boxcollider.size = m_boxsize_out;
		m_boxcollider.center = m_boxcenter_out;
		m_boxsize_in = new Vector3 (0.5f, 0.6f, 0.4f);
		m_boxcenter_in = new Vector3 (0.25f, 0.3f, 0f);
		isFlee = false;
	}
	public void toMove(){
		// Starts walking only from a settled Stand state, not mid-transition.
		if(m_ani.GetCurrentAnimatorStateInfo(0).nameHash==Animator.StringToHash("Base Layer.Stand") 
		    &&!m_ani.IsInTransition(0) )
		{
			m_ani.SetBool("stand",false);
			m_ani.SetBool("move",true);
		}

	}
	public void toFlee(){
		foreach(Jelly j in JellysData.instance.m_jellyList){
			float z;
			z=Mathf.Abs (transform.position.z - j.transform.position.z);
			// For example, with an h_interval of 0.5, any jelly within 1.0 in z counts.
			if(z <= JellysData.instance.h_interval*2){
				isFlee = true;
				m_ani.SetBool("startle",true);
			}
		}
	}
	void OnCollisionEnter(Collision collision ){
		//ç©çº¿è¢«æ°´çæ´æ¥,æä»¥æµ·çç²æ¡åºè¯¥éç¨çå¶ä»ç©çæ¹å¼å ææ¬,stay,exité¾ä»£æ¿,æä¸æ¹ä¾¿
		//åéåç¬ç¢°æ­æ¯,ä¹è®¸æ¯ç¢°æéæåçæµ·ç©	
				m_ani.SetBool("startle",true);
				GameManager.hitfrequency_snail++;
				PlayerPrefs.SetInt("hitfrequency_snail",GameManager.hitfrequency_snail);
				Achievement.updateAchRate(35,GameManager.hitfrequency_snail);
		if(collision.gameObject.CompareTag("jelly")){
			Jelly j=collision.gameObject.GetComponent<Jelly>();
			// A lightning jelly is destroyed, spawns its effect and removes the snail as well.
			if(j.m_type==Jelly.TYPE_ID.Lightning_闪电豆){
				Destroy(j.gameObject);
				JellysData.instance.addFX_lb(j.transform.position);
				Destroy(gameObject);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		AnimatorStateInfo m_stateInfo = m_ani.GetCurrentAnimatorStateInfo (0);
		if(m_stateInfo.nameHash==Animator.StringToHash("Base Layer.Move")
		   &&!m_ani.IsInTransition(0) )
		{
			// Walks along its local negative x at m_movespeed, 0.1 units per second by default.
			transform.Translate(new Vector3( -m_movespeed * Time.deltaTime,0,0 ));
			m_ani.SetBool("move",false);
			if(m_stateInfo.normalizedTime >= 5.0f){
				m_ani.SetBool("stand",true);
			}
			toFlee();
		}
		else if(m_stateInfo.nameHash==Animator.StringToHash("Base Layer.Stand")
		        &&!m_ani.IsInTransition(0) )
		{
			toFlee();
		}
		else if(m_stateInfo.nameHash==Animator.StringToHash("Base Layer.Startle")
		        &&!m_ani.IsInTransition(0))
		{
			m_ani.SetBool("startle",false);
			if(m_stateInfo.normalizedTime >= 1.0f){
				if(isFlee ==true){
					m_ani.SetBool("flee",true);
				}else {
					m_ani.SetBool("toshell",true);
				}
			}
		}
		else if(m_stateInfo.nameHash==Animator.StringToHash("Base Layer.Toshell")
		        &&!m_ani.IsInTransition(0) )
		{
			m_ani.SetBool("toshell",false);
			if(m_stateInfo.normalizedTime >= 1.0f){
				m_ani.SetBool("inshell",true);
			}
		}
		else if(m_stateInfo.nameHash==Animator.StringToHash("Base Layer.Inshell")
		        &&!m_ani.IsInTransition(0) )
		{
			m_ani.SetBool("inshell",false);
			if(m_stateInfo.normalizedTime >= 10.0f){
				m_ani.SetBool("outshell",true);
			}
			toFlee();
		}
		else if(m_stateInfo.nameHash==Animator.StringToHash("Base Layer.Outshell")
		        &&!m_ani.IsInTransition(0) )
		{
			m_ani.SetBool("outshell",false);
			if(m_stateInfo.normalizedTime >= 1.0f){
				m_ani.SetBool("stand",true);
			}
		}
		else if(m_stateInfo.nameHash==Animator.StringToHash("Base Layer.Flee")
		        &&!m_ani.IsInTransition(0) )
		{
			m_ani.SetBool("flee",false);
			// Fleeing is 100 times faster, 10 units per second by default, and the snail is
			// destroyed once its x leaves the range -4 to 4.
			transform.Translate(new Vector3( -m_movespeed*100 * Time.deltaTime,0,0 ));
			if(transform.position.x < -4f || transform.position.x > 4f){
				Destroy(this.gameObject);
			}
		}
	}
}
