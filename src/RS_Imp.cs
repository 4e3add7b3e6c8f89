/*
 * Moves a wandering creature inside a box with x from −7 to 7, z from −16 to 2 and y at least 0.
 * init drops it at height 10 on a random edge, and Move turns it by random yaw rates while
 * pitching and walking along local −z. Leaving the box re-runs init. updateAni clears the in, out
 * and move bools once their states are playing.
 */
using UnityEngine;

[AddComponentMenu("MyGame/RS_Imp")]
public class RS_Imp : MonoBehaviour
{

	public enum moveType
	{
		type1,//屁股冲内
	}

	public moveType m_type;


	/// <summary>
	/// Only state 0, set by toMove, runs Move.
	/// </summary>
	int st;
	Vector3 targetpos;
	Vector3 lastPos;
	Animator m_ani;
	/// <summary>
	/// Starts at 0, so the first Move rolls a turn rate at once, then waits 0 to 9 seconds.
	/// </summary>
	float changeDelay;
	float faceto;
	float rotx_sp;
	float sp = 1;

	void setOutInfo (float faceto, Vector3 pos)
	{
		transform.localEulerAngles = new Vector3 (0, faceto, 0);
		transform.localPosition = pos;
	}

	/// <summary>
	/// Ignores its argument and picks a speed from 0.5 to 2 and one of four edges. For example,
	/// r_num 1 faces 180° at z −16 with a pitch rate of 3.
	/// </summary>
	public void init (moveType m_m_type)
	{
		sp = Random.Range (0.5f, 2f);
		int r_num = Random.Range (0, 4);
		switch (r_num) {
		case 0:
			setOutInfo (0, new Vector3 (Random.Range (-7, 7), 10, 2));
			rotx_sp = 5;
			break;
		case 1:
			setOutInfo (180, new Vector3 (Random.Range (-7, 7), 10, -16));
			rotx_sp = 3;
			break;
		case 2:
			setOutInfo (90, new Vector3 (7, 10, Random.Range (-16, 2)));
			rotx_sp = 0;
			break;
		case 3:
			setOutInfo (-90, new Vector3 (-7, 10, Random.Range (-16, 2)));
			rotx_sp = 0;
			break;
		}
	}


	void Start ()
	{
		// m_ani must be set before toMove, which writes to it.
		m_ani = gameObject.GetComponent<Animator> ();
		m_ani.SetBool ("move", false);
		toMove ();
		init (moveType.type1);
	}

	public void toMove ()
	{
		st = 0;
		m_ani.SetBool ("move", true);
	}

	// Update is called once per frame
	void Update ()
	{
		switch (st) {
		case 0:
			Move ();
			break;
		}
		updateAni ();
	}

	void updateAni ()
	{
		AnimatorStateInfo stateInfo = m_ani.GetCurrentAnimatorStateInfo (0);//在中途可以得到当前动画  
		// Clearing each bool once its state is entered and not transitioning makes it act like a
		// one-shot trigger.
		if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.in") && !m_ani.IsInTransition (0)) {
			m_ani.SetBool ("in", false);
		} else if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.out") && !m_ani.IsInTransition (0)) {
			m_ani.SetBool ("out", false);
		} else if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.move") && !m_ani.IsInTransition (0)) {
			m_ani.SetBool ("move", false);
		}
	}

	void Move ()
	{
		switch (m_type) {
		case moveType.type1:
			changeDelay -= Time.deltaTime;
			if (changeDelay < 0) {
				changeDelay = Random.Range (0, 10);
				faceto = Random.Range (-10, 10);
			}
			// Pitch drops by rotx_sp degrees per second while yaw turns by faceto degrees per
			// second.
			transform.localEulerAngles += new Vector3 (-rotx_sp * Time.deltaTime, faceto * Time.deltaTime, 0);
			transform.localPosition += transform.localRotation * new Vector3 (0, 0, -sp * Time.deltaTime);
			break;
		}

		Vector3 posnow = transform.localPosition;
		// These bounds match init's spawn edges, and dropping below y 0 also respawns the
		// creature.
		if (posnow.x < -7 || posnow.x > 7 ||
		    posnow.z < -16 || posnow.z > 2 || posnow.y < 0) {
			init (moveType.type1);
		}
	}
}
