/*
 * Seven-day login reward panel: it lays out one row per entry of the login table, picks the first
 * unclaimed day and shows that day's rewards for the player's career. A selection comes either
 * from UpdatePage or from a CLICK_SEVEN_LOGIN_DAY_ITEM event on the activity manager, and a
 * SEVEN_LOGIN_RESP_UPDATE event redraws the page. Claiming sends a LOGIN_SEVEN_REWARD_REQ carrying
 * the selected day id, and the claim button is visible only when the manager says that day can be
 * claimed. Day rows and reward slots are pooled in lists and reused by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Config;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class SevenDayLoginPanel : Panel
{
    /// <summary>
    /// Pooled day rows, reused by index on each ShowItems pass.
    /// </summary>
    private readonly List<SevenDayLoginRewardItem> itemScripts = new List<SevenDayLoginRewardItem>();
    public GameObject ItemPrefab;

    private UIGrid _itemGrid;
    private UIGrid _rewardGrid;

    /// <summary>
    /// Pooled reward slots; SetReward hides all of them and re-shows one per goods entry.
    /// </summary>
    private readonly List<CommonItemSlot> _rewards = new List<CommonItemSlot>();

    private UISprite _imgGetReward;
    private UISprite _btnImage;

    private UIButton _btnClose;
    private UIButton _btnGetReward;
    /// <summary>
    /// Set by SelectItem from the manager's check and read by OnClickGetReward, which refuses the
    /// claim with a tip before any request is sent.
    /// </summary>
    private bool _curSelectCanReward;
    private int _curSelectId;

    protected override void _Awake()
    {
        _itemGrid = UIUtil.GetChildByName<UIGrid>(gameObject, "itemGrid");
        _rewardGrid = UIUtil.GetChildByName<UIGrid>(gameObject, "rewardGrid");

        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        _btnGetReward = UIUtil.GetChildByName<UIButton>(gameObject, "btnGetReward");
        _imgGetReward = UIUtil.GetChildByName<UISprite>(gameObject, "imgGetReward");
        _btnImage = _btnGetReward.GetComponent<UISprite>();

        // Handlers are bound once in _Awake, not on each enable.
        _btnGetReward.onClick.Add(new EventDelegate(OnClickGetReward));
        _btnClose.onClick.Add(new EventDelegate(OnClickClosePanel) );
    }

    private void OnClickClosePanel()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
    }

    private void OnClickGetReward()
    {
        if (!_curSelectCanReward)
        {
            TipsManager.ShowTip("未满足领取条件");
            return;
        }
        var req = new LoginSevenRewardReq();
        // The request carries the day id as a byte, so ids must fit in 0–255.
        req.id = (byte) _curSelectId;
            
        ProtocolManager.instance.SendMessage(CommandCode.LOGIN_SEVEN_REWARD_REQ, req);
    }

    protected override void _OnEnable()
    {
        // Draws the page before subscribing, so the first selection comes from the current
        // response rather than from an event.
        UpdatePage();
        EventManager.instance.AddEventListener(ManagerTemplate<ActivityManager>.instance, "CLICK_SEVEN_LOGIN_DAY_ITEM", SelectItem, false, false);
        EventManager.instance.AddEventListener(ManagerTemplate<ActivityManager>.instance, "SEVEN_LOGIN_RESP_UPDATE", OnSevenLoginRespUpdate, false, false);
    }

    protected override void _OnDisable()
    {

        // Pairs with the two adds in _OnEnable, so a hidden panel does not react to day clicks or
        // response updates.
        EventManager.instance.RemoveEventListener(ManagerTemplate<ActivityManager>.instance, "CLICK_SEVEN_LOGIN_DAY_ITEM", SelectItem);
        EventManager.instance.RemoveEventListener(ManagerTemplate<ActivityManager>.instance, "SEVEN_LOGIN_RESP_UPDATE", OnSevenLoginRespUpdate);
    }

    private void OnSevenLoginRespUpdate(params object[] args)
    {
        UpdatePage();
    }

    private void UpdatePage()
    {
        ShowItems();
        var list = ManagerTemplate<ActivityManager>.instance.LoginSevenResp.info.ToList();
        // Sorts a copy by ascending id so the lowest unclaimed day is found first; e.g. with days
        // 1 and 2 claimed (is_receive 1), day 3 is selected. If every day is claimed, nothing is
        // selected here.
        list.Sort((LoginSevenType a, LoginSevenType b) =>
        {
            return a.id - b.id;
        });
        LoginSevenType cfg = null;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].is_receive == 0)
            {
                SelectItem((int) list[i].id);
                break;
            }
        }
    }

    private void SelectItem(params object[] args)
    {
        // args[0] is the day id; an id missing from the login table is ignored before any UI
        // changes.
        _curSelectId = (int) args[0];
        var idx = ManagerTemplate<ActivityManager>.instance.LoginSevenTbl.data.FindIndex(item => item.id == _curSelectId);
        if (idx < 0)
        {
            return;
        }

        itemScripts.ForEach(item =>
        {
            item.SetSelectStatus(item.Id == _curSelectId);
        });

        Config.CfgLoginSeven cfg = ManagerTemplate<ActivityManager>.instance.LoginSevenTbl.data[idx];
        SetReward(cfg);

        var data = ManagerTemplate<ActivityManager>.instance.LoginSevenResp.info;
        // The first entry is the starting value; if no entry matches the selected id, it stays as
        // the fallback.
        LoginSevenType curInfo = data[0];
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i].id == _curSelectId)
            {
                curInfo = data[i];
                break;
            }
        }
        if (curInfo == null)
        {
            return;
        }

        // 设置按钮
        SetButtonEnable(curInfo.is_receive == 0);

        // The button is dimmed when the day is already claimed, but it is visible at all only when
        // the manager's condition for this day's config holds.
        _curSelectCanReward = ManagerTemplate<ActivityManager>.instance.SevenLoginCanGetReward(cfg);
        _btnGetReward.gameObject.SetActive(_curSelectCanReward);
    }

    private void SetButtonEnable(bool isEnable)
    {
        _btnGetReward.isEnabled = isEnable;
        // Both isEnabled and the component's enabled flag are switched; when disabled, the button
        // sprite and the claim sprite are also tinted black.
        _btnGetReward.enabled = isEnable;
        if (!isEnable)
        {
            _btnImage.color = new Color(0, 0, 0);
            _imgGetReward.color = new Color(0, 0, 0);
            return;
        }
        _btnImage.color = new Color(255, 255, 255);
        _imgGetReward.color = new Color(255, 255, 255);
    }

    private void ShowItems()
    {
        DataLoginSevenTbl cfg = ManagerTemplate<ActivityManager>.instance.LoginSevenTbl;
        for (int i = 0; i < cfg.data.Count; i++)
        {
            SevenDayLoginRewardItem item = null;
            // Rows already in the pool are reused by index; only missing rows are instantiated and
            // parented under the item grid.
            if (itemScripts.Count > i)
            {
                item = itemScripts[i];
            }
            else
            {
                var obj = GameObject.Instantiate(ItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                if (obj == null)
                {
                    // If instantiation or the component lookup fails, that table row is skipped
                    // and gets no row.
                    continue;
                }
                item = obj.GetComponent<SevenDayLoginRewardItem>();
                if (item == null)
                {
                    continue;
                }
                _itemGrid.transform.AddChild(obj.transform);
                itemScripts.Add(item);
            }
            item.gameObject.SetActive(true);
            item.UpdateItem(cfg.data[i]);
        }
        // Repositions once after all rows are placed, so the grid lays them out together.
        _itemGrid.Reposition();
    }

    private void SetReward(CfgLoginSeven cfg)
    {
        // Rewards are configured per career; with no entry for the player's career, the previous
        // reward slots are left as they are.
        var reIndex = cfg.rewards.FindIndex(reward => reward.career == PlayerManager.me.career);
        if (reIndex < 0)
        {
           return;
        }

        _rewards.ForEach(item =>
        {
            item.gameObject.SetActive(false);
        });
        var rewards = cfg.rewards[reIndex].goods;
        for (int i = 0; i < rewards.Count; i++)
        {
            var rewardItemData = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(rewards[i].goodsId);
            CommonItemSlot rewardItem = null;
            if (_rewards.Count > i)
            {
                rewardItem = _rewards[i];
            }
            else
            {
                rewardItem = ManagerTemplate<UIManager>.instance.createItemSlot(_rewardGrid.gameObject, UIManager.ObjectType.OT_ITEM);
                _rewardGrid.transform.AddChild(rewardItem.transform);
                // New slots are scaled to 0.7 inside the reward grid.
                rewardItem.transform.localScale = Vector3.one * 0.7f;
                _rewards.Add(rewardItem);
            }
            rewardItem.gameObject.SetActive(true);
            rewardItem.UpdateSlot(rewards[i].goodsId, null);
            // The count label is hidden for goods whose config type is 1 and shown for any other
            // type.
            rewardItem.txtItemNum.gameObject.SetActive(rewardItemData.type != 1);
            rewardItem.txtItemNum.text = rewards[i].number.ToString();

        }
        _rewardGrid.Reposition();
    }
}
