/*
 * Exposes the last-awakened fog through a static field so other code can deactivate it.
 */
using UnityEngine;

//雾: 使用魔法道具时消散
public class Fog : MonoBehaviour {
	public static Fog instance;

	void Awake(){
		instance = this;
	}

	public void toDissipate(){
		gameObject.SetActive(false);
	}
}
