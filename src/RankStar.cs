using UnityEngine;

public class RankStar : MonoBehaviour {
	private GameObject light;
	private GameObject black;
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Must run before setStar, which uses the cached children found here.
	/// </summary>
	public void init(){
		light=transform.Find("light").gameObject;
		light.SetActive(false);
		black=transform.Find("black").gameObject;
		black.SetActive(true);	
	}
	
	/// <summary>
	/// Exactly one of the lit and unlit children is visible at a time.
	/// </summary>
	public void setStar(bool isShow){
		light.SetActive(isShow);
		black.SetActive(!isShow);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
