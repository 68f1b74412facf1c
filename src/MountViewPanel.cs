using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mount panel (UI/Prefab/Mount/MountPanel): one tab per page (0 ride, 1 costumes, 2 soul
/// training, which chooses the mount its equipment goes on, 3 skill tiers) and the currency row.
/// The function string is the tab index. It stays open under the bag (a fitted panel), whose tips
/// put mount equipment on the chosen mount only while this panel is open.
/// </summary>
public class MountViewPanel : Panel
{
    public List<UIToggle> togPageList;
    public List<GameObject> pageList;
    public UILabel txtGold;
    public UILabel txtBindGold;
    public UILabel txtCoin;

    protected override void _Awake()
    {
        if (togPageList == null) return;
        for (int i = 0; i < togPageList.Count; i++)
        {
            int index = i;
            EventDelegate.Add(togPageList[i].onChange, () => OnToggle(index));
        }
    }

    protected override void _Opened()
    {
        UpdateCurrency();
    }

    public override void _FunPanel(string funType)
    {
        int index;
        if (int.TryParse(funType, out index) && togPageList != null && index >= 0 && index < togPageList.Count)
        {
            togPageList[index].value = true;
        }
    }

    private void OnToggle(int index)
    {
        if (!togPageList[index].value || pageList == null) return;
        for (int i = 0; i < pageList.Count; i++)
        {
            if (pageList[i] != null) pageList[i].SetActive(i == index);
        }
    }

    public void UpdateCurrency()
    {
        if (PlayerManager.me == null) return;
        if (txtGold != null) txtGold.text = SimpleCalculator.FormatNum_Tenthousand(PlayerManager.me.gold, "f0");
        if (txtBindGold != null) txtBindGold.text = SimpleCalculator.FormatNum_Tenthousand(PlayerManager.me.bind_gold, "f0");
        if (txtCoin != null) txtCoin.text = SimpleCalculator.FormatNum_Tenthousand(PlayerManager.me.coin, "f0");
    }
}
