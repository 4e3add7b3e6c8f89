/*
 * Waits for the attached frame animation to finish, then reloads the current level when st is 1 or
 * loads the select scene when st is 2, and destroys its own object.
 */
using UnityEngine;


[AddComponentMenu("MyGame/GameUi/tilifx")]
public class tilifx : MonoBehaviour {
	private NGUI_FrameAnimation ani;
	[HideInInspector]
	public int st;
	// Use this for initialization
	void Start () {
		ani=this.GetComponent<NGUI_FrameAnimation>();
	}
	
	// Update is called once per frame
	void Update () {
		if(ani.isFrameOver()){
			switch(st){
			case 1:
				Application.LoadLevelAsync(Application.loadedLevelName);
				break;
			case 2:
				Application.LoadLevelAsync("newSelecthurdles");
				break;
			}
			Destroy(this.gameObject);
		}
	}
}
