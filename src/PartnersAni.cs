/*
 * Uses Animator bool parameters as one-shot triggers. toSetAni sets a bool true. Each frame Update
 * looks at layer 0 and, once the animator has fully entered the matching state with no transition,
 * clears that state's bool so the clip does not fire again. The second toSetAni overload also
 * queues a follow-up bool that is set after a delay counted only in "still". Once "outpp" has
 * played through, Update sets "win".
 */
using UnityEngine;

public class PartnersAni : MonoBehaviour {
	/// <summary>
	/// Fetched again in toSetAni when still null, since callers can invoke it before Start has run.
	/// </summary>
	private Animator m_ani;

	public enum Type {
		Monkey,Panda,Pig,Brid,Cat
	}
	public Type m_type;

    /// <summary>
    /// -1 means no follow-up is queued.
    /// </summary>
    private float delay;
	private string delayOrder;
	void Start () {
        m_ani = GetComponent<Animator>();
	}	
    public void toSetAni(string s)
    {
        // The plain overload cancels any queued follow-up.
        delay=-1;
        if (m_ani==null)
        {
            m_ani = GetComponent<Animator>();
        }
        m_ani.SetBool(s, true);
    }
    public void toSetAni(string s,float delay,string delayOrder)
    {
        this.delay=delay;
        this.delayOrder = delayOrder;
        if (m_ani==null)
        {
            m_ani = GetComponent<Animator>();
        }
        m_ani.SetBool(s, true);
    }

	void Update () {
        AnimatorStateInfo stateInfo = m_ani.GetCurrentAnimatorStateInfo(0);
        // States are matched by full-path hash, so a state renamed or moved out of "Base Layer"
        // stops being reset here.
        if (stateInfo.nameHash == Animator.StringToHash("Base Layer.still") && !m_ani.IsInTransition(0))
        {
            m_ani.SetBool("still", false);
            // delay counts down while in "still"; once it runs out, delayOrder is set once
            // and delay returns to -1.
            if (delay!=-1f)
            {
                delay-=Time.deltaTime;
                // e.g. a delay of 1 at 60 frames per second expires after about 60 frames spent in
                // "still".
                if (delay<=0)
                {
                    delay=-1f;
					if (!string.IsNullOrEmpty(delayOrder))
						m_ani.SetBool(delayOrder,true);
                }
            }
        }else 
        if (stateInfo.nameHash == Animator.StringToHash("Base Layer.outpp") && !m_ani.IsInTransition(0))
        {
            m_ani.SetBool("outpp", false);
            // normalizedTime of 1 or more means the first full play of the clip is over.
            if (stateInfo.normalizedTime>=1)
            {
                m_ani.SetBool("win", true);
            }
        }else
            if (stateInfo.nameHash == Animator.StringToHash("Base Layer.swim") && !m_ani.IsInTransition(0))
        {
            m_ani.SetBool("swim", false);
        }
            else
            if (stateInfo.nameHash == Animator.StringToHash("Base Layer.climb") && !m_ani.IsInTransition(0))
        {
            m_ani.SetBool("climb", false);
        }
        else
            if (stateInfo.nameHash == Animator.StringToHash("Base Layer.twist") && !m_ani.IsInTransition(0))
        {
            m_ani.SetBool("twist", false);
        }
        else
            if (stateInfo.nameHash == Animator.StringToHash("Base Layer.sing") && !m_ani.IsInTransition(0))
        {
            m_ani.SetBool("sing", false);
        }
        else
                if (stateInfo.nameHash == Animator.StringToHash("Base Layer.inpp") && !m_ani.IsInTransition(0))
        {
            m_ani.SetBool("inpp", false);
        }
        else
                    if (stateInfo.nameHash == Animator.StringToHash("Base Layer.uping") && !m_ani.IsInTransition(0))
        {
            m_ani.SetBool("uping", false);
        }
        else
                        if (stateInfo.nameHash == Animator.StringToHash("Base Layer.win") && !m_ani.IsInTransition(0))
        {
            m_ani.SetBool("win", false);
        }

	}
}
