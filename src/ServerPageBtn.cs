/*
 * Page button whose label and selected setters both redraw it. Selected uses sprite D_anniu02 and
 * unselected uses D_anniu01, each with its own label and outline colors.
 */
using UnityEngine;

public class ServerPageBtn : MonoBehaviour {
	public UILabel uLabel;
	public UIButton uBtn;
	public int page;

	string _label;
	public string label{
		get{
			return _label;
		}
		set{
			_label = value;
			UpdateBtnState();
		}
	}

	bool _selected;
	public bool selected{
		get{
			return _selected;
		}
		set{
			_selected = value;
			UpdateBtnState();
		}
	}

	void UpdateBtnState(){
		if (_selected)
		{
			uBtn.normalSprite = "D_anniu02";
			// The label text is wrapped in NGUI color markup only here, so the stored label stays
			// unformatted.
			uLabel.text = "[FEE5C6]" + label + "[-]";
			uLabel.effectColor = new Color32 (151, 88, 0, 255);
		}
		else
		{
			uBtn.normalSprite = "D_anniu01";
			uLabel.text = "[AFBDE0]" + label + "[-]";		
			uLabel.effectColor = new Color32 (46, 75, 142, 255);		
		}
	}
}
