/*
 * Wraps one rotatable rank scene object. init(rotateX) sets its X rotation and stores it as the
 * pose reset returns to. toMove rotates it further while tempMoveRotX tracks the running angle,
 * and setShow toggles the object, calling AroundMove to show around it when id is 1.
 */
using UnityEngine;

[AddComponentMenu("MyGame/RankScene")]
public class RankScene : MonoBehaviour {
	
	public int id;
	public int buttonNum;
	
	private ParticleEmitter pe;
	private GameObject connection;
	
	[HideInInspector]
	public float tempMoveRotX;
	private float initialRotateX;
	private Vector3 initialRotate;
	// Use this for initialization
	void Start () {
	}
	
	public void init() {
	}
	
	public void init(float rotateX) {
		transform.eulerAngles = new Vector3(rotateX,0,0);
		tempMoveRotX = rotateX;
		initialRotateX = tempMoveRotX;
		initialRotate = transform.eulerAngles;
	}
	
	public void setConnectionShow(bool isb) {
	}
	
	public void setCanSee(bool isb) {
	}
	
	public void setShow(bool isShow) {
		gameObject.SetActive(isShow);
		if(id == 1 && isShow) {
			AroundMove.instance.toShow(transform,0);
		}
	}
	
	public bool isShow() {
		return gameObject.activeSelf;
	}
	
	public void toMove(float RotateX) {
		// tempMoveRotX adds up without wrapping, whereas eulerAngles reads back normalized.
		tempMoveRotX += RotateX;
		transform.Rotate(new Vector3(RotateX,0,0));
	}
	
	public void reset() {
		tempMoveRotX = initialRotateX;
		transform.eulerAngles = initialRotate;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
