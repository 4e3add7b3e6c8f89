/*
 * Waits until this object's TweenPosition finishes, then, once only, adds a strength point if
 * below the maximum, updates the refill timer, resets it on reaching the maximum, and saves.
 */
using UnityEngine;

public class heartFx_add : MonoBehaviour {

	TweenPosition tp;
	bool isAdd;
	// Use this for initialization
	void Start () {
		tp = GetComponent<TweenPosition>();
		isAdd = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (!tp.enabled && isAdd) {
			if(GameManager.strength<GameManager.strengthMax)
			{
				GameManager.strength++;
				GameManager.upTiliMills(1);
				if(GameManager.strength>=GameManager.strengthMax)
				{
					GameManager.resTiliTime();
				}
				PlayerPrefs.SetInt("strength",GameManager.strength);
			}
			isAdd = false;
		}
	}
}
