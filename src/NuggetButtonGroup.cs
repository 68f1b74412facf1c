/*
 * Drives the guild donation panel, which has two buttons: coin (donate type 1) and diamond (type
 * 2). _Init binds the clicks and the "CONTRIBUTE_TO_GUILD_COMP" event, then redraws. Each redraw
 * reads the donate configs, the member's donate counts and the player's coin and gold to fill in
 * costs, rewards and button states. A click checks the remaining count and the currency, sends a
 * GUILD_DONATE notification carrying a DonateOBJ, starts that button's cooldown coroutine and
 * spawns a temporary effect clone. _OnDisable removes the listeners and destroys any effects still
 * playing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Config;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Random = UnityEngine.Random;
using NetProtocol;

public class DonateButtonGroup : Panel
{
 
    //显示剩余次数
    public UILabel txtRemainCount;
    //以钱捐赠所需的货币
    public UILabel txtCoinCost;
    public UISprite imgCoinCost;
    public UILabel txtMineCost;
    public UISprite imgMineCost;
    //以钱捐赠的按钮信息
    public UILabel txtCoinBtnHead;
    public UILabel txtCoinBtnValue;
    public UILabel txtCoinCoolDown;
    public GameObject coinEffects;
    //以钻石捐赠的按钮信息
    public UILabel txtGoldBtnHead;
    public UILabel txtGoldBtnValue;
    public UILabel txtGoldCoolDown;
    public GameObject goldEffects;

    /// <summary>
    /// The horizontal gap placed between a cost label's right edge and its currency icon.
    /// </summary>
    public float titleTextAndSpriteSpace;//捐赠文本与图标间的间隔

    //建设度获得
    public UILabel txtCoinGuildMoneyGet;
    public UILabel txtCoinGuildContributeGet;
    public UILabel txtCoinPersonalContributeGet;

    public UILabel txtDiamondGuildMoneyGet;
    public UILabel txtDiamondGuildContributeGet;
    public UILabel txtDiamondPersonalContributeGet;

    //钻石捐赠按钮
    public UIButton BtnKuanShi;
    //金币捐赠按钮
    public UIButton BtnJinbi;

    public UIButton btnHelp;

    public UISprite coinIcon;
    public UISprite goldIcon;


    //是否处于金币冷却中
    private bool _isJinBiCountingDown = false;
    //是否处于钻石冷却中
    private bool _isKuangShiCountingDown = false;
    //金币剩余冷却时间
    private float _totalJinBiCountDown = 3;
    //钻石剩余冷却时间
    private float _totalKuangShiCountDown = 3;
    
    /// <summary>
    /// Holds the live effect clones. _HideEffects removes and destroys each one after 1.5 s, and
    /// _ClearPlayingEffects removes all of them at once.
    /// </summary>
    private List<GameObject> _playingEffects=new List<GameObject>();

    protected override void _Init()
    {
        base._Init();
        // 添加按钮捆绑事件
        Pool.GetComponent<UIEventListener>(BtnKuanShi).onClick += OnClickKuanShi;
        Pool.GetComponent<UIEventListener>(BtnJinbi).onClick += OnClickJinBi;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick += _OnClickHelpBtn;
        // The event is registered on the EventManager instance itself as the dispatcher, and the
        // same pair is used for removal in _OnDisable.
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance,
                                               "CONTRIBUTE_TO_GUILD_COMP",
                                               _OnDonateFinished);
        // Clears leftover effects and cooldown flags before the first redraw, so both buttons are
        // drawn enabled.
        _ClearPlayingEffects();
        _ResetCountStatus();
        _OnDonateFinished();
    }

    protected override void _OnDisable()
    {
        base._OnDisable();
        _ClearPlayingEffects();
        Pool.GetComponent<UIEventListener>(BtnKuanShi).onClick -= OnClickKuanShi;
        Pool.GetComponent<UIEventListener>(BtnJinbi).onClick -= OnClickJinBi;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick -= _OnClickHelpBtn;
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance,
                                               "CONTRIBUTE_TO_GUILD_COMP",
                                               _OnDonateFinished);
        
    }

    void _ClearPlayingEffects()
    {
        for (int i = 0; i < _playingEffects.Count; i++)
        {
            GameObject.Destroy(_playingEffects[i]);
        }
        _playingEffects.Clear();
    }
    private void _OnClickHelpBtn(GameObject go)
    {
        TextTip.show(23);
    }
    void _OnDonateFinished(params object[] args)
    {
        GuildDonate coindonateData = ManagerTemplate<GuildManager>.instance.GetGuildDonateConfig(1);
        // The coin cost comes from the first donateCurrency entry, so the config needs at least
        // one. personRewardCurrency and guildRewardCurrency are read at [0] in the same way.
        int coinDonateMin = coindonateData.donateCurrency[0].value;
        // Counts from every donate_count entry are summed into a byte, which wraps past 255.
        byte donateCount = 0;
        DonateCountInfo[] list = ManagerTemplate<GuildManager>.instance.memberInfo.donate_count;
        for (int i = 0; i < list.Length; i++)
        {
            donateCount += list[i].count;
        }
        // Shown as the summed count over the donate limit from the guild-level config for the
        // current guild level.
        txtRemainCount.text = donateCount + "/" +
                              ManagerTemplate<GuildManager>.instance.GetGuildUpConfig(
                                  ManagerTemplate<GuildManager>.instance.guildInfo.level)
                                  .donateCount;
        // Uses red markup when the player holds fewer coins than the cost. FormatNum_Tenthousand
        // is passed "f2" in that case and "f1" otherwise.
        txtCoinCost.text = (PlayerManager.me.coin < coinDonateMin)
                               ? ("[ff0000]捐献" + SimpleCalculator.FormatNum_Tenthousand(coinDonateMin, "f2"))
                               : ("捐献" + SimpleCalculator.FormatNum_Tenthousand(coinDonateMin, "f1"));
        // Places the icon right after the label text. For example, label x 10, width 80 and
        // spacing 5 put the icon at x 95.
        imgCoinCost.transform.localPosition = new Vector3(
            txtCoinCost.transform.localPosition.x + titleTextAndSpriteSpace + txtCoinCost.width,
            imgCoinCost.transform.localPosition.y, imgCoinCost.transform.localPosition.z);

        //金币捐赠获得信息
        txtCoinGuildContributeGet.text = "[6bcfff]公会币+" + coindonateData.personRewardCurrency[0].value + "[-]";
        // The construction line appears only when GuildManager allows guild money from donating.
        // Otherwise it is blanked.
        if (ManagerTemplate<GuildManager>.instance.CanGetGuildMoneyByDonate())
        {
            txtCoinGuildMoneyGet.text = "[6bcfff]建设度+" + coindonateData.guildRewardCurrency[0].value + "[-]";
        }
        else
        {
            txtCoinGuildMoneyGet.text = string.Empty;
        }


        // The personal item reward shows the first goods' name and amount, or a blank when the
        // config lists none.
        if (coindonateData.personRewardGoods != null && coindonateData.personRewardGoods.Count >= 1)
        {
            txtCoinPersonalContributeGet.text = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(coindonateData.personRewardGoods[0].goodsId).goodsName + " [6bcfff]x" +
                                                coindonateData.personRewardGoods[0].number + "[-]";
        }
        else
        {
            txtCoinPersonalContributeGet.text = string.Empty;
        }
        //钻石捐赠获得信息
        GuildDonate diamonddonateData = ManagerTemplate<GuildManager>.instance.GetGuildDonateConfig(2);
        // The diamond cost is shown unformatted, in red when the player's gold is below it.
        txtMineCost.text = PlayerManager.me.gold < diamonddonateData.donateCurrency[0].value
                               ? ("[ff0000]捐献" + diamonddonateData.donateCurrency[0].value)
                               : ("捐献" + diamonddonateData.donateCurrency[0].value);
        imgMineCost.transform.localPosition = new Vector3(
            txtMineCost.transform.localPosition.x + titleTextAndSpriteSpace + txtMineCost.width,
            imgMineCost.transform.localPosition.y, imgMineCost.transform.localPosition.z);

        txtDiamondGuildContributeGet.text = "[6bcfff]公会币+" + diamonddonateData.personRewardCurrency[0].value + "[-]";
        if (ManagerTemplate<GuildManager>.instance.CanGetGuildMoneyByDonate())
        {
            txtDiamondGuildMoneyGet.text = "[6bcfff]建设度+" + diamonddonateData.guildRewardCurrency[0].value + "[-]";
        }
        else
        {
            txtDiamondGuildMoneyGet.text = string.Empty;
        }
        if (diamonddonateData.personRewardGoods != null && diamonddonateData.personRewardGoods.Count >= 1)
        {
            txtDiamondPersonalContributeGet.text = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(diamonddonateData.personRewardGoods[0].goodsId).goodsName + " [6bcfff]x" +
                                               diamonddonateData.personRewardGoods[0].number + "[-]";
        }
        else
        {
            txtDiamondPersonalContributeGet.text = string.Empty;
        }
        // Both buttons are redrawn after the labels, so each event refresh also updates the cost
        // tiers.
        _SetButtonStatus();
    }
    void _SetButtonStatus()
    {
        _SetJinBiButtonStatus();
        _SetKuangShiButtonStatus();
    }

    void _SetJinBiButtonStatus()
    {
        // While cooling down, only the enable state and label style change. Icons and texts keep
        // their last state.
        if (_isJinBiCountingDown)
        {
            BtnJinbi.isEnabled = false;
            MyUILableManager.Instance.setLable(BtnJinbi.mLabel);
        }
        else
        {
            BtnJinbi.isEnabled = true;
            coinIcon.gameObject.SetActive(true);
            txtCoinBtnHead.gameObject.SetActive(true);
            txtCoinBtnValue.gameObject.SetActive(true);
            txtCoinCoolDown.gameObject.SetActive(false);
            GuildDonate donateCfg = ManagerTemplate<GuildManager>.instance.GetGuildDonateConfig(1);
            // The cost tier equals the coin donate count, clamped to the last donateCurrency
            // entry. With 3 tiers and count 5 the cost is entry 2. An empty list leaves the cost
            // at 0.
            int m_ucDonateCount = ManagerTemplate<GuildManager>.instance.GetCoinDonateCount();
            int donateCount = 0;
            if (donateCfg.donateCurrency.Count > 0)
            {
                donateCount = donateCfg.donateCurrency[m_ucDonateCount < donateCfg.donateCurrency.Count
                                                            ? m_ucDonateCount
                                                            : donateCfg.donateCurrency.Count - 1].value;
            }

            // Uses red markup when the player's coins are below the tier cost. The value is
            // formatted with "f0".
            txtCoinBtnValue.text = PlayerManager.me.coin < donateCount ? ("[ff0000]" + SimpleCalculator.FormatNum_Tenthousand(donateCount, "f0") + "[-]")
                                                                      : SimpleCalculator.FormatNum_Tenthousand(donateCount, "f0");
            MyUILableManager.Instance.setLable(BtnJinbi.mLabel);
        }
    }

    void _SetKuangShiButtonStatus()
    {
        if (_isKuangShiCountingDown)
        {

            BtnKuanShi.isEnabled = false;
            MyUILableManager.Instance.setLable(BtnKuanShi.mLabel);
        }
        else
        {
            BtnKuanShi.isEnabled = true;
            goldIcon.gameObject.SetActive(true);
            txtGoldBtnHead.gameObject.SetActive(true);
            txtGoldBtnValue.gameObject.SetActive(true);
            txtGoldCoolDown.gameObject.SetActive(false);
            GuildDonate donateCfg = ManagerTemplate<GuildManager>.instance.GetGuildDonateConfig(2);
            // Follows the same tier rule as the coin button, using the gold donate count and the
            // player's gold.
            int m_ucDonateCount = ManagerTemplate<GuildManager>.instance.GetGoldDonateCount();
            int donateCount = 0;
            if (donateCfg.donateCurrency.Count > 0)
            {
                donateCount = donateCfg.donateCurrency[m_ucDonateCount < donateCfg.donateCurrency.Count
                                                            ? m_ucDonateCount
                                                            : donateCfg.donateCurrency.Count - 1].value;
            }

            txtGoldBtnValue.text = PlayerManager.me.gold < donateCount
                                       ? ("[ff0000]" + SimpleCalculator.FormatNum_Tenthousand(donateCount, "f0") + "[-]")
                                       : SimpleCalculator.FormatNum_Tenthousand(donateCount, "f0");
            MyUILableManager.Instance.setLable(BtnKuanShi.mLabel);
        }
    }

    void _StartJinBiCountDown()
    {
        StartCoroutine(_JinBiCountDown());
    }

    void _StartKuangShiCountDown()
    {
        StartCoroutine(_KuangShiCountDown());
    }

    IEnumerator _JinBiCountDown()
    {
        // The flag is set first. Steps of 0.1 s repeat only while the remaining time is above 0.1.
        // The final lines clear the flag and redraw the button in its enabled state.
        _isJinBiCountingDown = true;
        _totalJinBiCountDown = 0;
        while (_totalJinBiCountDown > 0.1f)
        {
            yield return new WaitForSeconds(0.1f);
            _totalJinBiCountDown -= 0.1f;
            _SetJinBiButtonStatus();
        }
        _isJinBiCountingDown = false;
        _totalJinBiCountDown = 0;
        _SetJinBiButtonStatus();

    }

    IEnumerator _KuangShiCountDown()
    {
        // The diamond counterpart of _JinBiCountDown, with its own flag and timer and the same
        // steps.
        _isKuangShiCountingDown = true;
        _totalKuangShiCountDown = 0;
        while (_totalKuangShiCountDown > 0.1f)
        {
            yield return new WaitForSeconds(0.1f);
            _totalKuangShiCountDown -= 0.1f;
            _SetKuangShiButtonStatus();
        }
        _isKuangShiCountingDown = false;
        _totalKuangShiCountDown = 0;
        _SetKuangShiButtonStatus();
    }
    /// <summary>
    /// Both buttons count as ready afterwards, so the next status redraw enables them.
    /// </summary>
    void _ResetCountStatus()
    {
        _isJinBiCountingDown = false;
        _isKuangShiCountingDown = false;
        _totalJinBiCountDown = 0;
        _totalKuangShiCountDown = 0;
    }

    void SetTxtValue(UILabel label, string value)
    {
        string str = label.text.Split(new char[] { ':', '[' })[0];

        label.text = str + value;
    }

    void OnClickJinBi(GameObject go)
    {
        // A donation needs a remaining count above zero. Otherwise a ShowOTTip message is shown
        // and nothing is sent.
        if (ManagerTemplate<GuildManager>.instance.GetDonateCountData() <= 0)
        {
            TipsManager.ShowOTTip("less_donate_count");
            return;
        }
        if (ManagerTemplate<GuildManager>.instance.IsDonateCoinEnough())
        {
            // Type 1 marks the coin donation, and the count is sent as 0. The cooldown, button
            // redraw and effect follow locally in the same call, without waiting for the reply
            // event.
            Facade.Instance.SendNotification(GuildCommand.NAME, new DonateOBJ(1, 0), "GUILD_DONATE");
            _StartJinBiCountDown();
            _SetJinBiButtonStatus();
            _PlayCoinBtnEffects();
        }
        else
        {
            //金币不足
            TipsManager.ShowTip(260);
        }
    }

    void _PlayGoldBtnEffects()
    {
        // Clones goldEffects beside the original at the same local position. The clone lives 1.5
        // s.
        GameObject go = NGUITools.AddChild(goldEffects.transform.parent.gameObject, goldEffects);
        go.transform.localPosition = goldEffects.transform.localPosition;
        _playingEffects.Add(go);
        go.SetActive(true);
        StartCoroutine(_HideEffects(go));
    }

    void _PlayCoinBtnEffects()
    {
        GameObject go = NGUITools.AddChild(coinEffects.transform.parent.gameObject, coinEffects);
        go.transform.localPosition = coinEffects.transform.localPosition;
        _playingEffects.Add(go);
        go.SetActive(true);
        StartCoroutine(_HideEffects(go));
    }

    IEnumerator _HideEffects(GameObject go)
    {
        // After 1.5 s the clone is dropped from _playingEffects and destroyed. If
        // _ClearPlayingEffects already cleared the list, the Remove finds nothing.
        yield return new WaitForSeconds(1.5f);
        _playingEffects.Remove(go);
        GameObject.Destroy(go);
    }
    void OnClickKuanShi(GameObject go)
    {
        if (ManagerTemplate<GuildManager>.instance.GetDonateCountData() <= 0)
        {
            TipsManager.ShowOTTip("less_donate_count");
            return;
        }
        if (ManagerTemplate<GuildManager>.instance.IsDonateGoldEnough())
        {
            // Type 2 marks the diamond donation, with count 0, mirroring the coin click.
            Facade.Instance.SendNotification(GuildCommand.NAME, new DonateOBJ(2, 0), "GUILD_DONATE");
            _StartKuangShiCountDown();
            _SetKuangShiButtonStatus();
            _PlayGoldBtnEffects();
        }else
        {
            //钻石不足
            TipsManager.ShowTip(232);
        }
    }
}

/// <summary>
/// The payload of the GUILD_DONATE notification: a donate type (1 for coin and 2 for diamond in the
/// clicks above) and a count.
/// </summary>
public class DonateOBJ
{
    public int type;

    public int count;

    public DonateOBJ(int dtype, int dcount)
    {
        type = dtype;
        count = dcount;
    }
}
