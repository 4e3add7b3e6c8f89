/*
 * Each frame turns the object to face the scene object named Main Camera, then tilts it by
 * localAngles degrees about x.
 */
using UnityEngine;
public class LookAtCamera : MonoBehaviour
{
	private void Start()
	{
		this.mainCamera = GameObject.Find ("Main Camera");
	}
	private void Update()
	{
		Vector3 position = this.mainCamera.transform.position;
		Vector3 eulerAngles = base.transform.eulerAngles;
		base.transform.LookAt (position);
		Vector3 eulerAngles2 = base.transform.eulerAngles;
		base.transform.eulerAngles = new Vector3 (eulerAngles2.x + this.localAngles, eulerAngles2.y, eulerAngles2.z);
	}
	public float localAngles;
	private GameObject mainCamera;
}
