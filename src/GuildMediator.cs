/*
 * Handles the guild's top-level UI: opening the guild, host and activity panels, keeping the guild
 * red point up to date, and showing tips with exchange, discard or donate buttons for guild
 * storage items. The constructor subscribes to EventManager events and a protocol callback, then
 * requests the applied-player list. OnRemove unsubscribes these, so the mediator must be removed
 * to stop the callbacks. Selecting a storage item stores either _selectedGoods or _selectGoodsInv
 * and builds the tips; ClickTipsBt later reads whichever one was stored to send its request.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// Guild mediator.
/// 公会逻辑处理
/// </summary>
public class GuildMediator : Mediator
{
    public new static string NAME = "GuildMediator";
    private GameObject GuildInfoPanel = null;
    private GameObject GuildApplyPanel = null;
    private GameObject GuildAreaHelpPanel = null;
    /// <summary>
    /// nameList and keyList are parallel lists of tip button labels and keys, filled by AddBtLis
    /// and cleared right after each button list is built.
    /// </summary>
    List<string> nameList = new List<string>();
    List<string> keyList = new List<string>();
    /// <summary>
    /// At most one of these two is set at a time: SelectedWithGuildStorageGoods sets _selectedGoods
    /// and clears the inventory item, while SelectedWithInv does the reverse.
    /// </summary>
    private GuildStorageGoods _selectedGoods = null;
    private InvGameItem _selectGoodsInv = null;





    public GuildMediator(object data)
        : base(NAME)
    {
        EventManager.instance.AddEventListener(EventManager.instance, "GET_APPLIED_PLAYER_LIST_COMP", this.UpdateGuildIconRedHint);
        EventManager.instance.AddEventListener(EventManager.instance, "GET_GUILD_MEMBER_INFO", this.UpdateGuildIconRedHint);
        EventManager.instance.AddEventListener(EventManager.instance, "GET_MEMBER_LIST_COMP", this.OnGetMemberList);
        EventManager.instance.AddEventListener(EventManager.instance, "GET_GUILD_INFO_COMP", this.OnGetGuildInfoComp);
        EventManager.instance.AddEventListener(EventManager.instance, "GUILD_MEMBER_SHINE", this._MemberShine);
        // Requests the applied-player list once, at construction; the listeners registered above
        // then refresh the red point.
        ManagerTemplate<GuildManager>.instance.GetAppliedPlayerList();
        // A GUILD_MATCH_REQ protocol callback also recomputes the red point, through _HallShine.
        ProtocolManager.instance.AddProtocolListent((ushort)PROTOCALBACK.GUILD_MATCH_REQ, this._HallShine);
        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_PREPARED", this.OnEnter);

    }

    
    private GuildView _UI
    {
        // Looked up by prefab path on each access, so it is null while the guild panel is not
        // open.
        get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Guild/GuildPanel") as GuildView; }
    }

    MemberView MemberViewPage
    {
        get
        {

            Panel p = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Guild/GuildPanel");
            if (p != null)
            {
                // Gets the GuildView with GetComponent on the panel instead of casting it, then
                // returns that view's guildMemberView field.
                return p.GetComponent<GuildView>().guildMemberView;
            }

            return null;
        }
    }

    GuildInfoGroup InfoViewPage
    {
        get
        {
            if (_UI != null && _UI.GuildInfoView != null)
            {
                GuildInfoGroup group = _UI.GuildInfoView.GetComponent<GuildInfoGroup>();
                return group;
            }
            return null;
        }
    }

    private void OnEnter(params object[] args)
    {
        // Clears at most one flag per SCENE_PREPARED. When both flags are set, DungeonGuildbz is
        // cleared now and DungeonBossbz waits for the next event.
        if (ManagerTemplate<UIManager>.instance.DungeonGuildbz)
        {
            ManagerTemplate<UIManager>.instance.DungeonGuildbz = false;
        }
        else if (ManagerTemplate<UIManager>.instance.DungeonBossbz)
        {
            ManagerTemplate<UIManager>.instance.DungeonBossbz = false;
        }
    }

    private void _HallShine(params object[] args) 
    {
        UpdateGuildIconRedHint();
    }

    private void _MemberShine(params object[] args) 
    { 
    }

    private void OnGuildMemberInfoChanged(params object[] args)
    {
    }

    private void OnGetGuildInfoComp(params object[] args)
    {
        if (InfoViewPage != null)
        {
            InfoViewPage.ShowInfo();
        }
    }

    private void OnGetMemberList(params object[] args)
    {
        // The member list is rebuilt only when the member page exists and is active in the
        // hierarchy.
        if (MemberViewPage != null && MemberViewPage.gameObject.activeInHierarchy)
        {
            MemberViewPage.SetMemberList();
        }
    }


    //公会按钮小红点
    private void RefHid()
    {
        // Sets the guild red point count to 0.
        RedPointEventData data = new RedPointEventData(RedPointEventData.FuncType.FET_GUILD, 0);
        ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode((int)data._FunctionType, data.nData);  

    }


    private void UpdateGuildIconRedHint(params object[] args)
    {
        RedPointEventData data;
        
        // A player with no guild (guild_id of 0 or below) always gets a red point of 0.
        if(PlayerManager.me.guild_id <= 0)
        {
            data = new RedPointEventData(RedPointEventData.FuncType.FET_GUILD, 0);

           ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode((int)data._FunctionType, data.nData);      
            return;
        }
        // 1 when this player may handle applications and at least one is pending, otherwise 0.
        int _ApplyFlag = ManagerTemplate<GuildManager>.instance.CanEditApplied() && ManagerTemplate<GuildManager>.instance.appliedPlayerDict.Count > 0 ? 1 : 0;
        int _BattleFlag = 0;
        // _BattleFlag becomes 1 when the guild boss home is open but the guild activity data is
        // missing or its state is not STATE_OPENED.
        if(ManagerTemplate<DungeonsManager>.instance.IsOpenBossHome(BossHome.BH_GUILD))
        {
            if(ManagerTemplate<GuildManager>.instance.mGDSR == null ||
                ManagerTemplate<GuildManager>.instance.mGDSR.state != (uint)eActivityState.STATE_OPENED)
            {
                _BattleFlag = 1;
            }
        }

        // The two flags are added together. Pending applications plus an open boss home with an
        // unopened activity give 2; either condition alone gives 1.
        int flag = _ApplyFlag + _BattleFlag;
        data = new RedPointEventData(RedPointEventData.FuncType.FET_GUILD, flag);
        ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode((int)data._FunctionType, data.nData);
    }

    public override IList<string> ListNotificationInterests()
    {
        var ls = new List<string>();
        ls.Add("GUILD_SHOW_PANEL");
        ls.Add("GUILD_REF_HOST_PANEL");
        ls.Add("GUILD_SHOW_AREA_PANEL");
        ls.Add("ARRANGE_MEMBER_POSITION");
        ls.Add("GUILD_QUIT_HINT");
        ls.Add("GUILD_STORAGE_SELECT_ITEM");
        ls.Add("GUILD_STORAGE_SELECT_ITEM_WITH_INV");
        return ls;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "GUILD_REF_HOST_PANEL":
                OnRefHostPanel((string)notification.Body);
                break;
            case "GUILD_SHOW_PANEL":
                OnShowPanel(notification.Body);
                break;
            case "GUILD_SHOW_AREA_PANEL":
                OnShowGuildAreaPanel();
                break;
            case "ARRANGE_MEMBER_POSITION":
                ArrangeMemberPosition((MemberInfo)notification.Body);
                break;
            case "GUILD_QUIT_HINT":
                RefHid();
                break;
            case "GUILD_STORAGE_SELECT_ITEM":
                SelectedWithGuildStorageGoods(notification.Body as GuildStorageGoods);
                break;
            case "GUILD_STORAGE_SELECT_ITEM_WITH_INV":
                SelectedWithInv(notification.Body as InvGameItem);
                break;
        }
    }

    /// <summary>
    /// Adds the name and key pair only when the name is new and va is true. It removes the pair
    /// only when the name exists and va is false. Remove takes the first equal entry from each list
    /// by value, so names and keys must stay unique for the two lists to stay aligned.
    /// </summary>
    private void AddBtLis(string name, string key , bool va = true)
    {
        if (!nameList.Contains(name))
        {
            if (va)
            {
                nameList.Add(name);
                keyList.Add(key);
            }
        }
        else
        {
            if (!va)
            {
                nameList.Remove(name);
                keyList.Remove(key);
            }
        }
    }

    private void _OnGuildStorageItemSelected(InvGameItem item, bool guildStorage = true)
    {
        NewNormalTips tips = ManagerTemplate<UIManager>.instance.CreateTips();
        tips.SetTipsType(TIPS_TYPE.TT_BACKNORAML);
        // HasEquip returns the equipped items to compare against. One item gets a single
        // comparison, two items get one comparison each with different labels, and any other count
        // adds no comparison.
        List<InvGameItem> ls = ManagerTemplate<ItemManager>.instance.HasEquip(item);
        bool flag = ManagerTemplate<ItemManager>.instance.CanUse(item.itemcfg);
        if (ls.Count == 1)
        {
            InvGameItem mItem = ls[0];
            tips.AddCompare(mItem, "佩戴后属性");
        }
        else if (ls.Count == 2)
        {
            InvGameItem mItem1 = ls[0];
            InvGameItem mItem2 = ls[1];

            tips.AddCompare(mItem1, "对比右手");
            tips.AddCompare(mItem2, "对比左手");
        }

        #region 兑换丢弃按钮

        if (guildStorage)
        {
            AddBtLis("兑换", "exchange");
            // Only the Leader position gets the discard button, while every member is offered
            // exchange for storage items.
            if (ManagerTemplate<GuildManager>.instance.memberInfo.position == (int)GuildConfig.MemberPosition.Leader)
            {
                AddBtLis("丢弃", "discard");
            }
        }
        else 
        {
            AddBtLis("捐献", "donate");
        }
        // Buttons appear in the order they were added, and ClickTipsBt receives the key of the
        // button pressed.
        tips.CreateBtList(nameList.ToArray(), keyList.ToArray(), new System.Action<string, NewNormalTips>(ClickTipsBt));
        // Cleared here so the next selection starts with no leftover buttons.
        nameList.Clear();
        keyList.Clear();
        #endregion

        // The second argument is true for inventory items, that is, when the tips are for
        // donating.
        tips.ShowTipsGuildStorage(item, !guildStorage);
        // The donor name line is shown only for storage goods with a non-empty player_name; for
        // inventory items _selectedGoods is null.
        if (_selectedGoods != null)
        {
            if (_selectedGoods.player_name.Length > 0)
            {
                tips.txtDonateName.gameObject.SetActive(true);
                tips.txtDonateName.overflowMethod = UILabel.Overflow.ResizeFreely;
                tips.txtDonateName.text = "捐献者 : " + _selectedGoods.player_name;
            }
        }

    }

    private void SelectedWithGuildStorageGoods(GuildStorageGoods goods)
    {
        if (goods == null)
            return;
        _selectedGoods = goods;
        _selectGoodsInv = null;
        // Converts the storage goods into a client item, so storage items and inventory items
        // share the same tips path.
        ClientGoodsInfo info = ClientGoodsInfo.fromGoodsInfoList(goods.goods);
        InvGameItem item = new InvGameItem(info);
        _OnGuildStorageItemSelected(item);
    }

    private void SelectedWithInv(InvGameItem item)
    {
        _selectedGoods = null;
        _selectGoodsInv = item;
        _OnGuildStorageItemSelected(item, false);
    }

    private void ClickTipsBt(string keyName, NewNormalTips tips)
    {
        switch (keyName)
        {
            // Exchange runs three checks in order: time, currency, then protecting. The first
            // check that fails shows its tip and stops without sending anything.
            case "exchange":
                if (_selectedGoods == null)
                    return;
                ClientGoodsInfo info = ClientGoodsInfo.fromGoodsInfoList(_selectedGoods.goods);
                InvGameItem item = new InvGameItem(info);
                bool canExchange = ManagerTemplate<GuildManager>.instance.CanExchangeByTime(_selectedGoods);
                if (!canExchange)
                {
                    TipsManager.ShowTip(565);
                    return;
                }
                canExchange = ManagerTemplate<GuildManager>.instance.CanExchangeByCurrency(item.itemcfg, _selectedGoods);
                if (!canExchange)
                {
                    // The tip argument is the shortfall: donatePrice times the stack total, minus
                    // the player's donate. For example, a price of 10, a total of 3 and a donate
                    // of 25 show 5.
                    TipsManager.ShowTip(567, new string[] {(item.itemcfg.donatePrice * _selectedGoods.goods.total - PlayerManager.me.donate).ToString() });
                    return;
                }
                canExchange = ManagerTemplate<GuildManager>.instance.CanExchangeByProtecting(_selectedGoods);
                if (!canExchange)
                {
                    TipsManager.ShowTip(564);
                    return;
                }
                (Facade.RetrieveProxy(GuildProxy.NAME) as GuildProxy).ExchangeGuildStorageItem(item.miteminfo.id);
                // The tips close only after the request has been handed to the proxy.
                ManagerTemplate<UIManager>.instance.CloseTips();
                break;
            case "discard":
                (Facade.RetrieveProxy(GuildProxy.NAME) as GuildProxy).DiscardGuildStorageItem(_selectedGoods.goods.id);
                ManagerTemplate<UIManager>.instance.CloseTips();
                break;
            case "donate":
                if (_selectGoodsInv == null)
                    return;
                // Donation skips GuildProxy and sends the request directly through
                // ProtocolManager, with the inventory item id cast to int.
                GuildStorageDonateReq req = new GuildStorageDonateReq();
                req.id = (int)_selectGoodsInv.miteminfo.id;
                PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.GUILD_STORAGE_DONATE_REQ, req);
                ManagerTemplate<UIManager>.instance.CloseTips();
                break;
        }
    }

    private void ArrangeMemberPosition(MemberInfo info)
    {
        if (MemberViewPage != null)
        {
            MemberViewPage.ArrangeMemberPosition(info);
        }
    }

    private void OnShowGuildAreaPanel()
    {
          // Toggles the activity panel, showing it if hidden and closing it if shown, and keeps
          // GuildAreaHelpPanel in step.
          if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Guild/GuildActivityPanel"))
          {
              GuildAreaHelpPanel = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/GuildActivityPanel", true);  
          }
          else
          {
              ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Guild/GuildActivityPanel", true);
              GuildAreaHelpPanel = null;

          }

    }



    private void OnRefHostPanel(string funType = null)
    {
        Panel GuildHostPanel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Guild/GuildHostPanel");
        if (GuildHostPanel != null)
        {           
            // When the host panel is already open, players in a guild see the manager view for
            // funType and everyone else sees the apply view; if the panel is not open, it is
            // simply opened.
            if (PlayerManager.me.guild_id > 0)
            {                
                GuildHostPanel.GetComponent<GuildHostPanel>().ShowManagerView(funType);
            }
            else
            {             
                GuildHostPanel.GetComponent<GuildHostPanel>().ShowApplyView();
            }
        }
        else
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/GuildHostPanel");
        }
    }

    private void OnShowPanel(object param)
    {
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Guild/GuildPanel"))
        {
            if (param != null)
            {
                // The body is cast to string and passed on to the panel. Nothing happens when the
                // guild panel is already showing.
                GameObject _GuildHostPanel = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/GuildPanel", true, (string)param);
            }
            else
            {
                GameObject _GuildHostPanel = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/GuildPanel", true);
            }
        }
    }

    public override void OnRegister()
    {

    }

    public override void OnRemove()
    {
        // Unsubscribes the handlers the constructor registered, passing the same delegates so that
        // each one can be matched.
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_APPLIED_PLAYER_LIST_COMP", this.UpdateGuildIconRedHint);
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_GUILD_MEMBER_INFO", this.UpdateGuildIconRedHint);
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_MEMBER_LIST_COMP", this.OnGetMemberList);
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_GUILD_INFO_COMP", this.OnGetGuildInfoComp);
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_GUILD_MEMBER_INFO", this.OnGuildMemberInfoChanged);
        EventManager.instance.RemoveEventListener(EventManager.instance, "GUILD_MEMBER_SHINE", this._MemberShine);
        ProtocolManager.instance.RemoveProtocolListent((ushort)PROTOCALBACK.GUILD_MATCH_REQ, this._HallShine);
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_PREPARED", this.OnEnter);
    }
}
