/*
 * Removes a scale pop effect after its TweenScale finishes. toShow, which must run before the
 * first Update, sets the tween delay and a 1.5 second linger.
 */
using UnityEngine;

[AddComponentMenu("MyGame/GameInterface/Achfx")]
public class Achfx : MonoBehaviour {
	private TweenScale tween;
	private float time;
	// Use this for initialization
	void Start () {
	
	}
	
	public void toShow(float delay) {
		tween = GetComponent<TweenScale>();
		time = 1.5f;
		tween.delay = delay;
	}
	// Update is called once per frame
	void Update () {
		// Destruction waits until the tween disables itself; a won game skips the linger.
		if (!tween.enabled)
		{
			if(GameManager.instance.isGameWin)
			{
				Destroy(gameObject);				
			}
			time-=Time.deltaTime;
			if (time<0)
			{
				Destroy(gameObject);
			}
		}
	
	}
}
