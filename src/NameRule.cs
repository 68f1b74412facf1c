/*
 * On Awake, fetches the child UILabel named "name" into a private field.
 */
using UnityEngine;

public class NameRule : MonoBehaviour {
	UILabel _txtName;
	void Awake(){
		_txtName = UIUtil.GetChildByName<UILabel>(gameObject, "name");
	}
}
