using UnityEngine;

/// <summary>
/// Item attachment point -- attaches the specified game object to its location when the associated slot is equipped.
/// This script should be attached to the game object you want to use as an attachment point, such as a hand joint.
/// Example-wise: place this script on the character's hand.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;
	
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to this attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the current prefab again returns the existing child. A different prefab destroys
		// the old child first, and null only clears it.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;

				Transform ct = mChild.transform;
				// The child snaps to the point with zero offset, identity local rotation and unit
				// scale.
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
