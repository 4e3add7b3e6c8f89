/*
 * Plays one-shot reactions on an Animator by raising a bool that Update lowers once the matching
 * Base Layer state is reached outside a transition. When outcage, cheer or cheer2 finish, Update
 * raises laugh. After a cry, laugh follows only once toJumpWin has been called. init must run
 * before any trigger, since m_ani is set only there.
 */
using UnityEngine;
public class MonstersAni : MonoBehaviour {
	Animator m_ani;
	bool isWinJump;
	// Use this for initialization
	void Start () {
		
	}
	
	public void init() {
		m_ani = GetComponent<Animator>();
		isWinJump = false;
	}
	
	public void toCry() {
		m_ani.SetBool("cry",true);
	}
	
	public void toLaugh() {
		m_ani.SetBool("laugh",true);
	}

	public void toOut() {
		m_ani.SetBool("outcage",true);
	}

	/// <summary>
	/// cheer names the bool to raise; Update lowers it only when it is cheer or cheer2.
	/// </summary>
	public void toCheer(string cheer) {
		m_ani.SetBool(cheer,true);
	}
	
	public void toJumpWin()
	{
		isWinJump = true;
	}

	/// <summary>
	/// Returns 0 when outcage has finished, 1 when cheer or cheer2 has, and −1 otherwise, including
	/// during a transition.
	/// </summary>
	public int isAniOver() {
		AnimatorStateInfo mg = m_ani.GetCurrentAnimatorStateInfo(0);
		if (mg.nameHash == Animator.StringToHash("Base Layer.outcage") && !m_ani.IsInTransition(0)) {
			if (mg.normalizedTime >= 1) {
				return 0;
			}
		} else if (mg.nameHash == Animator.StringToHash("Base Layer.cheer") && !m_ani.IsInTransition(0)) {
			if(mg.normalizedTime >= 1) {
				return 1;
			}
		} else if (mg.nameHash == Animator.StringToHash("Base Layer.cheer2") && !m_ani.IsInTransition(0)) {
			if(mg.normalizedTime >= 1) {
				return 1;
			}
		}
		return -1;
	}
	
	void Update () {
		if (m_ani == null) {
			return;		
		}
		AnimatorStateInfo mg = m_ani.GetCurrentAnimatorStateInfo(0);
		if (mg.nameHash == Animator.StringToHash("Base Layer.laugh") && !m_ani.IsInTransition(0)) {
			m_ani.SetBool("laugh",false);
		} else if (mg.nameHash == Animator.StringToHash("Base Layer.cry") && !m_ani.IsInTransition(0)) {
			if(isWinJump) {
				m_ani.SetBool("laugh",true);
			}
			m_ani.SetBool("cry",false);
		} else if (mg.nameHash == Animator.StringToHash("Base Layer.outcage") && !m_ani.IsInTransition(0)) {
			m_ani.SetBool("outcage",false);
			if(mg.normalizedTime >= 1) {
				m_ani.SetBool("laugh",true);
			}
		} else if (mg.nameHash == Animator.StringToHash("Base Layer.cheer") && !m_ani.IsInTransition(0)) {
			m_ani.SetBool("cheer",false);
			if(mg.normalizedTime >= 1) {
				m_ani.SetBool("laugh",true);
			}
		} else if (mg.nameHash == Animator.StringToHash("Base Layer.cheer2") && !m_ani.IsInTransition(0)) {
			m_ani.SetBool("cheer2",false);
			if(mg.normalizedTime >= 1) {
				m_ani.SetBool("laugh",true);
			}
		}
	}
}
