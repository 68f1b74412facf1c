/*
 * Wraps a text input dialog with two buttons; the caller sets their click handlers, the input text
 * and the button labels, and closing only deactivates the object.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class inputDialog : UIViewBase
{
    public UIInput input;
    public UILabel nBtOneDec;
    public UILabel nBtTwoDec;
    public UIButton nBtOne;
    public UIButton nBtTwo;
    public GameObject nOnePos;
    public GameObject nTwoPos;
    public BGTemplate nBG;

    public void closeMySelf()
    {
        this.gameObject.SetActive(false);
    }

    public void setEvent(UIEventListener.VoidDelegate one, UIEventListener.VoidDelegate two)
    {
        this.nBtOne.GetComponent<UIEventListener>().onClick = one;
        this.nBtTwo.GetComponent<UIEventListener>().onClick = two;
    }

    public void setDec(string dec)
    {
        this.input.value = dec;
    }

    /// <summary>
    /// Type 1 moves the first button to nOnePos and hides the second. Any other type moves it to
    /// nTwoPos and shows both. Both labels are written in either case.
    /// </summary>
    public void setBtName(string one, string two, int type = 0, int maxNum = 0, int curNum = 1,string ci="",string tiLi="")
    {
        if (type == 1)
        {
            
            this.nBtOne.gameObject.transform.localPosition = nOnePos.transform.localPosition;
            this.nBtTwo.gameObject.SetActive(false);
        }
        else
        {
            
            this.nBtOne.gameObject.transform.localPosition = nTwoPos.transform.localPosition;
            this.nBtTwo.gameObject.SetActive(true);
        }

        this.nBtOneDec.text = one;
        this.nBtTwoDec.text = two;
    }

}
