/*
 * Chapter button. setXingNum writes the chapter label and star counts. A locked chapter turns gray
 * and black with the mask hidden, and an unlocked one gets bright colours with the mask shown.
 * setMask uses the black star colour as the lock flag, so it never shows the mask on a locked
 * chapter.
 */
using UnityEngine;


/// <summary>
/// BT章数
/// </summary>
public class ChaptersBT : UIViewBase
{
	public UILabel XingNumUI;
	public UILabel zhangLab;
	public UILabel XingMaxNumUI;
	public UISprite nXing;
	public UISprite nXing1;

    public GameObject maskGo;

    /// <summary>
    /// Indexed directly by z, so z must be 0 to 19, and 0 gives the first entry.
    /// </summary>
    string[] mChpet = new string[] { "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八", "十九", "二十" };
    public void setMask(bool isShow)
    {
        maskGo.SetActive(isShow && nXing.color != Color.black);
    }
    public void setXingNum(int num, int numMax, bool isSuo,int z)
	{
        zhangLab.text = "第" + mChpet[z] + "章";
		XingNumUI.text = num.ToString();
		XingMaxNumUI.text = "/" + numMax.ToString();
		if(isSuo)
		{
			zhangLab.gradientBottom = new Color(0.5f,0.5f, 0.5f);
			XingNumUI.color = new Color(0.5f,0.5f, 0.5f);
			XingMaxNumUI.color = new Color(0.5f,0.5f, 0.5f);
			nXing.color = Color.black;
            nXing1.color = Color.black;
            maskGo.SetActive(false);
		}
		else
		{
			zhangLab.gradientBottom = new Color(1.0f,1.0f, 0.0f);
			XingNumUI.color = new Color(0.95f,0.93f, 0.7f);
			XingMaxNumUI.color = new Color(0.95f,0.93f, 0.7f);
			nXing.color = Color.white;
            nXing1.color = Color.white;
            maskGo.SetActive(true);
		}
	
	}
}
