/*
 * Always-visible star panel. Start caches the three stars and labels and keeps the object active
 * only when GameManager.isSmartTV is set. Update refills them from RankData every frame, and
 * toShow does nothing.
 */
using UnityEngine;

public class Stv_StarExplanation : MonoBehaviour 
{
	public static Stv_StarExplanation instance;
	
	UISprite[] star;
	UILabel[] star_rate;
	UILabel[] star_text;
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
		star = new UISprite[3];
		star_rate = new UILabel[3];
		star_text = new UILabel[3];
		for(int i  = 0;i < star.Length;i++)
		{
			star[i] = transform.Find("panel/star"+i).GetComponent<UISprite>();
			star[i].fillAmount = 0;
			star_rate[i] = transform.Find("panel/star_rate"+i).GetComponent<UILabel>();
			star_text[i] = transform.Find("panel/star_text"+i).GetComponent<UILabel>();
		}
		if(GameManager.isSmartTV)
		{
			gameObject.SetActive(true);
		}
		else{
			gameObject.SetActive(false);
		}
	}
	public void toShow()
	{

	}
	public bool isShow()
	{
		return gameObject.activeSelf;
	}
	// Update is called once per frame
	void Update () {
		// Refilling every frame keeps the panel in step with RankData without any show call. Unity
		// calls Update only while the object is active.
		for(int i  = 0;i < star.Length;i++)
		{
			float rt=1f*RankData.c_stars[i].rate;
			float ct = RankData.c_stars[i].num*1f;
			star[i].fillAmount = rt/ct;
			star_rate[i].text = ""+rt;
			star_text[i].text = RankData.c_stars[i].text;
		}
	}
}
