/*
 * Fades the materials of children obj0 and obj1 from opaque to clear at sp alpha per second. init
 * must run first; update is a plain method, not a Unity message, and does nothing unless both
 * children were found.
 */
using UnityEngine;
public class MatAlpha : MonoBehaviour {
	float alpha;
	float sp;
	MeshRenderer mr0;
	MeshRenderer mr1;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void init(float sp) {
		this.sp = sp;
		Transform trans = transform.Find ("obj0");
		if (trans != null) {
			mr0 = trans.GetComponent<MeshRenderer> ();
		}
		Transform trans1 = transform.Find ("obj1");
		if (trans1 != null) {
			mr1 = trans1.GetComponent<MeshRenderer> ();
		}
		alpha = 1f;
	}

	public void update() {
		if (mr0 == null || mr1 == null) {
			return ;		
		}
		alpha = Mathf.MoveTowards (alpha,0f,sp*Time.deltaTime);
		Color color = mr0.material.color;
		color.a = alpha;
		mr0.material.color = color;
		color = mr1.material.color;
		color.a = alpha;
		mr1.material.color = color;
	}

	public bool isLeaved() {
		// MoveTowards lands exactly on 0, so this equality test does match.
		if (alpha == 0f) {
			return true;		
		}
		return false;
	}
}
