/*
 * Drives one cage holding four monster children, of which only the one chosen at Start is shown.
 * Cages calls toOpening to reserve the cage, then toOpen. Update plays the open sequence from two
 * timers, spawns effects when the shown monster's animation ends, and reverts cheering after a
 * delay. isOpen is true when the cage mesh child "1" is hidden, and toClose restores the closed
 * state.
 */
using UnityEngine;
using System.Collections;

public class Cage : MonoBehaviour
{
	public int id;
	GameObject[] monsters;
	GameObject cage;
	[HideInInspector]
	public bool opening;
	MonstersAni[] monsters_ani;
	int monsterid;
	Animator m_ani;
	Vector3 lastPos;
	GameObject cagefx;
	public Transform starfx;
	public Transform yeahfx;
	float opentime;
	float cageopentime;
	Vector3 lastLocalAngles;
	void Start ()
	{
		monsters = new GameObject[4];
		monsters_ani = new MonstersAni[4];
		for (int i = 0; i < monsters.Length; i++) {
			monsters [i] = transform.Find ("Bone01/obj" + i).gameObject;
			monsters_ani [i] = monsters [i].GetComponent<MonstersAni> ();
			monsters_ani [i].init ();
			monsters_ani [i].toCry ();
			monsters [i].SetActive (false);
		}
		// Integer Random.Range excludes the upper bound, so only obj0 or obj1 can be the caged
		// monster.
		monsterid = Random.Range (0, 2);
		monsters [monsterid].SetActive (true);
		cage = transform.Find ("1").gameObject;
		cage.SetActive (true);
		opening = false;
		m_ani = GetComponent<Animator> ();
		m_ani.SetBool ("still", true);
		lastPos = transform.localPosition;
		lastLocalAngles = transform.localEulerAngles;
		cagefx = transform.Find ("Bone01/outcagefx").gameObject;
		cagefx.transform.localScale = new Vector3 (0, 0, 0);
	}
	
	public void toClose ()
	{
		for (int i = 0; i < monsters.Length; i++) {
			monsters_ani [i].toCry ();
		}
		opening = false;
		cage.SetActive (true);
		m_ani.SetBool ("still", true);
		cagefx.transform.localScale = new Vector3 (0, 0, 0);
	}
	
	public void toOpening ()
	{
		opening = true;
		m_ani.SetBool ("stop", true);
	}
	
	public void toOpen ()
	{
		for (int i = 0; i < monsters.Length; i++) {
			monsters_ani [i].toLaugh ();
		}
		// Both timers run in Update. At 0.4 s the cage mesh hides and Cages adds the open effects.
		// Until 0.8 s the cage spins at 2000 degrees per second and cagefx grows by 5 per second,
		// reaching about 4 before it is reset to 0 and the monsters come out.
		cageopentime = 0.4f;
		opentime = 0.8f;
	}
	
	float cheerTime;

	public void toCheer ()
	{
		if (isOpen ()) {
			int num = Random.Range (0, 2);
			for (int i = 0; i < monsters.Length; i++) {
				monsters_ani [i].toCheer (num == 0 ? "cheer" : "cheer2");
			}
			cheerTime = 2f;
		} else {
			// A cage that is reserved but not yet open keeps its current animation.
			if (opening) {
				return;
			}
			for (int i = 0; i < monsters.Length; i++) {
				monsters_ani [i].toLaugh ();
			}
			cheerTime = 3f;
		}
		
		
	}
	
	public bool isOpen ()
	{
		return !cage.activeSelf;
	}
	
	public int getCageMonsterID ()
	{
		return monsterid;
	}
	
	void Update ()
	{
		if (cageopentime > 0) {
			cageopentime -= Time.deltaTime;
			if (cageopentime <= 0) {
				Cages.instacne.addOpenCageFX (this);
				cage.SetActive (false);
			}
		}
		if (opentime > 0) {
			opentime -= Time.deltaTime;
			transform.localEulerAngles += new Vector3 (0, 2000 * Time.deltaTime, 0);
			cagefx.transform.localScale += new Vector3 (5, 5, 5) * Time.deltaTime;
			if (opentime <= 0) {
				transform.localEulerAngles = lastLocalAngles;
				for (int i = 0; i < monsters.Length; i++) {
					monsters_ani [i].toOut ();
				}
				cagefx.transform.localScale = new Vector3 (0, 0, 0);
			}
		}
		
		int index = monsters_ani [monsterid].isAniOver ();
		if (index != -1) {
			// isAniOver returns -1 while nothing has finished. Otherwise a star effect always
			// spawns; index 0 adds a yeah effect one unit up, and index 1 adds it only when the
			// 0..99 roll is below 20, a 20 percent chance.
			Transform fx = (Transform)Instantiate (starfx);
			fx.position = transform.position;
			switch (index) {
			case 0:
				fx = (Transform)Instantiate (yeahfx);
				fx.position = transform.position + new Vector3 (0, 1, 0);
				break;
			case 1:
				int num = Random.Range (0, 100);
				if (num < 20) {
					fx = (Transform)Instantiate (yeahfx);
					fx.position = transform.position + new Vector3 (0, 1, 0);
				}
				break;
			}
		}
		
		// When cheerTime runs out, monsters go back to laughing if the cage is open, or crying if
		// it is closed.
		if (cheerTime > 0) {
			cheerTime -= Time.deltaTime;
			if (cheerTime <= 0) {
				if (isOpen()) {
					for (int i = 0; i < monsters.Length; i++) {
						monsters_ani [i].toLaugh ();
					}
				} else {
					for (int i = 0; i < monsters.Length; i++) {
						monsters_ani [i].toCry ();
					}
				}
			}
		}
		
		AnimatorStateInfo stateInfo = m_ani.GetCurrentAnimatorStateInfo (0);
		// The still and stop bools are cleared once their state is reached outside a transition,
		// so each acts as a one-shot trigger.
		if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.still") && !m_ani.IsInTransition (0)) {
			m_ani.SetBool ("still", false);
		} else if (stateInfo.nameHash == Animator.StringToHash ("Base Layer.stop") && !m_ani.IsInTransition (0)) {
			m_ani.SetBool ("stop", false);
		}
	}
	
	void toMoveHash (Vector3[] paths, bool isLookAtPaths, bool isorienttopath, string looptype)
	{
		Hashtable args = new Hashtable ();
		args.Add ("path", paths);
		args.Add ("easeType", iTweenNew.EaseType.linear);
		args.Add ("time", 0.5f);
		if (isLookAtPaths)
			args.Add ("looktarget", paths);
	
		args.Add ("movetopath", false);

		args.Add ("delay", 0);
		args.Add ("loopType", looptype);
		args.Add ("orienttopath", isorienttopath);
		iTweenNew.MoveTo (gameObject, args);
	}
}
