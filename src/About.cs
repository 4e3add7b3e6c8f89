/*
 * Popup that starts hidden, opens through toShow with a scaling effect, and closes through the
 * close button or Escape. Update runs the effect and hides the object once its leave animation has
 * finished.
 */
using UnityEngine;

public class About : MonoBehaviour {
	public static About instance;
	/// <summary>
	/// Built fresh on each toShow; Update does nothing while this is still null.
	/// </summary>
	UniversalScale usSet;
	GameObject closeb;      //关闭提示窗口按钮

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {
		closeb = transform.Find("closeb").gameObject;
		UIEventListener.Get(closeb).onClick = click_closeb;
		gameObject.SetActive(false);
	}

	void click_closeb(GameObject g){
		usSet.toLeave();
	}

	public bool isShow(){
		return gameObject.activeSelf;
	}

	public void toShow(){
		gameObject.SetActive(true);
		usSet = new UniversalScale(gameObject.transform,1.2f,0,1,1,5);
	}

	void Update () {
		if(usSet!=null){
			usSet.upDateScale();
			if(usSet.isLeaveOver()){
				gameObject.SetActive(false);
			}
			if(Input.GetKeyDown(KeyCode.Escape)){
				usSet.toLeave();
			}
		}
	}
}
