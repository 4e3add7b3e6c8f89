/*
 * A selectable name tab. init fills its labels and hides it, toClick raises and enlarges it and
 * shows the selected label, and toReset returns it to the position, scale and label that init
 * saved. init must run before the other two.
 */
using UnityEngine;

public class BookLabel_b : MonoBehaviour {

	GameObject panel;

	bool isSelect = false;
	Vector3 lastPos;
	Vector3 lastScale;

    UILabel label_name = null;
    UILabel label_name_select = null;
    UILabel label_name_no = null;

    [HideInInspector]
	public int type;
	
	// Use this for initialization
	void Start () {
	}

    public void init(string name, int type) {
        this.type = type;
        // Saved once here so toReset can undo the click offset. Calling init again after a click
        // would save the shifted pose instead.
        lastPos = transform.localPosition;
		
		lastScale = transform.localScale;

        label_name = transform.Find("Panel/name").GetComponent<UILabel>();
        label_name.text = name;
        label_name_select = transform.Find("Panel/nameSelected").GetComponent<UILabel>();
        label_name_select.text = name;
        label_name_select.enabled = false;
        label_name_no = transform.Find("Panel/name_no").GetComponent<UILabel>();
        label_name_no.text = name;
        label_name_no.enabled = false;

        setPanelShow(false);
	}

	public void setPanelShow(bool isb){
		gameObject.SetActive(isb);
	}

	public void toClick(){
		// This guard keeps the 0.05 z-offset and 1.1 scale from stacking. Two clicks still give
		// scale 1.1, not 1.21.
		if(isSelect) return;
		isSelect = true;
		transform.localPosition += new Vector3(0,0,0.05f);
		transform.localScale *= 1.1f;

        label_name_select.enabled = true;
        label_name.enabled = false;
	}
    
	public bool isSelected(){
		return isSelect;
	}

	public void toReset(){
		isSelect = false;
		transform.localPosition = lastPos;
		transform.localScale = lastScale;

        label_name_select.enabled = false;
        label_name.enabled = true;
	}

	// Update is called once per frame
	void Update () {
	    
	}
}
