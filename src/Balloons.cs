/*
 * Moves a balloon carrying a P_TanMuMao child from a start point to a target object, then keeps it
 * attached there. toMove places the balloon and starts an iTweenNew path with the walk trigger.
 * updateBalloons must be called each frame by another script, because Update is empty; it runs
 * state 0 (waiting for arrival) and state 1 (following the target). isStop reports state 1.
 */
using UnityEngine;
using System.Collections;

public class Balloons : MonoBehaviour
{
	
	private GameObject target;
	private Vector3 moveToPos;
	private GameObject P_Monkey;
	private Animator m_tanmumao;
	private int st;
	// Use this for initialization
	void Start ()
	{
		P_Monkey = transform.Find ("P_TanMuMao").gameObject;
	}
	
	public void toMove (Vector3 pos, GameObject target, float moveTime)
	{
		st = 0;
		this.target = target;
		transform.position = pos + new Vector3 (0, 0.1f, -0.5f);
		
		// Both ends use the same offset, so a balloon started on its target gets no tween; the
		// next updateBalloons sees distance 0 and switches to state 1 at once.
		moveToPos = target.transform.position + new Vector3 (0, .1f, -0.5f);
		if (pos != target.transform.position) {
			Vector3[] paths = new Vector3[]{ transform.position, moveToPos };
			toMoveHash (paths, moveTime, true, true, "none");
		}
	}
	
	public void updateBalloons ()
	{
		if (P_Monkey == null) {
			P_Monkey = transform.Find ("P_TanMuMao").gameObject;
		}
		switch (st) {
		case 0:
			P_Monkey.transform.localEulerAngles = new Vector3 (0, 0, 0);
			if (Vector3.Distance (transform.position, moveToPos) < 0.05f) {
				if (m_tanmumao == null) {
					m_tanmumao = P_Monkey.GetComponentInChildren<Animator> ();
				}
				m_tanmumao.SetTrigger ("daiji");
				iTweenNew.Stop (gameObject);
				transform.position = moveToPos;
				st = 1;
			}
			break;
		case 1:
			transform.position = target.transform.position + new Vector3 (0, 0.1f, -0.5f);
			transform.eulerAngles = target.transform.eulerAngles;
			// Visibility mirrors the active state of the target's parent.
			gameObject.SetActive (target.gameObject.transform.parent.gameObject.activeSelf);
			P_Monkey.transform.localEulerAngles = new Vector3 (0, 180, 0);
			break;
		}
	}
	
	private void toMoveHash (Vector3[] paths, float time, bool isLookAtPaths, bool isorienttopath, string looptype)
	{
		if (m_tanmumao == null) {
			m_tanmumao = transform.Find ("P_TanMuMao").GetComponentInChildren<Animator> ();
		}
		m_tanmumao.SetTrigger ("zou");
		Hashtable args = new Hashtable ();
		args.Add ("path", paths);
		args.Add ("easeType", iTweenNew.EaseType.linear);
		args.Add ("time", time);
		args.Add ("movetopath", false);

		args.Add ("delay", 0);
		args.Add ("loopType", looptype);
		iTweenNew.MoveTo (gameObject, args);
	}
	
	public bool isStop ()
	{
		return st == 1;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
