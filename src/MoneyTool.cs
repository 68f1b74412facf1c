using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A small price view (icon + amount) created by a ClonePrefab: SetData shows the icon of the
/// currency type and the amount text; SetMoneyToolEnable greys it out.
/// </summary>
public class MoneyTool : UIViewBase
{
    public List<UISprite> iconList;
    public UILabel nValueLab;

    public void SetData(string currencyType, string value)
    {
        int index = CurrencyUtil.P2V(currencyType);
        if (iconList != null)
        {
            for (int i = 0; i < iconList.Count; i++)
            {
                if (iconList[i] != null) iconList[i].gameObject.SetActive(i == index);
            }
        }
        if (nValueLab != null) nValueLab.text = value;
    }

    public void SetMoneyToolEnable(bool enable)
    {
        Color color = enable ? Color.white : CurrencyOption.grayColor;
        if (iconList != null)
        {
            for (int i = 0; i < iconList.Count; i++)
            {
                if (iconList[i] != null) iconList[i].color = color;
            }
        }
    }
}
