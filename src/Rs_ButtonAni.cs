using UnityEngine;

public class Rs_ButtonAni : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
		Vector3 vec = transform.localPosition;
		// Bobs 20 units upward and back; the random 1.5 to 2 second duration keeps buttons out of
		// step.
		Vector3 vec2 = new Vector3(vec.x,vec.y+20,vec.z);

		gameObject.AddComponent<TweenPosition>();
		TweenPosition tp2 = GetComponent<TweenPosition>(); 
		tp2.from = vec;
		tp2.to = vec2;
		tp2.duration = Random.Range(1.5f,2);
		tp2.style = UITweener.Style.PingPong;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
