/*
 * Scrolls this renderer's main texture offset with a phase counter, aa, that goes from 0 toward 1
 * and then wraps. Update advances it by speed per second when isAuto is set; the overloads can
 * also advance it from outside.
 */
using UnityEngine;

[AddComponentMenu("MyGame/Text/TurnMaterialOffset")]
public class TurnMaterialOffset : MonoBehaviour
{
	static public TurnMaterialOffset instance;
	
	private float aa=0;
	public bool isAuto=false;
	public bool isX = false;
	public bool isY = false;
	public float speed=1;
	
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isAuto)
		{
			move(speed);
		}
	}
	
	
	public void move(float sp)
	{
		aa +=sp*Time.deltaTime;
		// The wrap resets to 0 rather than subtracting 1, so a phase of 0.95 plus 0.1 becomes 0,
		// not 0.05.
		if(aa>=1)
		{
			aa=0;
		}
		Vector2 pp=new Vector2(0,0);
		if(isX)
		{
			pp=new Vector2(aa,0);
		}
		// When both isX and isY are set, the Y offset overwrites the X one.
		if(isY)
		{
			pp=new Vector2(0,aa);
		}
		gameObject.renderer.material.mainTextureOffset=pp;
		
	}
	
	/// <summary>
	/// Adds sp as it is, not scaled by deltaTime, and uses the isX and isY parameters instead of
	/// the fields.
	/// </summary>
	public void move(float sp,bool isX,bool isY)
	{
		aa +=sp;
		if(aa>=1)
		{
			aa=0;
		}
		Vector2 pp=new Vector2(0,0);
		if(isX)
		{
			pp=new Vector2(aa,0);
		}
		if(isY)
		{
			pp=new Vector2(0,aa);
		}
		gameObject.renderer.material.mainTextureOffset=pp;
		
	}
}
