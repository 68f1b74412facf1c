using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvGameItem.Slot	slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attachment a new child using the specified prefab object.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the same prefab again returns the existing child without re-instantiating it.
		// A null prefab destroys the current child.
		if (mPrefab != prefab )
		{
			mPrefab = prefab;

			// Destroy the previous child
			if (mChild != null) Destroy(mChild);

			// If we have a new prefab, instantiate it and attach it
			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform ct = mChild.transform;
				// Local values are reset after parenting so the child sits exactly at this point,
				// whatever the parent's scale.
				ct.parent = t;
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
