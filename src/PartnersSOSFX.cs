/*
 * Shows one of two child effects, "obj0" or "obj1", at random and hides the other. After 2 seconds
 * it fades that child's material alpha and destroys itself when the alpha reaches zero.
 */
using UnityEngine;

public class PartnersSOSFX : MonoBehaviour {
	private GameObject[] obj;
	private float delay;
	private int id;
	void Start () {
		obj=new GameObject[2];
		for (int i=0;i<obj.Length;i++)
		{
			obj[i]=transform.Find("obj"+i).gameObject;
			obj[i].SetActive(false);
		}
		// The integer Random.Range excludes its upper bound, giving 0 or 1.
		id=Random.Range(0,obj.Length);
		obj[id].SetActive(true);
		delay=2.0f;
	}	
	void Update () {
		delay-=Time.deltaTime;
		if (delay<=0)
		{
			Color cl=obj[id].renderer.material.color;
			// Alpha drops 1 per second, so a fully opaque effect fades in about one second.
			cl.a-=Time.deltaTime;
			obj[id].renderer.material.color = cl;
			if (cl.a<=0)
			{
				Destroy(gameObject);
			}
		}
	}
}
