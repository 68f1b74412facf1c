/*
 * A ranking selector button: setInfo stores an id and label text, and a click passes that id to
 * BillboardPanel.ClickPaiHang.
 */
using UnityEngine;

public class BillBoardSelectBT : MonoBehaviour 
{
	public UILabel nName;
	
	public BillboardPanel nBillboardPanel;
	private int mKeyInfo = 1;
	
	public void setInfo(int id,string name)
	{
		mKeyInfo = id;
		nName.text = name;
	} 
	public void setA(float o)
	{
		nName.alpha = o;
	}
	
	void OnClick()
	{
		nBillboardPanel.ClickPaiHang(mKeyInfo);
	}
}
