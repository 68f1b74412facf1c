/*
 * One weekday cell of the weekly sign-in page. setInfo shows the day name and reward icon from a
 * sign template and hides both markers; setState then picks the marker and the selection
 * highlight. The button forwards clicks to the owning WeekTakePanel as a make-up request for that
 * day.
 */
using UnityEngine;

public class WeekBT : MonoBehaviour
{
    public GameObject nBt;
    public GameObject nIsPick;
    public UISprite nItem;
    public UILabel nLab;
    public UILabel nDays;
    /// <summary>
    /// Set once the click handler is attached, so setInfo attaches it only on the first call.
    /// </summary>
    private bool isADD;
    public UISprite nSelect;

    /// <summary>
    /// Weekday names, Monday first; template index 1 to 7 picks an entry, so the index must stay in
    /// that range.
    /// </summary>
    private string[]nStr = new string[]{"星期一","星期二","星期三","星期四","星期五","星期六","星期天"};
    public Config.SignTemplate mSignTemplate;
    public WeekTakePanel parent;

    public void setState(int id,bool isSelect)
    {
        nSelect.gameObject.SetActive(isSelect);
        // State 0 hides both markers, 1 shows the signed mark and 2 shows the make-up button; any
        // other value leaves them unchanged.
        if (id == 0)
        {
            nBt.SetActive(false);
            nIsPick.SetActive(false);
            return;
        }
        if (id == 1)
        {
            nIsPick.SetActive(true);
            nBt.SetActive(false);
            return;
        }
        if (id == 2)
        {
            nIsPick.SetActive(false);
            nBt.SetActive(true);
            return;
        }
    }

    private void OnClickEx(GameObject go)
    {
        parent.OnClickBuQian(mSignTemplate);
    }

    public void setInfo(Config.SignTemplate temp)
    {
        if (isADD == false)
        {
            isADD = true;
            Pool.GetComponent<UIEventListener>(nBt.GetComponent<UIButton>()).onClick = OnClickEx;
        }
        mSignTemplate = temp;
        // A null template is still stored, but the cell's text and icon keep their previous
        // values.
        if (temp == null)
        {
            return;
        }
        nDays.text = nStr[temp.index - 1];
        Config.Goodscfg itemTemp = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(temp.item[0].type);
        if (itemTemp != null)
        {
            nItem.spriteName = itemTemp.icon;
            nLab.text = itemTemp.goodsName;
        }
        nBt.SetActive(false);
        nIsPick.SetActive(false);
    }
}
