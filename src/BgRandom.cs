using UnityEngine;

public class BgRandom : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Int Range excludes the upper bound, so only sprites 1, 2 and 3 are chosen.
		string tmp_name = "UI/GameScene/" + Random.Range (1, 4);
		this.GetComponent<UnityEngine.UI.Image> ().sprite = Resources.Load<Sprite> (tmp_name);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
