using UnityEngine;
using System.Collections;

[AddComponentMenu("MyGame/ProjectileTest")]
public class ProjectileTest : MonoBehaviour
{
	public Vector3 target;
	public float speed = 20.0f;
	float distanceToTarget;
	bool move = true;

	void Start ()
	{
		// Launch distance is fixed here and used to normalize the arc angle each frame.
		distanceToTarget = Vector3.Distance (transform.position, target);
		StartCoroutine (Shoot ());
	}

	// Transform the projectile
	IEnumerator Shoot ()
	{
		while (move) {
			Vector3 targetPos = target;
			transform.LookAt (targetPos);
		
			// Produce velocity falloff by using a normalized distance to the target
			// and using this to fall off the angle we're firing at
			float angle = Mathf.Min (1.0f, Vector3.Distance (transform.position, targetPos) / distanceToTarget) * 45.0f;			
			// The clamp caps the actual pitch at 42 degrees.
			transform.rotation *= Quaternion.Euler (Mathf.Clamp (-angle, -42.0f, 42.0f), 0, 0);
		
			// Transform the bullet along the z direction
			float currentDist = Vector3.Distance (transform.position, target);

			if (currentDist < 0.5f) {
				move = false;
			}
		
			// Step is capped at the remaining distance so it never overshoots the target.
			transform.Translate (Vector3.forward * Mathf.Min (speed * Time.deltaTime, currentDist));
			yield return null;
		}
	}
}
