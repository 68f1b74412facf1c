/*
 * Shows one selectable red envelope option. Given a config and a callback, it shows the cost
 * through a cloned currency widget and describes the first reward with its share count. The
 * callback becomes the checkbox's only change handler.
 */
using UnityEngine;
using Config;

public class GuildRedPaperChoiceItem : MonoBehaviour
{
    public ClonePrefab costClone;
    public UILabel descTxt;
    public UIToggle checkBox;

    private Config.GuildRedEnvolopeCfg _config = null;

    public void UpdateContent(Config.GuildRedEnvolopeCfg cfg, EventDelegate.Callback callBack)
    {
        _config = cfg;
        _UpdateCallBack(callBack);
        _UpdateCost();
        _UpdateDesc();
    }

    private void _UpdateDesc()
    {
        Goodscfg goods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(_config.reward[0].type);
        // Only reward[0] is described, so the config needs at least one reward entry.
        descTxt.text = ColorConst.colorString02 + _config.cost.num + ColorConst.colorStringA + ",获得" + ColorConst.colorString02 + _config.reward[0].num + ColorConst.colorStringA + goods.name + ".（共" + _config.num + "份）";
    }

    private void _UpdateCost()
    {
        CurrencyParam param = CurrencyParam.Create(_config.cost.type, _config.cost.num);
        param.showPrice = false;
        costClone.instance.GetComponent<CurrencyOption>().Init(param);
    }

    private void _UpdateCallBack(EventDelegate.Callback callBack)
    {
        // Clearing first means an item reused with a new config fires only the newest callback.
        checkBox.onChange.Clear();
        EventDelegate.Add(checkBox.onChange, callBack);
    }
}
