/*
 * Sets one log line's text and shows its shadow strip only on even indexes, so rows alternate in
 * shade.
 */
using UnityEngine;

public class LogItem : MonoBehaviour {
	public UILabel TxtLog;
	public GameObject SpShadow;

	public void SetData(int index, string content) {
		SpShadow.gameObject.SetActive(index % 2 == 0);
		TxtLog.text = content;
	}
}
