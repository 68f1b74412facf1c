/*
 * Holds the player's card collection and derives red point state from config tables and server
 * responses. OnInit loads the card, cost, combination and chapter tables, groups combinations by
 * chapter into CardCombinDic, registers one red point per chapter, and subscribes protocol and
 * backpack events. The full-info, raise-star and activate-combination responses update cardDic,
 * attrDic and combination_ids, then dispatch an event and recompute the collection and combine red
 * points; backpack changes recompute them too. Lookup helpers scan the cost table for a card and
 * star pair, and the combine checks compare owned cards and stars with a combination's
 * requirements.
 */
using System.Collections.Generic;
using System;
using Config;
using NetProtocol;
using PrireLin.Managers;
using System.Linq;
using System.Text;

//卡牌管理器
public class CardManager : ManagerTemplate<CardManager>
{
    private DataPlayerCardChapterTbl _cardChapterTpl;
    private DataPlayerCardCombinationTbl _cardCombinationTpl;
    private DataPlayerCardCostTbl _cardCostTpl;
    private DataPlayerCardTbl _cardTpl;

    /// <summary>
    /// Owned cards keyed by card id; a missing key is treated as star 0 and count 0 by the checks
    /// below.
    /// </summary>
    public Dictionary<int, PlayerCardInfo> cardDic = new Dictionary<int, PlayerCardInfo>();
    /// <summary>
    /// Attribute index to value from obtain_attr, refilled by the full-info and combination
    /// responses.
    /// </summary>
    public Dictionary<byte ,int> attrDic = new Dictionary<byte, int>();

    /// <summary>
    /// Last successful activation response, kept as received.
    /// </summary>
    public ActiveCombinationResp acsp = new ActiveCombinationResp();

    /// <summary>
    /// Built once in OnInit; a chapter without combinations has no key.
    /// </summary>
    public Dictionary<int, List<Config.CfgPlayerCardCombination>> CardCombinDic = new Dictionary<int, List<CfgPlayerCardCombination>>();

    /// <summary>
    /// Active combination ids, set by the full-info or activation response;
    /// GetCombineListByChapterId expects it to be set before it is called.
    /// </summary>
    public int[] combination_ids;

    public DataPlayerCardChapterTbl CardChapterTpl
    {
        get
        {
            return _cardChapterTpl;
        }
    }

    public DataPlayerCardCombinationTbl cardCombinationTpl
    {
        get
        {
            return _cardCombinationTpl;
        }
    }

    //当前装备的卡牌
    public  int usingCardId = -1;


    protected override void OnDispose()
    {
       
    }

    protected override void OnInit()
    {
        _cardTpl = ConfigDataManage.getInstance().DataPlayerCardTbl;
        _cardCostTpl = ConfigDataManage.getInstance().DataPlayerCardCostTbl;
        _cardCombinationTpl = ConfigDataManage.getInstance().DataPlayerCardCombinationTbl;

        // Groups rows in table order, so rows for chapters 1, 2, 1 give key 1 two entries and key
        // 2 one.
        for (int i = 0; i < _cardCombinationTpl.data.Count; i++)
        {
            if (CardCombinDic.ContainsKey(_cardCombinationTpl.data[i].chapterId))
            {
                CardCombinDic[_cardCombinationTpl.data[i].chapterId].Add(_cardCombinationTpl.data[i]);
            }
            else
            {
                CardCombinDic.Add(_cardCombinationTpl.data[i].chapterId, new List<CfgPlayerCardCombination>() { _cardCombinationTpl.data[i] });
            }
        }


        // Must load before _RegisterChapterRedPoint, which reads it to register one red point per
        // chapter.
        _cardChapterTpl = ConfigDataManage.getInstance().DataPlayerCardChapterTbl;



        _RegisterChapterRedPoint();

        ProtocolManager.instance.AddProtocolListent((int)OpCode.GET_ALL_PLAYER_CARD_INFO_RESP, _OnGetAllPlayerCardsInfo);
        ProtocolManager.instance.AddProtocolListent((int)OpCode.RAISE_STAR_RESP, _OnRaiseCard);
        ProtocolManager.instance.AddProtocolListent((int)OpCode.ACTIVE_COMBINATION_RESP, _OnGetActiveCombine);

        // Both backpack events rerun the red point checks, since the star-up check reads item
        // counts.
        EventManager.instance.AddEventListener(ItemManager.instance, ItemUtils.EVENT.BACKPACK_STORAGE_VIEW_RESET, _OnBackpackUpdated);
        EventManager.instance.AddEventListener(EventManager.instance, ItemUtils.EVENT.BACKPACK_UPDATE, _OnBackpackUpdated);
    }

