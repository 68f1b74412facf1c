using System;
using System.Collections.Generic;
using PrireLin.Managers;
using UnityEngine;

/// <summary>
/// Base of the item tips (ItemTips, GemTips, EquipTips). ShowTipsContent fills the labels from a
/// TipsContent, lets the subclass add its parts (_SetTipsContent, _SetTipsStyle, _OnShowTips) and
/// registers the tip with UIManager; ClearTips takes it down again. AddBtLis adds a button made
/// from btnTemplate, named after its key, whose click goes to nTempBtEvent.
/// </summary>
public class Tips : MonoBehaviour
{
    public UISprite background;
    public BoxCollider backgroundCollider;
    public UILabel tipName;
    public UILabel txtTipsUseCond;
    public UILabel txtTipsStrengthenProperty;
    public UILabel txtTipsDesc;

    public GameObject btnTemplate;
    public UIGrid btnGrid;

    public Action<GameObject> nTempBtEvent;

    protected TipsContent content;

    private readonly List<GameObject> _buttons = new List<GameObject>();

    public static TipsContent FormatTipsContent(InvGameItem item, int isRoleEquip = -1, bool isActive = false, NetProtocol.GemstoneColumnInfo stone = null)
    {
        TipsContent c = new TipsContent();
        c.item = item;
        c.isRoleEquip = isRoleEquip;
        c.isActive = isActive;
        c.stone = stone;
        Config.Goodscfg cfg = item != null ? item.itemcfg : null;
        if (cfg != null)
        {
            c.name = cfg.name;
            c.typeDesc = cfg.typeDes;
            c.intro = cfg.intro;
            c.useCond = cfg.level > 0 ? OTManager.instance.GetOT("COMMON_LV", cfg.level.ToString()) : string.Empty;
        }
        if (item != null && item.miteminfo != null && item.miteminfo.strengthen > 0)
        {
            c.strengthen = "+" + item.miteminfo.strengthen;
        }
        return c;
    }

    public void ShowTipsContent(TipsContent tipsContent, NetProtocol.GemstoneColumnInfo stone)
    {
        content = tipsContent ?? new TipsContent();
        if (stone != null)
        {
            content.stone = stone;
        }
        _SetLabel(tipName, content.name + (content.strengthen ?? string.Empty));
        _SetLabel(txtTipsUseCond, content.useCond);
        _SetLabel(txtTipsStrengthenProperty, content.typeDesc);
        _SetLabel(txtTipsDesc, content.intro);
        ClearButtons();
        _SetTipsContent();
        _SetTipsStyle();
        _OnShowTips();
        List<Tips> active = ManagerTemplate<UIManager>.instance.activeTipsList;
        if (active != null && !active.Contains(this))
        {
            active.Add(this);
        }
    }

    /// <summary>
    /// Adds a button showing text, named key (what nTempBtEvent switches on), shown or hidden.
    /// </summary>
    public void AddBtLis(string text, string key, bool active)
    {
        if (btnTemplate == null)
        {
            Debug.LogError("Tips " + name + ": no button template");
            return;
        }
        Transform parent = btnGrid != null ? btnGrid.transform : btnTemplate.transform.parent;
        if (btnTemplate.transform.parent == parent)
        {
            btnTemplate.SetActive(false);
        }
        GameObject bt = Instantiate(btnTemplate);
        bt.name = key;
        Vector3 scale = btnTemplate.transform.localScale;
        bt.transform.parent = parent;
        bt.transform.localScale = scale;
        UILabel label = bt.GetComponentInChildren<UILabel>();
        if (label != null)
        {
            label.text = text;
        }
        Pool.GetComponent<UIEventListener>(bt).onClick = go =>
        {
            if (nTempBtEvent != null)
            {
                nTempBtEvent(go);
            }
        };
        bt.SetActive(active);
        _buttons.Add(bt);
        if (btnGrid != null)
        {
            btnGrid.Reposition();
        }
    }

    public void ClearButtons()
    {
        for (int i = 0; i < _buttons.Count; i++)
        {
            if (_buttons[i] != null)
            {
                Destroy(_buttons[i]);
            }
        }
        _buttons.Clear();
    }

    public void ClearTips()
    {
        _OnRemoveTips();
        List<Tips> active = ManagerTemplate<UIManager>.instance.activeTipsList;
        if (active != null)
        {
            active.Remove(this);
        }
        Destroy(gameObject);
    }

    private static void _SetLabel(UILabel label, string text)
    {
        if (label != null)
        {
            label.text = text ?? string.Empty;
        }
    }

    /// <summary>
    /// Hook: the subclass adds its own content (below the base labels).
    /// </summary>
    protected virtual void _SetTipsContent()
    {
    }

    /// <summary>
    /// Hook: the subclass lays out its buttons (AddBtLis).
    /// </summary>
    protected virtual void _SetTipsStyle()
    {
    }

    /// <summary>
    /// Hook: the subclass wires its buttons and listeners.
    /// </summary>
    protected virtual void _OnShowTips()
    {
    }

    /// <summary>
    /// Hook: the subclass removes what _OnShowTips added.
    /// </summary>
    protected virtual void _OnRemoveTips()
    {
    }

    /// <summary>
    /// An outside touch (TOUCH_UI) takes the tip down; subclasses narrow this.
    /// </summary>
    protected virtual void _RemoveTips(params object[] args)
    {
        ClearTips();
    }
}
