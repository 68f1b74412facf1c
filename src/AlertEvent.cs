/*
 * Both click handlers destroy this game object, whatever the choice.
 */
using UnityEngine;

public class AlertEvent : MonoBehaviour
{
	public UIItemStorage storage;
	public int slot;

	public void OnYesClick()
	{
		Destroy(gameObject);
	}

	public void OnNoClick()
	{
		Destroy(gameObject);
	}
}
