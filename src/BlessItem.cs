/*
 * Shows one guild blessing entry: the player's name, the blessing's reward item slot with
 * progress, and a bless button. Awake wires the button and subscribes to blessing updates from
 * GuildManager, and OnDestroy removes that subscription. SetInfo stores the record that both the
 * click handler and the update handler read.
 */
using UnityEngine;
using PrireLin.Managers;

public class BlessItem : MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtProgress;
    public UIButton btnBless;
    public GameObject slotParent;

    private CommonItemSlot _slot;
    private NetProtocol.BlessingInfo _info;

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(btnBless).onClick = OnClickBtnBless;
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_BLESSING_INFO_UPDATED", _OnBlessingInfoUpdated);
    }

    private void _OnBlessingInfoUpdated(params object[] args)
    {
        // Re-reads the blessed state from GuildManager on every update event, so the button turns
        // off once this player has been blessed.
        btnBless.isEnabled = !GuildManager.instance.IsPlayerBlessed(_info.player_id);
    }

    private void OnClickBtnBless(GameObject go)
    {
        if (_info != null)
        {
            // Passes the target player's id to the social command, with the blessing notification
            // type.
            PureMVC.Patterns.Facade.Instance.SendNotification(Social_NewCommand.NAME, _info.player_id, "_SOCIAL_BLESSING");
        }
    }

    public void SetInfo(NetProtocol.BlessingInfo info)
    {
        _info = info;
        string nameColorStr = string.Empty;
        // The local player's own entry gets a different name color from everyone else's.
        if (_info.player_id == PlayerManager.me.id)
            nameColorStr = ColorConst.colorString06;
        else
            nameColorStr = ColorConst.colorStringC;

        txtName.text = nameColorStr + _info.nickname;

        Config.BlessingConfigTbl configTbl = SocialManager.instance.nBlessingConfigTbl;
        // Looks up the blessing config whose id equals wishing_id. If there is no match, the error
        // is logged and the slot and progress text are left as they were, though the name has
        // already been updated.
        Config.BlessingData configData = configTbl.data.Find((Config.BlessingData e) => e.id == _info.wishing_id);
        if (configData == null)
        {
            JZLog.LogError("祝福查询不到id：" + _info.wishing_id);
            return;
        }
        Config.Goodscfg cfgData = ItemManager.instance.GetGoodsCfg(configData.goods.gid);
        string itemColor = ItemManager.instance.GetColorCode(cfgData);
        string itemName = cfgData.name;
        // The slot is created on the first SetInfo, at 60% scale, and reused on later calls.
        if (null == _slot)
        {
            _slot = UIManager.instance.createItemSlot(slotParent, UIManager.ObjectType.OT_ITEM);
            _slot.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
        }
        _slot.UpdateSlot(cfgData.id, null, true);
        btnBless.isEnabled = !GuildManager.instance.IsPlayerBlessed(_info.player_id);
        // Progress is wrapped in the item's color code, e.g. current 2 of max 5 gives
        // "[code](2/5)[-]".
        txtProgress.text = string.Format("[{0}]({1}/{2})[-]", itemColor, _info.current_times, _info.max_times);
    }

    private string GetFormatStr(string str)
    {
        // Keeps the first four characters and appends "...", e.g. "abcdefg" becomes "abcd...".
        // Strings of four characters or fewer are returned unchanged.
        if (str.Length > 4)
        {
            str = str.Substring(0, 4) + "...";
        }
        return str;
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_BLESSING_INFO_UPDATED", _OnBlessingInfoUpdated);
    }

}
