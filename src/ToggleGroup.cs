/*
 * Turns the child UIToggles, in the order found at Awake, into a counter: ActiveTog(num) switches
 * the first num on and the rest off, so num 2 with five toggles lights the first two and 0 or less
 * clears all.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class ToggleGroup : MonoBehaviour {
	private UIToggle[] toggroup;

	void Awake()
	{
		toggroup = gameObject.GetComponentsInChildren<UIToggle>();
	}
	
	public void ActiveTog(int num)
	{
		for (int i = 0; i < toggroup.Length; i++) 
		{
			if (i < num)
			{
				toggroup[i].value = true;
			}
			else
			{
				toggroup[i].value = false;
			}
		}
	}
}
