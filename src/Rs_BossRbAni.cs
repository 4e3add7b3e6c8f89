/*
 * Starts the boss animator in "still" if this level is marked ranked, and in "runing" otherwise.
 * Update clears each flag once the animator has settled in the matching Base Layer state with no
 * transition, so each flag acts as a one-shot trigger.
 */
using UnityEngine;

public class Rs_BossRbAni : MonoBehaviour {
	
	private Animator m_ani;
	public int rankid;
	// Use this for initialization
	void Start () {
		m_ani=transform.GetComponent<Animator>();
		if(GameManager.isRanked[rankid]){
			m_ani.SetBool("still",true);
		}else{
			m_ani.SetBool("runing",true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		AnimatorStateInfo currentBaseState=m_ani.GetCurrentAnimatorStateInfo(0);
		if(currentBaseState.nameHash==Animator.StringToHash("Base Layer.still") && !m_ani.IsInTransition(0)){
			m_ani.SetBool("still",false);
		}else if(currentBaseState.nameHash==Animator.StringToHash("Base Layer.runing") && !m_ani.IsInTransition(0)){
			m_ani.SetBool("runing",false);
		}
	}
}