    public CfgPlayerCard GetCardById(int id)
    {
        // Linear scan returning the first match, or null when no card has the id.
        foreach (CfgPlayerCard cfg in _cardTpl.data)
        {
            if (cfg.cardId == id)
            {
                return cfg;
            }
        }
        return null;
    }

    public DataPlayerCardTbl GetAllCardList()
    {
        return _cardTpl;
    }

    /// <summary>
    /// Returns the first cost goods id for the card and star, or 0 when no cost row matches.
    /// </summary>
    public int getCostId(int cardId, int star)
    {
        if (_cardCostTpl != null)
        {
            foreach (CfgPlayerCardCost cost in _cardCostTpl.data)
            {
                if (cost.cardId == cardId && cost.star == star)
                {

                    return cost.goodsCost[0].goodsId;

                }
            }
        }
        return 0;
    }

    //是否可以升星
    public bool GetCardLevelUpCostById(int cardId, int star)
    {
        if (_cardCostTpl != null)
        {
            foreach (CfgPlayerCardCost cost in _cardCostTpl.data)
            {
                if (cost.cardId == cardId && cost.star == star)
                {

                    int cardNum = GetCurCardValue(cost.cardId);

                    int curCardNum = ItemManager.instance.SpecifyItemCount(cost.cardId);



                    // Passes if the stored count covers the cost, or if any item with the card's
                    // id is in the backpack whatever the cost; count 3 against cost 5 with no item
                    // gives false, and no matching row gives false.
                    if (cardNum >= cost.cost || curCardNum > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        return false;
    }

    //根据卡牌id取消耗值
    public CfgPlayerCardCost GetCardCostCFG(int cardId, int star)
    {
        if (_cardCostTpl != null)
        {
            foreach (CfgPlayerCardCost cost in _cardCostTpl.data)
            {
                if (cost.cardId == cardId && cost.star == star)
                {

                    return cost;
                }
            }
        }
        return null;
    }

    //获取对应卡牌,星级对应属性加成
    public string GetCardProperty(int cardId, int star)
    {
        StringBuilder sb = new StringBuilder();
        // Lists only the current career's attributes, one "name+value" line each; an unknown card
        // or star gives an empty string.
        var tpl = GetCardCostCFG(cardId, star);
        if (tpl != null)
        {
            for(int i = 0; i < tpl.effectAttr.Count; i++)
            {
                var type = tpl.effectAttr[i];
                if(type.career == PlayerManager.me.career)
                {
                    for(int j = 0; j < type.addAttr.add.Count; j++)
                    {
                        string s = CardManager.instance.GetPropertyName(type.addAttr.add[j].propertyType);
                        sb.Append(s + "+" + type.addAttr.add[j].propertyValue + "\n");
                    }
                }
            }
        }
        return sb.ToString();
    }

    //根据卡牌id取升级所需值
    public int GetCardLevelUpCostNum(int cardId, int star)
    {
        if (_cardCostTpl != null)
        {
            foreach (CfgPlayerCardCost cost in _cardCostTpl.data)
            {
                if (cost.cardId == cardId && cost.star == star)
                {

                    return cost.cost;
                }
            }
        }
        // int.MaxValue for a missing row makes a check such as count >= cost fail.
        return int.MaxValue;
    }

	public int GetCurCardValue(int cardId)
	{
        int num = 0;

        if (cardDic.ContainsKey(cardId))
        {
            num = cardDic[cardId].num;
        }

        return num;
	}

    //根据章节id取已激活的组合
    public List<int> GetCombineListByChapterId(int ChapterId)
    {
        List<int> list = new List<int>();
        if (CardCombinDic.ContainsKey(ChapterId))
        {
            int i = 0;
            // Keeps the order of combination_ids and adds those belonging to the chapter; an
            // unknown chapter gives an empty list.
            while (i < combination_ids.Length)
            {
                if (CardCombinDic[ChapterId].Exists(h => h.combinationId == combination_ids[i]))
                {
                    list.Add(combination_ids[i]);
                }
                i++;
            }
        }
        return list;
    }


    /// <summary>
    /// Checks only that every required card is owned, not its star; a combination with no cards
    /// returns true.
    /// </summary>
    public bool canActiveCombine(CfgPlayerCardCombination _cfg)
    {
        bool canActive = true;
        for (int i = 0; i < _cfg.combination.Count; i++)
        {
            if (!cardDic.ContainsKey(_cfg.combination[i].cardId))
            {
                canActive = false;
                break;
            }
        }
        return canActive;
    }

    //判断是否满足星级
    public bool CanReallyActiveCombine(CfgPlayerCardCombination _cfg)
    {
       
        for (int i = 0; i < _cfg.combination.Count; i++)
        {
            if (!cardDic.ContainsKey(_cfg.combination[i].cardId))
            {
                return false;
            }
            // Owning a required card at star 2 when star 3 is needed fails the whole combination.
            if (cardDic[_cfg.combination[i].cardId].star < _cfg.combination[i].star)
            {
                return false;
            }
        }
        return true;
    }

    private void _RegisterChapterRedPoint()
    {
        // Keys are CARD_CHAPTER_ plus the chapter id under OS_CARD_COLLECTION, the same keys
        // UpdateCollectionRedPoint switches.
        if (null != _cardChapterTpl && null != _cardChapterTpl.data && _cardChapterTpl.data.Count > 0)
        {
            for (int i = 0; i < _cardChapterTpl.data.Count; i++)
            {
                ManagerTemplate<RedPointManager>.instance.regiestRedPoint("CARD_CHAPTER_" + _cardChapterTpl.data[i].chapterId, null
                    , "OS_CARD_COLLECTION", false);
            }
        }
    }

    public void UpdateCollectionRedPoint()
    {
        // Both lists are cleared so every run decides each chapter afresh.
        canOperateList.Clear();

        cannotOperateList.Clear();
        int star;

        foreach (CfgPlayerCard cfg in GetAllCardList().data)
        {
            // A chapter lights once any of its cards can rise a star, and its later cards are then
            // skipped; if card A fails and card B then passes, the point is turned off and then
            // on, ending lit.
            if (!canOperateList.Contains(cfg.chapterId))
            {
                if (cardDic.ContainsKey(cfg.cardId))
                {
                    star = cardDic[cfg.cardId].star;
                }
                else
                {
                    star = 0;
                }
                // Checks the next star, so an unowned card is checked at star 1.
                if (GetCardLevelUpCostById(cfg.cardId, star + 1))
                {
                    canOperateList.Add(cfg.chapterId);
                    ManagerTemplate<RedPointManager>.instance.updateRedPoint("CARD_CHAPTER_" + cfg.chapterId, true);
                }
                else
                {
                    if (!cannotOperateList.Contains(cfg.chapterId))
                    {
                        cannotOperateList.Add(cfg.chapterId);
                        ManagerTemplate<RedPointManager>.instance.updateRedPoint("CARD_CHAPTER_" + cfg.chapterId, false);
                    }                       
                }
            }
        }
    }

    public void UpdateCombineRedPoint() 
    {
        List<CfgPlayerCardChapter> list = ManagerTemplate<CardManager>.instance.CardChapterTpl.data;
        foreach(CfgPlayerCardChapter chapter in list)
        {
            if (!CardCombinDic.ContainsKey(chapter.chapterId))
            {
                continue;
            }
            List<CfgPlayerCardCombination> combinationList = CardCombinDic[chapter.chapterId];
            foreach(CfgPlayerCardCombination combination in combinationList)
            {
               

                // Already active combinations are skipped; the first inactive one whose
                // requirements are met turns OS_CARD_COMBINE on and ends the scan, otherwise it
                // ends off.
                if(combination_ids != null && combination_ids.Contains(combination.combinationId))
                {
                    continue;
                }
                if (CanReallyActiveCombine(combination))
                {
                    ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_CARD_COMBINE", true);
                    return;
                }
            }
        }

        ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_CARD_COMBINE", false);
    }

    //物品更新时刷新红点
    private void _OnBackpackUpdated(params object[] args)
    {
        UpdateCollectionRedPoint();
        UpdateCombineRedPoint();
    }

    //卡牌图鉴协议
    #region 发送 请求协议
    private void _OnGetAllPlayerCardsInfo(params object[] args)
    {
        // args[0] is the result code; any value other than 0 leaves the current data untouched.
        if ((int)args[0] == 0)
        {
            GetAllPlayerCardInfoResp resp = (GetAllPlayerCardInfoResp)args[1];
            // Full replacement: both dictionaries are cleared and combination_ids reset before
            // refilling, and a card id repeated in the response keeps its last entry.
            cardDic.Clear();
            attrDic.Clear();
            combination_ids = new int[0];
            for (int i = 0; i < resp.cards_info.Length; i++)
            {
                if (!cardDic.ContainsKey(resp.cards_info[i].card_id))
                {
                    cardDic.Add(resp.cards_info[i].card_id, resp.cards_info[i]);
                }
                else
                {
                    cardDic[resp.cards_info[i].card_id] = resp.cards_info[i];
                }
            }

            for (int i = 0; i < resp.obtain_attr.Length; i++)
            {
                if (!attrDic.ContainsKey(resp.obtain_attr[i].index))
                {
                    attrDic.Add(resp.obtain_attr[i].index, (int)resp.obtain_attr[i].data);
                }
                else
                {
                    attrDic[resp.obtain_attr[i].index] = (int)resp.obtain_attr[i].data;
                }
            }

            combination_ids = resp.combination_ids;
            EventManager.instance.DispatchEvent(CardManager.instance, "ON_GET_ALL_PLAYER_CARDS_INFO");

            // Red points are recomputed after the event, from the data just stored.
            CardManager.instance.UpdateCollectionRedPoint();
            CardManager.instance.UpdateCombineRedPoint();
        }
    }

    public RaiseStarResp raiseStarresp;
    private void _OnRaiseCard(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            raiseStarresp = (RaiseStarResp)args[1];

            // Only the raised card is replaced or added; other cards, attrDic and combination_ids
            // keep their values.
            if (cardDic.ContainsKey(raiseStarresp.card_info_list.card_id))
            {
                cardDic[raiseStarresp.card_info_list.card_id] = raiseStarresp.card_info_list;
            }
            else
            {
                cardDic.Add(raiseStarresp.card_info_list.card_id, raiseStarresp.card_info_list);
            }

            EventManager.instance.DispatchEvent(CardManager.instance, EventConst.ON_PLAYER_RAIED_CARD,raiseStarresp.card_info_list);

            CardManager.instance.UpdateCollectionRedPoint();
            CardManager.instance.UpdateCombineRedPoint();
        }
        else
        {
            JZLog.LogError("Erro:" + (int)args[0]);
        }
    }

    private void _OnGetActiveCombine(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            ActiveCombinationResp _resp = (ActiveCombinationResp)args[1];

            acsp = _resp;

            // A new dictionary replaces the old one instead of clearing it, so code holding the
            // old reference keeps the previous values.
            attrDic = new Dictionary<byte, int>();

            for (int i = 0; i < _resp.obtain_attr.Length; i++)
            {
                if (!attrDic.ContainsKey(_resp.obtain_attr[i].index))
                {
                    attrDic.Add(_resp.obtain_attr[i].index, (int)_resp.obtain_attr[i].data);
                }
                else
                {
                    attrDic[_resp.obtain_attr[i].index] = (int)_resp.obtain_attr[i].data;
                }
            }

            combination_ids = _resp.combination_ids;

            EventManager.instance.DispatchEvent(CardManager.instance, EventConst.ON_PLAYER_ACTIVATED_CARD_COMBINE);

            CardManager.instance.UpdateCollectionRedPoint();
            CardManager.instance.UpdateCombineRedPoint();
        }
        else
        {
            JZLog.LogError("erro:" + (int)args[0]);
        }
    }
    #endregion

    /// <summary>
    /// Per-run chapter id sets for UpdateCollectionRedPoint: chapters already lit and chapters
    /// already switched off.
    /// </summary>
    private List<int> canOperateList = new List<int>();
    private List<int> cannotOperateList = new List<int>();

    public string GetPropertyName(string propertyType)
    {
        // For a type T this tries p_T first and falls back to property_T when the text is empty;
        // reading Length needs Get to return a non-null string.
        string res = OTManager.Get("p_" + propertyType);
        if (res.Length == 0)
            res = OTManager.Get("property_" + propertyType);
        return res;
    }
}
