/*
 * Shows the seven-day coin draw panel: the total and draw count labels, one CoinSevenDayItem per
 * slot, and a claim button. The panel subscribes to UPDATE_LUCK_DRAW_INFO while enabled and
 * redraws only for updates flagged as coming from the server. The claim button sends a draw
 * request with Type 0 for the type 7 config and plays a delayed effect; when claiming is not
 * allowed, it shows a tip instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NetProtocol;
using Config;
using PrireLin.Managers;

public class CoinSevenDayPanel : UIViewBase
{
    public UISprite currencyIcon;
    public UILabel currencyToltalCount;
    public UILabel timeTips; //拼摇次数提示
    public UIButton btnGetReward;
    public GameObject effect;

    private LuckDrawActivityData cfgData;

    public List<CoinSevenDayItem> coinItemList = new List<CoinSevenDayItem>();

    void Awake()
    {
        // The config for type 7 is cached once and supplies the request id on every claim.
        cfgData = ManagerTemplate<RewardManager>.instance.GetLuckDrawActivityDataByType(7);
    }

    protected override void OnEnable()
    {
        // The handler is added here and removed in OnDisable, so it only runs while the panel is
        // enabled.
        EventManager.instance.AddEventListener(EventManager.instance, "UPDATE_LUCK_DRAW_INFO", dateRefreshed);

        base.OnEnable();

        RefreshPanel();

        effect.SetActive(false);
    }

    public void RefreshPanel()
    {
        if (ManagerTemplate<RewardManager>.instance.luckDrawActivityInfoResp_coin != null)
        {
            currencyToltalCount.text = OTManager.Get("LuckDrawTotalCountTip", ManagerTemplate<RewardManager>.instance.luckDrawActivityInfoResp_coin.count_rew_all.ToString());
            timeTips.text = OTManager.Get("LuckDrawCoinTimeTip", ManagerTemplate<RewardManager>.instance.luckDrawActivityInfoResp_coin.times.ToString());
            for (int i = 0; i < coinItemList.Count; i++)
            {
                // Items take the data in reverse: with 7 entries, item 0 gets data[6] and item 6
                // gets data[0]. The data must have at least as many entries as there are items.
                coinItemList[i].SetInfo(ManagerTemplate<RewardManager>.instance.luckDrawActivityInfoResp_coin.data[ManagerTemplate<RewardManager>.instance.luckDrawActivityInfoResp_coin.data.Length - 1 - i]);
            }
        }

        // The button is green when a claim is allowed and orange-pink otherwise.
        btnGetReward.myType = ManagerTemplate<RewardManager>.instance.CanRewardSevenDayCoin ? MyButtonMananger.MyButtonType.typeGreenButton : MyButtonMananger.MyButtonType.typeOrangeePinkButton;
        btnGetReward.setButtonLableByType(btnGetReward.myType, true);
        MyButtonMananger.Instance.initButton(btnGetReward, string.Empty);
    }

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnGetReward).onClick = OnClickGetReward;
    }

    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_LUCK_DRAW_INFO", dateRefreshed);
    }

    private void dateRefreshed(params object[] args)
    {
        // args[0] must be a bool that is true when the update came from the server; updates not
        // from the server leave the panel as it is.
        bool fromServer = (bool)args[0];
        if (this.gameObject.activeInHierarchy)
        {
            if (fromServer)
            {
                RefreshPanel();
            }
        }
    }

    IEnumerator PlayEffect()
    {
        effect.SetActive(false);
        // Because of the half-second wait, the effect shows after the request has been sent.
        yield return new WaitForSeconds(0.5f);
        // The object may have been destroyed during the wait; Unity's null check on it prevents
        // using a destroyed effect.
        if (effect)
        {
            effect.SetActive(true);
        }
		//点置成功
        MusicManager.instance.rewardMusic();
    }

    void OnClickGetReward(GameObject go)
    {
        if (ManagerTemplate<RewardManager>.instance.CanRewardSevenDayCoin)
        {
            LuckDrawActivityReq req = new LuckDrawActivityReq();
            req.id = (byte)cfgData.id;
            // Type 0 here means a reward claim; the items send their own slot id when they request
            // a draw.
            req.Type = 0;
            ProtocolManager.instance.SendMessage(CommandCode.LUCK_DRAW_ACTIVITY_REQ, req);

            StartCoroutine(PlayEffect());
        }
        else
        {
            TipsManager.ShowTip(578);
        }
    }
}
