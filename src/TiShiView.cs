/*
 * Prompt view with one or two buttons, a message in one of three labels, and an optional counter
 * kept between 1 and nMaxNum. Callers set the handlers with setEvent and the layout with
 * setBtName, then read the chosen count with getCurNum.
 */
using PrireLin;
using UnityEngine;

public class TiShiView : UIViewBase
{
	public UILabel nDec0;
	public UILabel nDec1;
	public UILabel nDec2;
	public UILabel nBtOneDec;
	public UILabel nBtTwoDec;
	public UIButton nBtOne;
	public UIButton nBtTwo;

	public GameObject nOnePos;
	public GameObject nTwoPos;

	public GameObject nTypePlane;

	public UILabel nNum;

	private int nCurNum = 1;

	private int nMaxNum = 0;

	public UILabel nTiaoChi;

	//精力提示界面所需要的精力
	public UILabel nTiLi;

	public GameObject nIcon;

	public string nDataEx = string.Empty;


	public int getCurNum()
	{
		return nCurNum;
	}

	public void ClickAdd()
	{
		++nCurNum;
		UpdateLab();
	}

	public void ClickJian()
	{
		--nCurNum;
		UpdateLab();
	}

	/// <summary>
	/// Clamps the counter, checking the upper bound first. For example, with max 5, 6 becomes 5 and
	/// 0 becomes 1. With max 0 any value becomes 0, because the first branch wins.
	/// </summary>
	private void UpdateLab()
	{
		if (nCurNum >= nMaxNum)
		{
			nCurNum = nMaxNum;
		} 
		else if (nCurNum <= 1)
		{
			nCurNum = 1;
		}
		nNum.text = nCurNum.ToString();
	}

	public void closeMySelf()
	{
		this.gameObject.SetActive(false);
	}

	public void setEvent(UIEventListener.VoidDelegate one, UIEventListener.VoidDelegate two)
	{
		Pool.GetComponent<UIEventListener>(nBtOne).onClick = one;
		Pool.GetComponent<UIEventListener>(nBtTwo).onClick = two;
	}

	/// <summary>
	/// Clears all three labels, then writes dec into the one picked by type; any other type leaves
	/// all three empty.
	/// </summary>
	public void setDec(string dec, int type=0, int color=0)
	{
		nDec0.text = string.Empty;
		nDec1.text = string.Empty;
		nDec2.text = string.Empty;
		if(type == 0)
			nDec0.text = dec;
		else if(type == 1)
			nDec1.text = dec;
		else if(type == 2)
			nDec2.text = dec;
	}

	/// <summary>
	/// One-button layout. It calls the two-button overload first, which shows button two and moves
	/// button one; it then moves button one to nOnePos and hides button two, so this order must be
	/// kept.
	/// </summary>
	public void setBtName(string one, int type=0, int maxNum=0, int curNum=1)
    {
		setBtName(one, string.Empty, type, maxNum, curNum);
		nBtOne.gameObject.transform.localPosition = nOnePos.transform.localPosition;
		nBtTwo.gameObject.SetActive(false);
    }

	void OnDisable()
	{
		nIcon.SetActive(false);
	}

	/// <summary>
	/// Button one goes to nTwoPos next to button two. The counter panel shows only for type 1, and
	/// the current count is clamped through UpdateLab.
	/// </summary>
	public void setBtName(string one, string two, int type=0, int maxNum=0, int curNum=1, string ci="", string tiLi="")
	{
		nBtOne.gameObject.transform.localPosition = nTwoPos.transform.localPosition;
		nBtTwo.gameObject.SetActive(true);


		nBtOneDec.text = one;
		nBtTwoDec.text = two;
		nMaxNum = maxNum;

		nTypePlane.gameObject.SetActive(type==1);
		nCurNum = curNum;
		UpdateLab();

		nTiaoChi.text = ci;
		nTiLi.text = tiLi;
	}
}
