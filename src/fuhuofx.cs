using UnityEngine;

/// <summary>
/// A one-shot effect that destroys its own object two seconds after it starts.
/// </summary>
[AddComponentMenu("MyGame/GameUi/fuhuofx")]
public class fuhuofx : MonoBehaviour {
	public static fuhuofx instance;
	
	float time;
	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		time = 2f;
	}
	
	public bool isShow()
	{
		return gameObject.activeSelf;
	}

	// Update is called once per frame
	void Update ()
	{
		time -= Time.deltaTime;
		if (time < 0) {
			GameObject.Destroy(gameObject);
		}
	}
}
