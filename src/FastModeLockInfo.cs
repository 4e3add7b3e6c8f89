/*
 * Popup that shows one of two child panels with a number on its label. toShow picks the panel and
 * sets the text. Update runs the form effect and hides the popup when its leave ends.
 */
using UnityEngine;

public class FastModeLockInfo : MonoBehaviour {
	public static FastModeLockInfo instance;
	GameObject[] panel;
	GameObject closeb;
	UniversalFormEffect ufe;

	void Awake() {
        instance = this;
    }

	// Use this for initialization
	void Start () {
		panel = new GameObject[2];
		for(int i=0;i<panel.Length;i++){
			panel[i] = transform.Find("panel"+i).gameObject;
			panel[i].SetActive(false);
		}
		closeb = transform.Find("closeb").gameObject;
		UIEventListener.Get(closeb).onClick = click_closeb;
		gameObject.SetActive(false);
	
	}
	
	void click_closeb(GameObject g){
		ufe.toLeave();
	}

	/// <summary>
	/// id selects panel0 or panel1 and must be 0 or 1, since other values throw. num is written
	/// into that panel's num label, so 5 becomes "5".
	/// </summary>
	public void toShow(int id,int num){
		gameObject.SetActive(true);
		ufe = new UniversalFormEffect(gameObject);
		// Every panel is hidden first so only the chosen one is visible.
		for(int i=0;i<panel.Length;i++){
			panel[i].SetActive(false);
		}
		panel[id].SetActive(true);
		UILabel uil = panel[id].transform.Find("num").GetComponent<UILabel>();
		uil.text = string.Empty+num;
	}

	public bool isShow(){
		return gameObject.activeSelf;
	}
	
	// Update is called once per frame
	void Update () {
		if(ufe!=null){
			ufe.update();
			if(ufe.isLeaveOver()){
				gameObject.SetActive(false);
			}
		}
	}
}
