/*
 * Threshold marker on the cumulative bar: shows its value and turns on the full sprite once the
 * threshold is reached.
 */
using UnityEngine;
public class NewActivityRechargeHole : MonoBehaviour
{
	public UISprite full, empty;
	public UILabel valueTxt;

	public void Init(int value, bool isFull)
	{
		full.gameObject.SetActive(isFull);
		valueTxt.text = value.ToString();
	}
}
