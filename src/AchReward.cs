/*
 * Drives one achievement reward slot in the UI. init caches the slot's child sprites and label and
 * stores the target count; init must run before updateRate, which uses those references.
 * updateRate adds progress, caps it at the target, fills the bar, and brightens the icons once the
 * slot is full. achReward claims the reward only when progress is full and unclaimed: it marks
 * Achievement.isRewarded, saves that to PlayerPrefs and spawns a notice prefab under the
 * Achievement UI.
 */
using UnityEngine;

[AddComponentMenu("MyGame/GameInterface/AchReward")]
public class AchReward : MonoBehaviour {
	/// <summary>
	/// Running progress total, summed over updateRate calls and capped at maxRate.
	/// </summary>
	private int rate;
	private int maxRate;

	private UISprite ui_rate;
	private UISprite sp_clock;
	private UISprite sp_gold;
	private UILabel label_num;

	/// <summary>
	/// Chooses the icon: 0 shows the gold sprite, any other value shows the clock.
	/// </summary>
	private int type;	//0 sp_gold 1 sp_clock
	private int num;
	private int index;

	public Transform trans_notice;// flyshow 文字提示

	// Use this for initialization
	void Start () {
	}
	void achRewardonClick(GameObject g)
	{

	}
	
	public void achReward()		// 奖励
	{
		// Progress must equal maxRate, which updateRate guarantees once the total reaches or
		// passes it; the isRewarded check stops a second claim.
		if(rate == maxRate && Achievement.isRewarded[index] == false)
		{
			label_num.text = "已领取";
			ui_rate.enabled = false;
			Transform obj_trans = (Transform)GameObject.Instantiate(trans_notice);
			// The notice is parented under a fixed scene path, so that path must exist when this
			// runs.
			obj_trans.parent = GameObject.Find("UI Root (2D)/Camera/Anchor/Achievement").transform;


			Notice n = obj_trans.GetComponent<Notice>();
			
			Achievement.isRewarded[index] = true;
			// Stored as the bool's string, e.g. key "achisRewarded3" with value "True" for index
			// 3.
			PlayerPrefs.SetString("achisRewarded"+index, Achievement.isRewarded[index].ToString());
		}	
	}
	public void init(int maxRate)
	{
		UIEventListener.Get(gameObject).onClick = achRewardonClick;
		ui_rate = transform.Find("Background").GetComponent<UISprite>();
		ui_rate.fillAmount = 0;
		this.maxRate = maxRate;
		
		sp_gold = transform.Find("gold").GetComponent<UISprite>();
		sp_clock = transform.Find("clock").GetComponent<UISprite>();
		label_num = transform.Find("num").GetComponent<UILabel>();
	}

	/// <summary>
	/// Sets red, green and blue to the same value and keeps alpha, so 0.5 greys the sprite and 1
	/// restores full colour.
	/// </summary>
	private void setSpColor(UISprite sprite, float rate)
	{
		Color color = sprite.color;
		color.r = rate;
		color.g = rate;
		color.b = rate;

		sprite.color = color;
	}
	private void setLabelColor(UILabel label, float rate)
	{
		Color color = label.color;
		color.r = rate;
		color.g = rate;
		color.b = rate;
		
		label.color = color;
	}
	public void updateRate(int rate, int type, int num, int index)
	{
		this.index = index;
		this.type = type;
		this.num = num;
		if(type == 0)
		{
			sp_gold.enabled = true;
			sp_clock.enabled = false;
		}
		else
		{
			sp_gold.enabled = false;
			sp_clock.enabled = true;
		}
		// Every call first dims both icons and the label, then restores them below only if the
		// slot is full.
		setSpColor(sp_clock, 0.5f);
		setSpColor(sp_gold, 0.5f);
		setLabelColor(label_num, 0.5f);
		// Accumulates rather than replaces: with maxRate 10, calls passing 4 and then 7 give 11,
		// which is capped to 10.
		this.rate += rate;
		
		if(this.rate >= maxRate)
		{
			this.rate = maxRate;
			setSpColor(sp_clock, 1f);
			setSpColor(sp_gold, 1f);
			setLabelColor(label_num, 1f);
		}
		// Fill fraction of the bar, e.g. rate 4 of maxRate 10 gives 0.4.
		ui_rate.fillAmount = this.rate*1.0f/maxRate*1.0f;
		label_num.text = "x" + num;
		// An already claimed slot overrides the count text and hides the bar, whatever the
		// progress.
		if(Achievement.isRewarded[index])
		{
			label_num.text = "已领取";
			ui_rate.enabled = false;
		}
	}
	// Update is called once per frame
	void Update () {
	}
}
