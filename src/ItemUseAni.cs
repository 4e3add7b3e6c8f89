/*
 * At start, adds a ping-pong position tween that moves the object 0.1 along local z and back, 2
 * seconds each way, after a random delay of up to one second.
 */
using UnityEngine;

public class ItemUseAni : MonoBehaviour {
	private Animator m_ani;
	private float cheerTime;
	private int st;
	// Use this for initialization
	void Awake () {

	}
	
	void Start () {
		Vector3 tempPos = transform.localPosition;
		TweenPosition tween = gameObject.AddComponent<TweenPosition>();
		transform.localPosition = tempPos;
		tween.from = tempPos;
		tween.to = new Vector3(tempPos.x , tempPos.y , tempPos.z + 0.1f);
		tween.delay = Random.Range(0.0f , 1f);
	    tween.style = UITweener.Style.PingPong;  
        tween.duration = 2.0f;  
	}
	
    public void toWin()
    {
    }
    public void toCheer()
    {
    }

	// Update is called once per frame
	void Update () {
	
	}
}
