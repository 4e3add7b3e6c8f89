using UnityEngine;
using System.Collections;

/// <summary>
/// Starts a looping flight of this object along paths while the FlyInScene object is shown.
/// </summary>
public class AroundMove : MonoBehaviour
{
	public static AroundMove instance;
	public Transform[] paths;

	private Hashtable args;
	private GameObject paremtObj;
	private int type;
	private Transform trans_parent;

	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		// GameObject.Find only finds active objects, so FlyInScene must be active when the scene
		// loads; it is hidden right after.
		paremtObj = GameObject.Find ("FlyInScene");
		paremtObj.SetActive (false);
	}

	/// <summary>
	/// Called every frame while scene 1 is shown; the flight along paths starts once, when the
	/// object is turned on, and follows trans's rotation through toUpdateMove.
	/// </summary>
	public void toShow (Transform trans, int type)
	{
		this.type = type;
		trans_parent = trans;
		// The active flag makes the tween start once per showing; toNoShow clears it so the next
		// toShow restarts the flight.
		if (!paremtObj.activeSelf) {
			paremtObj.SetActive (true);
			toUpdateMove ();
		}
	}

	public void toNoShow ()
	{
		paremtObj.SetActive (false);
	}

	public void toUpdateMove ()
	{
		if (!paremtObj.activeSelf)
			return;
		// The tween moves this object, while the shown parent takes on trans's rotation.
		paremtObj.transform.eulerAngles = trans_parent.eulerAngles;
		Hashtable args = new Hashtable ();
		args.Add ("path", paths);
		args.Add ("easeType", iTweenNew.EaseType.linear);
		// With speed instead of time, the lap length follows the path length at 10 units per
		// second.
		args.Add ("speed", 10f);
		args.Add ("looktarget", paths);
		args.Add ("movetopath", true);
		args.Add ("loopType", "loop");
		args.Add ("orienttopath", true);
		iTweenNew.MoveTo (gameObject, args);
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
