/*
 * Toggles a red badge and its count label together. A count of zero always blanks the text; a
 * nonzero count is written only when shown.
 */
using UnityEngine;

public class RedHintView : MonoBehaviour {

    public UILabel TxtCount;
    public UISprite IconRed;

    public void SetCount(int count)
    {
        TxtCount.text = count.ToString();
    }
    public void ShowHint(bool isShow, int count = 0)
    {
        TxtCount.gameObject.SetActive(isShow);
        IconRed.gameObject.SetActive(isShow);
        if (count == 0)
        {
            TxtCount.text = string.Empty;
        }
        else if (isShow)
        {
            SetCount(count);
        } 
    }


}
