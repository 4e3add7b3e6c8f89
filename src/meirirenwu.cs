/*
 * Shows this panel through toShow and hides it after its close button is clicked: Update drives
 * the effect object each frame and deactivates the panel once its leave finishes.
 */
using UnityEngine;

public class meirirenwu : MonoBehaviour
{
	public static meirirenwu instance;

	private UniversalFormEffect ufe;
	private GameObject closeb;


	private void Awake ()
	{
		instance = this;
	}
	// Use this for initialization
	void Start ()
	{
		closeb = transform.Find ("closeb").gameObject;
		UIEventListener.Get (closeb).onClick = click_closeb;

		gameObject.SetActive (false);
	}
	public void toShow ()
	{
		// A fresh effect on each show, so the previous leave does not persist.
		ufe = new UniversalFormEffect (gameObject);
		gameObject.SetActive (true);
	}
	public bool isShow ()
	{
		return gameObject.activeSelf;
	}

	private void click_closeb (GameObject g)
	{
		ufe.toLeave ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (ufe != null) {
			ufe.update ();
			if (ufe.isLeaveOver ()) {
				gameObject.SetActive (false);
			}
		}
	}
}
