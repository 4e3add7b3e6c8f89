/*
 * Copies the inspector speed onto the attached Animator once at startup.
 */
using UnityEngine;

public class AniSpeed : MonoBehaviour {

	private Animator ani;
	public float speed;

	void Start()
	{
		ani=GetComponent<Animator>();
		ani.speed=speed;
	}


	void Update()
	{
	}
}
