/*
 * One row of the envelope detail list. Given a taker and the envelope config, it shows the taker's
 * nickname, a badge from their title config and the per-share reward.
 */
using UnityEngine;

public class GuildRedPaperPlayerInfoItem : MonoBehaviour
{
    public UISprite badgeIcon;
    public UILabel playerNameTxt;
    public ClonePrefab currencyClone;
    public UILabel rewardsNumTxt;

    private NetProtocol.GuildRedEnvolopeTaker _taker = null;
    private Config.GuildRedEnvolopeCfg _config = null;

    public void UpdateContent(NetProtocol.GuildRedEnvolopeTaker taker, Config.GuildRedEnvolopeCfg cfg)
    {
        _taker = taker;
        _config = cfg;
        _UpdatePlayerName();
        _UpdateBdge();
        _UpdateRewards();
    }

    private void _UpdateBdge()
    {
        Config.Titlecfg cfg = ManagerTemplate<DesignManager>.instance.GetTitleCfg(_taker.badge);
        // When no title config exists for the badge id, the icon is hidden so it does not keep an
        // older sprite.
        if (cfg == null)
        {
            badgeIcon.gameObject.SetActive(false);
            return;
        }
        badgeIcon.spriteName = cfg.titleSceneId;
        badgeIcon.gameObject.SetActive(true);
    }

    private void _UpdatePlayerName()
    {
        playerNameTxt.text = _taker.nickname;
    }

    private void _UpdateRewards()
    {
        CurrencyParam param = CurrencyParam.Create(_config.content.type, 1);
        param.showPrice = false;
        currencyClone.instance.GetComponent<CurrencyOption>().Init(param);
        // Every row shows the config's per-share amount; the taker record supplies no amount.
        rewardsNumTxt.text = _config.content.num.ToString();
    }
}
