/*
 * Holds one item bar on the ready panel. init sets the icon, the title child, and either the price
 * in gold or the owned count in green, then places the bar and clears its selection and highlight.
 * GameReady reads the price, id and selection, applies discounts, and toggles selection through
 * toSelect and toReset.
 */
using UnityEngine;
/// <summary>
/// 游戏准备界面的道具类
/// </summary>
public class GameReadyItem : MonoBehaviour {

	private int gold;//金币
	private int id;//道具ID
	private bool isSelected;//是否被选择
	private GameObject select;//道具被选中时显示
	private UILabel ui_gold;//金币的显示
	private GameObject tips_di;//游戏准备界面关卡提示道具的底图
	
	void Start () {

	}
	/// <summary>
	/// 初始化道具条
	/// </summary>
	/// <param name="s_type">道具ICON</param>
	/// <param name="s_title">道具称号</param>
	/// <param name="gold">道具价格</param>
	/// <param name="pos">预设道具条位置</param>
	/// <param name="id">ID</param>
	private GameObject goldicon,numicon;
	public void init(string s_type, string s_title, int gold, Vector3 pos, int id){
		// isb is true when the player owns none of this item. It shows the gold icon, and
		// otherwise the count icon.
		bool isb = GameReady.instance.getUseItemNum(id) > 0?false:true;
		UISprite icon = transform.Find("icon").GetComponent<UISprite>();
		goldicon = transform.Find("goldicon").gameObject;
		goldicon.SetActive(isb);
		numicon = transform.Find("numicon").gameObject;
		numicon.SetActive(!isb);
		icon.spriteName = s_type;
		Transform[] titles=new Transform[6];
		for (int i = 0; i < titles.Length; i++) {
			titles[i] = transform.Find("title"+i);
			if(titles[i] != null){
			titles[i].gameObject.SetActive(false);
			}
		}
		// Only title children 0 to 5 exist, so an id outside that range or a missing child leaves
		// every title hidden.
		if(id <= titles.Length-1 && titles[id] != null){
			titles[id].gameObject.SetActive(true);
		}
		ui_gold = transform.Find("gold").GetComponent<UILabel>();
		ui_gold.text = gold + "";
		if(!isb){
			ui_gold.color = Color.green;
		}
		this.gold = gold;
		transform.localPosition = pos;
		transform.localScale = new Vector3(1, 1, 1);
		this.id = id;
		isSelected = false;
		select = transform.Find("select").gameObject;
		select.SetActive(false);
		tips_di = transform.Find("di").gameObject;
		tips_di.SetActive(false);
	}
	public void setRebateShow(){
		tips_di.SetActive(true);
	}
	//价格打八折
	public void setRebate(){
		// Truncates to an int, e.g. 35 becomes 28. Each call applies another 20% off the current
		// price.
		gold = (int)(gold*0.8f);
		ui_gold.text = gold + "";
	}
	public int getUseGold(){
		return gold;
	}
	public int getID(){
		return id;
	}
	public bool isSelect(){
		return isSelected;
	}
	public void toSelect(){
		// A bar showing the highlight base cannot be selected, so the tips copy never enters a
		// selection.
		if(tips_di.activeSelf){return;}
		isSelected = true;
		select.SetActive(isSelected);
	}
	public bool isTipsDi(){
		return tips_di.activeSelf;
	}
	public void toReset(){
		isSelected = false;
		select.SetActive(isSelected);
	}
	void Update () {
	
	}
}
