/*
 * Shows sprites sp0 to sp4 one at a time, 0.1 s apart, with each one hiding the one before. It
 * then fades the last sprite and destroys the whole object.
 */
using UnityEngine;

public class RankingFX : MonoBehaviour 
{
	UISprite[] sp;

	float delay = 0;
	int flame = 0;
	int st = 0;
	// Use this for initialization
	void Start () {
		sp = new UISprite[5];
		for(int i = 0;i < sp.Length;i++)
		{
			sp[i] = transform.Find("sp"+i).GetComponent<UISprite>();
			sp[i].gameObject.SetActive(false);
		}
		st = 0;
	}
	
	// Update is called once per frame
	void Update () {
		delay -= Time.deltaTime;
		if(delay <= 0 && st == 0)
		{
			for(int i = 0;i < sp.Length;i++)
			{
				sp[i].gameObject.SetActive(false);
			}
			sp[flame].gameObject.SetActive(true);
			if(flame < sp.Length-1)
			{
				flame++;
				delay = 0.1f;
			}
			else
			{
				st = 1;
			}
		}
		if(st == 1)
		{
			// Alpha drops by 1 per second, so a fade from full alpha lasts about one second.
			sp[flame].alpha -= Time.deltaTime;
			if(sp[flame].alpha <= 0)
			{
				Object.Destroy(gameObject);
			}
		}

	}
}
