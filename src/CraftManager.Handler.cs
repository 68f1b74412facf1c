/*
 * Sets up and tears down the manager. OnInit loads one config table per callback of a repeating
 * delayed call, thirteen steps in all. On the next call it registers protocol and event listeners
 * and builds the compose menu if the player level is already known. OnDispose removes the same
 * listeners. The response handlers turn server replies into events, notifications, sounds or
 * stored state, while level changes and goods updates rebuild the menu or rerun the red-point
 * checks.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using Config;
using PrireLin;
using UnityEngine;
using JsonFx.Json;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// 强化 制作 合成 继承 洗练 鉴定
/// </summary>
public partial class CraftManager : ManagerTemplate<CraftManager> {
    protected override void OnInit() {
        mAsynLoadIndex = 0;
        // The counter advances once per callback, so each table loads on its own call. After case
        // 13 the default branch runs once, registers the listeners and returns Exit.
        DelayCallManager.Instance().AddDelay(new DelayCallManager.MsgCallbackRepeat((msgArg) => {
            ++mAsynLoadIndex;
            switch (mAsynLoadIndex) {
            case 1:
                ListUtils.ForEach(ref ConfigDataManage.getInstance().SpiritDataTbl.data, (e) => {
                    // DictionAdd logs a duplicate key and keeps the later row.
                    DictionAdd(ref mDicTplSpiritData, e.equipId, e);
                });
                return DelayCallManager.Repeat.Continue;
            case 2:
                ListUtils.ForEach(ref ConfigDataManage.getInstance().ComposecfgTbl.data, (e) => {
                    DictionAdd(ref mDicTplComposeCfg, e.id, e);
                });
                return DelayCallManager.Repeat.Continue;
            case 3:
                ListUtils.ForEach(ref ConfigDataManage.getInstance().ResolvecfgTbl.data, (e) => {
                    DictionAdd(ref mDicTplResolveCfg, e.goodsId, e);
                });
                return DelayCallManager.Repeat.Continue;
            case 4:
                ListUtils.ForEach(ref ConfigDataManage.getInstance().StrengthenTbl.data, (e) => {
                    DictionAdd(ref mDicTplStrengthen, e.strengthenLevel, e);
                });
                return DelayCallManager.Repeat.Continue;
            case 5:
                ListUtils.ForEach(ref ConfigDataManage.getInstance().StrengthenRatioTbl.data, (e) => {
                    DictionAdd(ref mDicTplStrengRatio, e.position, e);
                });
                return DelayCallManager.Repeat.Continue;
            case 6:
                ListUtils.ForEach(ref ConfigDataManage.getInstance().GradualecfgTbl.data, (e) => {
                    DictionAdd(ref mDicTplGraduale, e.id, e);
                });
                return DelayCallManager.Repeat.Continue;
            case 7:
                ListUtils.ForEach(ref ConfigDataManage.getInstance().SpecialEffectChangeDataTbl.data, (e) => {
                    // Composite keys use DictionKey and GetSpiritKey, the same helpers the getters
                    // call, so lookups find these rows.
                    DictionAdd(ref mDicTplSpecialEffectChange, DictionKey(e.type, e.level), e);
                });
                return DelayCallManager.Repeat.Continue;
            case 8:
                ListUtils.ForEach(ref ConfigDataManage.getInstance().SpecialEffectDataTbl.data, (e) => {
                    DictionAdd(ref mDicTplSpecialEffectpl, e.id, e);
                });
                return DelayCallManager.Repeat.Continue;
            case 9:
                ListUtils.ForEach(ref ConfigDataManage.getInstance().SpiritCostDataTbl.data, (e) => {
                    DictionAdd(ref mDicTplspriritCost, GetSpiritKey(e.innerLevel, e.level, e.color), e);
                });
                return DelayCallManager.Repeat.Continue;
            case 10:
                ListUtils.ForEach(ref ConfigDataManage.getInstance().DataStrengthenLvRatioTbl.data, (e) => {
                    DictionAdd(ref mDicTplStrengthenLVRatio, DictionKey(e.level, e.color), e);
                });
                return DelayCallManager.Repeat.Continue;
            case 11:
                ListUtils.ForEach(ref ConfigDataManage.getInstance().DataReplaceTbl.data, (e) => {
                    DictionAdd(ref mDicTplRefresh, e.lv + "&" + e.innerLevel, e);
                });
                return DelayCallManager.Repeat.Continue;
            case 12:
                mTplStrengthlimit = ConfigDataManage.getInstance().StrenLvLimitDataTbl;
                return DelayCallManager.Repeat.Continue;
            case 13:
                mTplTransfer = ConfigDataManage.getInstance().DataStrengthenExtendTbl;
                return DelayCallManager.Repeat.Continue;
            default:
                // The handlers registered here can run only after every table above has been
                // loaded.
                ProtocolManager.instance.AddProtocolListent(CommandCode.GOODS_STRENGTHEN_EQUIP_RESP, OnGetStrengthenResp);
                ProtocolManager.instance.AddProtocolListent(CommandCode.GOODS_BUY_STRENGTHEN_NUM_RESP, OnGetBuyStrengthenNumResp);
                ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_RESOLVE_EXP_RESP, OnGetPlayerResolveExp);
                ProtocolManager.instance.AddProtocolListent(CommandCode.GOODS_SPIRIT_USE_RESP, OnGetSpirtResp);


                EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO", OnGetHeroInfo);
                EventManager.instance.AddEventListener(EventManager.instance, "EQUIPMENT_UPDATE", OnPlayerGoodsUpdate);
                EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", OnPlayerGoodsUpdate);
                EventManager.instance.AddEventListener(ItemManager.instance, "STORAGE_DATA_READY", OnPlayerGoodsUpdate);
                EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", OnPlayerInfoUpdate);

                // Asks PlayerManager to raise UPDATE_PLAYER_INFO on this manager when the level
                // property changes, which reaches OnPlayerInfoUpdate.
                GameEventNeedNotify gameMsg = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
                gameMsg.addIntProp(PlayerProperty.IntPropertyUpdateType.lv);
                ManagerTemplate<PlayerManager>.instance.addGameEventNotify(gameMsg);

                // If the level is already known, the menu is built now; otherwise it waits for
                // GET_HERO_INFO.
                if (GetPlayerLv() > 0) {
                    OnGetHeroInfo();
                }

                return DelayCallManager.Repeat.Exit;
            }
        }), null, 1, true, false, true);
    }

    protected override void OnDispose() {
        // Mirrors the registrations in OnInit's final step, using the same handlers and targets.
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GOODS_STRENGTHEN_EQUIP_RESP, OnGetStrengthenResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GOODS_BUY_STRENGTHEN_NUM_RESP, OnGetBuyStrengthenNumResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_RESOLVE_EXP_RESP, OnGetPlayerResolveExp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GOODS_SPIRIT_USE_RESP, OnGetSpirtResp);

        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_HERO_INFO", OnGetHeroInfo);
        EventManager.instance.RemoveEventListener(EventManager.instance, "EQUIPMENT_UPDATE", OnPlayerGoodsUpdate);
        EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", OnPlayerGoodsUpdate);
        EventManager.instance.RemoveEventListener(ItemManager.instance, "STORAGE_DATA_READY", OnPlayerGoodsUpdate);
        EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", OnPlayerInfoUpdate);

    }

    private void OnPlayerGoodsChanged() {
        Facade.Instance.SendNotification("SHOW_RANDOM_SPECIAL_EFFECT"); //重新生成可选的装备特效
    }

    /// <summary>
    /// Primes the level cache before ClassifyRecipe filters configs by level.
    /// </summary>
    void OnGetHeroInfo(params object[] args) {
        GetPlayerLv();
        ClassifyRecipe();
    }

    private void OnPlayerInfoUpdate(params object[] args) {
        // Rebuilds the menu only when the level differs from the cached one. The cache is updated
        // first so the rebuild filters with the new level.
        if (mPrevPlayerLV != PlayerManager.me.lv) {
            mPrevPlayerLV = PlayerManager.me.lv;
            // ClassifyRecipe replaces a classification still running, so the menus are built once.
            mRecipelist = new List<Recipe>();
            ClassifyRecipe();
        }
    }

    private bool CheckComposeCfgHasEnoughLv(List<Config.Composecfg> lisCfg) {
        // Uses the lowest level among the configs: levels 40, 25 and 60 give 25, so a player at 25
        // or above passes. An empty list leaves int.MaxValue, and the check fails.
        int lv = int.MaxValue;
        ListUtils.ForEach(ref lisCfg, (Config.Composecfg cfg) => {
            if (lv > cfg.lv) {
                lv = cfg.lv;
            }
        });
        return GetPlayerLv() >= lv;
    }

    public bool GetIsRecipeOpen(Config.Composecfg recipe) {
        // Applies the same sex, career and level filters as ClassifyRecipe to a single config. A
        // null config is never open.
        if (recipe == null) return false;

        bool isOpen = false;

        if (recipe.sex != PlayerManager.me.sex && recipe.sex != ConfigGroup.SEX_UNLIMITED) {
            return false;
        }

        if (recipe.career == PlayerManager.me.career || recipe.career == ConfigGroup.CAREER_UNLIMITED) {
            if (recipe.lv <= GetPlayerLv()) {
                isOpen = true;
            }
        }

        return isOpen; 
    }

    /// <summary>
    /// 强化选出后 刷新
    /// </summary>
    private void OnGetStrengthenResp(params object[] args) {
        // The reply object is read only when the first argument is 0. Status 1 dispatches the
        // success event and sound; any other status dispatches the failure ones.
        if ((int)args[0] == 0) {
            GoodsStrengthenEquipResp vo = args[1] as GoodsStrengthenEquipResp;
            if (vo.status == 1) {
                EventManager.instance.DispatchEvent(ManagerTemplate<CraftManager>.instance, "CRAFT_STRENGTHEN_SUCCESS", vo);
                MusicManager.instance.furnaceStrengthenMusic();
            } else {
                EventManager.instance.DispatchEvent(ManagerTemplate<CraftManager>.instance, "CRAFT_STRENGTHEN_FAIL", vo);
                MusicManager.instance.craftOperateFailMusic();
            }
        }
    }

    /// <summary>
    /// 购买强化石后 刷新
    /// </summary>
    private void OnGetBuyStrengthenNumResp(params object[] args) {
        if ((int)args[0] == 0) {
            GoodsBuyStrengthenNumResp vo = args[1] as GoodsBuyStrengthenNumResp;
            // Status 1 forwards the reply as a notification; any other status only sends an error
            // log.
            if (vo.status == 1) {
                Facade.Instance.SendNotification("CRAFT_STRENGTHEN_ITEM_CHANCE_UPDATE", vo);
            } else {
                ErrorLogManager.instance.SendErrorLog("Error: Buy Strengthne Num Fail");
            }
        }
    }

    /// <summary>
    /// 分解玩家等级限制
    /// </summary>
    private void OnGetPlayerResolveExp(params object[] args) {
        if ((int)args[0] == 0) {
            PlayerResolveExpResp vo = args[1] as PlayerResolveExpResp;
            // The reply is stored for GetPlayerResExp. A null reply leaves the previous value in
            // place.
            if (vo != null) {
                SetPlayerResExp(vo);
            }
        }
    }

    /// <summary>
    /// 装备武魂
    /// </summary>
    /// <param name="err"></param>
    private void OnGetSpirtResp(params object[] args) {
        if ((int)args[0] == 0) {
            GoodsSpiritUseResp resp = args[1] as GoodsSpiritUseResp;
            EventManager.instance.DispatchEvent(ManagerTemplate<CraftManager>.instance, "CRAFT_ZHULING_SUCCESS", resp);
            MusicManager.instance.furnaceSuccinctMusic();
        } else {
            // A non-zero code is logged with its value, and no event is sent.
            JZLog.LogError("recept SpirtResp fail" + (int)args[0]);
        }
    }

    void OnPlayerGoodsUpdate(params object[] args) {
        // A goods change reruns the page hint checks and asks for the special effects to be
        // regenerated.
        CheckCraftFunctionHint();
        OnPlayerGoodsChanged();
    }
}
