/*
 * Plays a one-shot push animation: toPush switches the Animator from still to push, and Update
 * switches it back once the push state on layer 0 is reached and no transition is running.
 */
using UnityEngine;

[AddComponentMenu("MyGame/Factorybg")]
public class Factorybg : MonoBehaviour {
	Animator ani;
	// Use this for initialization
	void Start () {
		ani = GetComponent<Animator>();

		ani.SetBool("still",true);
	}

	public void toPush(){
		ani.SetBool("still",false);
		ani.SetBool("push",true);
	}

	// Update is called once per frame
	void Update () {
		if(ani.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer.push")&& !ani.IsInTransition(0)){
			ani.SetBool("push",false);
			ani.SetBool("still",true);
		}
	}
}
