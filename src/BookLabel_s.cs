/*
 * A book entry with an icon and a name. init records its category, index and unlock source, masks
 * it as "???" with the icon off while that source is locked, and leaves it inactive. The icon's
 * enabled flag then serves as the unlocked state for isOpen and toClick, toShow activates it only
 * on its own category page, and toReset undoes a click's offset.
 */
using UnityEngine;

public class BookLabel_s : MonoBehaviour {

	GameObject panel;

	bool isSelect = false;
	Vector3 lastPos;

    [HideInInspector]
    public int type_id;
    [HideInInspector]
    public int type;
    [HideInInspector]
    public int page;

    UILabel label_name = null;
    UILabel label_name_select = null;
    UILabel label_name_no = null;

    UISprite icon=null;

    int openid = -1;
    int p_type = -1;
    int p_type_id = -1;

    GameObject bookui =null;

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// An openid of 0 or more indexes GameManager.rankbuttons_st, and -2, -3 and -4 check
    /// isRankStarItemOpen[0], [1] and [2]. Any other negative value leaves the entry open.
    /// </summary>
    public void init(string name, int type, int type_id, int openid, int p_type, int p_type_id) {
        this.type = type;
        this.type_id = type_id;
        this.openid = openid;

        this.p_type = p_type;
        this.p_type_id = p_type_id;
        lastPos = transform.localPosition;

        icon = transform.Find("Panel/icon").GetComponent<UISprite>();
        // The same string serves as both the sprite name and the label text.
        icon.spriteName = name;

        label_name = transform.Find("Panel/name").GetComponent<UILabel>();
        label_name.text = name;
        label_name_select = transform.Find("Panel/nameSelected").GetComponent<UILabel>();
        label_name_select.text = name;
        label_name_select.enabled = false;
        label_name_no = transform.Find("Panel/name_no").GetComponent<UILabel>();
        label_name_no.text = name;
        label_name_no.enabled = false;

        if (openid >= 0) {
            if (GameManager.rankbuttons_st[openid] == Rankbutton.State.Locked
                    || GameManager.rankbuttons_st[openid] == Rankbutton.State.BossLocked) {
				// An entry with p_type or p_type_id set stays visible even while its rank button
				// is locked.
				if (p_type == -1 && p_type_id == -1) {
                    label_name.text = "???";
                    icon.enabled = false;
				}
			}
        }
        else {
	        switch(openid){
	        	case -2:
	        		if (!GameManager.isRankStarItemOpen [0]) {
	                    label_name.text = "???";
	                    icon.enabled = false;
					}
					break;
				case -3:
					if (!GameManager.isRankStarItemOpen [1]) {
	                    label_name.text = "???";
	                    icon.enabled = false;
					}
					break;
				case -4:
					if (!GameManager.isRankStarItemOpen [2]) {
	                    label_name.text = "???";
	                    icon.enabled = false;
					}
					break;
			}
        }

        panel = transform.Find("Panel").gameObject;

		gameObject.SetActive(false);
	}

	public bool isOpen(){
        return icon.enabled;
	}

	public bool isOpenInRank(int rankid){
        return (openid == rankid) && (GameManager.rankbuttons_st[rankid] == Rankbutton.State.Ranking || GameManager.rankbuttons_st[rankid] == Rankbutton.State.Ranked);
	}

	public void toShow(int type,int page){
        this.page = page;
        // Page p covers type_id 6(p-1) through 6p-1, so page 2 shows ids 6 to 11. Nothing here
        // hides a non-matching entry, so it is shown only if it was hidden beforehand, for example
        // with setShow(false).
        if (this.type == type && (type_id) < (6 * (page) ) && type_id >= (6 * (page - 1))) {
			gameObject.SetActive(true);
        }
	}

	public void setShow(bool isb){
		gameObject.SetActive(isb);
	}

	public void toClick(){

        // Locked entries, which have the icon off, ignore clicks. The isSelect guard keeps the
        // offset from stacking, and toReset restores lastPos.
        if (!icon.enabled) {
			return;
        }
        if (isSelect) {
            return;
        }
        isSelect = true;
        transform.localPosition += new Vector3(0.1f, 0.4f, 0f);

        label_name_select.enabled = true;
        label_name.enabled = false;
	}
    
	/// <summary>
	/// Unlike toClick, a locked entry still moves and counts as selected here. Only the label swap
	/// is skipped.
	/// </summary>
	public void toClick_stv(){
        if (isSelect) {
            return;
        }
        isSelect = true;
        transform.localPosition += new Vector3(0.1f, 0.4f, 0f);
        if (!icon.enabled) {
            return;
        }
        label_name_select.enabled = true;
        label_name.enabled = false;
	}
    
	public bool isSelected(){
		return isSelect;
	}

	public void toReset(){
		isSelect = false;
		transform.localPosition = lastPos;
        label_name_select.enabled = false;
        // While label_name_no is shown, the plain name stays hidden.
        if (label_name_no.enabled) {
            return;
        }
        label_name.enabled = true;
	}

	// Update is called once per frame
	void Update () {
	    
	}
}
