/*
 * Drives one sprite as either an achievement badge or its background. For the achb kind, the
 * sprite's fill shows accumulated progress.
 */
using UnityEngine;

[AddComponentMenu("MyGame/GameInterface/Achievementb")]
public class Achievementb : MonoBehaviour 
{
	public enum Type
	{
		achb,
		achb_bg
	}

	public Type			m_type;
	[HideInInspector]
	public		int		rate					= 0;
	[HideInInspector]
	public		int		maxRate					= 0;
	private     UISprite ach                        = null;
	[HideInInspector]
	public     string      achname;
	[HideInInspector]
	public     string      achtext;

	// Use this for initialization
	void Start () 
	{
	}

	public void initAchievementb(string name, string text, Type m_type, int maxRate)
	{
		 ach				= transform.GetComponent<UISprite>();
		achname = ach.spriteName	= name;
		achtext				= text;
		this.m_type				= m_type;
		this.maxRate			= maxRate;

		if (this.m_type == Type.achb)
		{
			ach.fillAmount		= 0;
		}
	}

	public void updateRate(int rate)
	{
		// Accumulates progress for achb only, capped at maxRate: with maxRate 5, adding 2 and then
		// 4 gives 5 and fill 1. initAchievementb must run first, since it sets the sprite.
		if (m_type == Type.achb)
		{
			this.rate			+= rate;
			if (this.rate > maxRate)
				this.rate = maxRate;

			ach.fillAmount			= this.rate / (maxRate * 1f)  * 1f;
		}
	}

	public bool isComplete()
	{
		// The achb_bg kind never changes rate, so it counts as complete only when maxRate is 0.
		return rate == maxRate;
	}

	// Update is called once per frame
	void Update () 
	{

	}
}
