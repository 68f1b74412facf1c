/*
 * Shows the player's collectible cards for one chapter at a time, in a looping scroll view of
 * three-card rows, with chapter tabs, page dots and an "owned only" toggle. SetCardItemShow loads
 * and sorts the full card list once, then selects the first chapter. Each chapter click filters
 * the cached list into m_cardsList, re-sorts it and calls CardShow, which rebuilds the dots and
 * rows. CardManager.usingCardId is shared state: when positive it overrides the clicked chapter
 * and scrolls to that card's row, and it is cleared once used or when the panel is disabled. While
 * the panel is enabled, card-raise and backpack events refresh matching rows in place.
 */
using Config;
using PrireLin.Managers;
using System.Collections.Generic;
using UnityEngine;

public class CardCollectPanel : UIViewBase {
    public UIButton isHaveBtn;//是否拥有按钮
    public UISprite IsHaveSprite; //是否拥有
    public UIButton DetialBtn;//详情
    public LoopScrollView loopScrollView;//卡片滑动
    public UIPanel CardPanel;//卡牌显示框
    /// <summary>
    /// When true, CardShow lists only cards that are present in cardDic with a star above zero.
    /// </summary>
    public bool isHave = false;//是否显示拥有
    private bool isAll = true;//是否显示所有卡牌
    public GameObject tips;
    public PhalanxBox phxboxChapter;
    public UISprite imgSelectChapter;
    /// <summary>
    /// Index of the chapter on display; -1 makes the first _OnClickChapter call rebuild the list.
    /// </summary>
    private int m_curChapterIndex = -1;
    /// <summary>
    /// One mask sprite per chapter tab, in tab order; the mask is shown on every tab except the
    /// selected one.
    /// </summary>
    private List<UISprite> m_imgMaskList = new List<UISprite>();
    public PhalanxBox phxboxDot;
    public UISprite imgDotLight;
    public UICenterOnChild centerOnChild;
    /// <summary>
    /// Every card passed to SetCardItemShow, in _SortCards order; chapter filtering copies from
    /// this list.
    /// </summary>
    private List<CfgPlayerCard> m_cards = new List<CfgPlayerCard>();
    /// <summary>
    /// Cards of the selected chapter after sorting; CardShow and the backpack refresh read this
    /// list.
    /// </summary>
    private List<CfgPlayerCard> m_cardsList = new List<CfgPlayerCard>();
    /// <summary>
    /// Makes _Init run only once, so later SetCardItemShow calls keep the first card list and only
    /// reselect chapter tab 0.
    /// </summary>
    private bool m_inited = false;
    private void Awake() {
        Pool.GetComponent<UIEventListener>(isHaveBtn).onClick = OnClickIsHaveBtn;
        Pool.GetComponent<UIEventListener>(DetialBtn).onClick = OnClickDetialBtn;
        centerOnChild.onCenter = _OnCenter;
    }
    private void OnEnable() {
        // Listeners are added here and removed in OnDisable, so refreshes reach the panel only
        // while it is shown.
        EventManager.AddListener(CardManager.instance, "ON_PLAYER_RAIED_CARD", _UpdateInfo, false, false);
        EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnBackpackUpdated, false, false);
        base.OnEnable();
    }
    private void OnDisable()
    {
        // Clears any pending jump-to-card request so that it cannot apply the next time the panel
        // opens.
        CardManager.instance.usingCardId = -1;
		EventManager.RemoveListener (CardManager.instance, "ON_PLAYER_RAIED_CARD", _UpdateInfo);
        EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnBackpackUpdated);
    }
    /// <summary>
    /// For each card of the current chapter, pushes its latest config into the scroll rows. The row
    /// filter returns 0 for rows whose UpdateData accepts the card and -1 for the rest, and matched
    /// items have their card count refreshed.
    /// </summary>
    private void _OnBackpackUpdated(params object[] args)
    {
        for (int i = 0; i < m_cardsList.Count; i++)
        {
            CfgPlayerCard cardCfg = CardManager.instance.GetCardById(m_cardsList[i].cardId);
            if (cardCfg != null)
            {
                loopScrollView.UpdateData(delegate(LoopScrollViewItemData _data)
                {
                    CollectionScrollViewData _itemData = _data as CollectionScrollViewData;
                    if (_itemData.UpdateData(cardCfg))
                    {
                        return 0;
                    }
                    return -1;
                }, false, delegate(LoopScrollViewObject item, LoopScrollViewItemData itemData)
                {
                    CollectionScrollView card = item.mWidget.GetComponent<CollectionScrollView>();
                    card.UpdateCardNum(cardCfg.cardId);
                });
            }
        }
    }
    private void _InitChapterList() {
        var list = CardManager.instance.CardChapterTpl.data;
        if (list != null) {
            var count = list.Count;
            // Lays out one row with one tab per chapter.
            phxboxChapter.Reset(count, 1, count);
            m_imgMaskList.Clear();
            Texture tex = null;
            ButtonHint hint = null;
            for (int i = 0; i < count; ++i) {
                // All tabs share one handler, which finds the chapter from the tab's position in
                // items, so tab order must match the order of CardChapterTpl.data.
                UIEventListener.Get(phxboxChapter.items[i]).onClick = _OnClickChapter;
                tex = Pool.GetPrefab("UI/Texture/CardCollection/" + list[i].chapterIcon) as Texture;
                phxboxChapter.items[i].GetComponent<UITexture>().mainTexture = tex;
                m_imgMaskList.Add(UIUtil.GetChildByName<UISprite>(phxboxChapter.items[i], "imgMask"));
                hint = phxboxChapter.items[i].GetComponentInChildren<ButtonHint>();
                if (null != hint)
                {
                    // Binds the tab's hint to a red-point key built from the chapter id.
                    ManagerTemplate<RedPointManager>.instance.bindView("CARD_CHAPTER_" + list[i].chapterId, hint);
                }
            }
        }
        else {
            phxboxChapter.Reset(0, 0, 0);
        }
    }

    /// <summary>
    /// Stable three-bucket partition that keeps input order inside each bucket. First come cards
    /// owned below max star whose collected count equals the next-star cost. Second come cards
    /// below max star that are short of the cost, or not yet in cardDic, and have copies in the
    /// backpack. Everything else comes last. Example: star 2 of 5 with num 3 and a next cost of 3
    /// goes first; the same card with num 2 and one copy in the backpack goes second.
    /// </summary>
    List<CfgPlayerCard> _SortCards(List<CfgPlayerCard> _cards)
    {
        var cards = _cards;
        var starOverCards = new List<CfgPlayerCard>();
        var starCanUpCards = new List<CfgPlayerCard>();
        var otherCards = new List<CfgPlayerCard>();
        NetProtocol.PlayerCardInfo cardInfo;
        for (int i = 0; i < cards.Count; ++i)
        {
            if (CardManager.instance.cardDic.ContainsKey(_cards[i].cardId))
            {
                cardInfo = CardManager.instance.cardDic[_cards[i].cardId];
                int star = cardInfo.star;
                int value = cardInfo.num;
                // Cost of reaching the next star, star + 1.
                int cost = CardManager.instance.GetCardLevelUpCostNum(_cards[i].cardId, star + 1);
                int curCardNum = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(_cards[i].cardId);
                if (star < _cards[i].maxStar && value == cost)
                {
                    starOverCards.Add(_cards[i]);
                }
                else if (star < _cards[i].maxStar && value < cost && curCardNum > 0)
                {
                    starCanUpCards.Add(_cards[i]);
                }
                else
                {
                    otherCards.Add(_cards[i]);
                }
            }
            else
            {
                int curCardNum = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(_cards[i].cardId);
                if (curCardNum > 0)
                {
                    starCanUpCards.Add(_cards[i]);
                }
                else
                {
                    otherCards.Add(cards[i]);
                }
            }
        }

        List<CfgPlayerCard> sortList = new List<CfgPlayerCard>();
        sortList.AddRange(starOverCards);
        sortList.AddRange(starCanUpCards);
        sortList.AddRange(otherCards);
        return sortList;
    }
    /// <summary>
    /// Entry point; the chapter tabs must exist, because tab 0 is selected straight after
    /// initialisation.
    /// </summary>
    public void SetCardItemShow(List<CfgPlayerCard> _cards) {
        _Init (_cards);
        _OnClickChapter (phxboxChapter.items [0]);
    }
    private void _Init(List<CfgPlayerCard> _cards)
    {
        if(!m_inited)
        {
            _InitChapterList ();
            m_cards = _SortCards(_cards);
            m_inited = true;
        }
    }
    private void OnClickIsHaveBtn(GameObject go)
    {
        isHave = !isHave;
        IsHaveSprite.gameObject.SetActive(isHave);
        CardShow();
        CardPanel.clipOffset = new Vector2(0f, 0f);
    }
    private void OnClickDetialBtn(GameObject go)
    {
        TextTip.show(14);
    }

    /// <summary>
    /// Takes the chapter from usingCardId when it is positive, otherwise from the clicked tab's
    /// index. Nothing is rebuilt when the index is not found or is already on display, but
    /// usingCardId is cleared at the end in every case.
    /// </summary>
    private void _OnClickChapter(GameObject go){
        int index = 0;
        if (CardManager.instance.usingCardId > 0) {
            var card = CardManager.instance.GetCardById (CardManager.instance.usingCardId);
            if (card != null) {
                index = CardManager.instance.CardChapterTpl.data.FindIndex (delegate(CfgPlayerCardChapter it) {
                    return it.chapterId == card.chapterId;
                });
            }
        } else {
            index = phxboxChapter.items.FindIndex (delegate(GameObject it) {
                return it == go;
            });
        }
        if(index >= 0 && index != m_curChapterIndex){
            imgSelectChapter.transform.localPosition = phxboxChapter.items[index].transform.localPosition;
            int chapterId = CardManager.instance.CardChapterTpl.data[index].chapterId;
            List<int> chpaterList = new List<int>();
            chpaterList.Add(chapterId);
            _FilterCardByChapter(chpaterList);
            // Sorting by cardId first gives each bucket of the stable _SortCards partition
            // ascending id order.
            m_cardsList.Sort(delegate(CfgPlayerCard a, CfgPlayerCard b) {
                return a.cardId.CompareTo(b.cardId);
			});
			m_cardsList = _SortCards (m_cardsList);
            // Runs before usingCardId is cleared below, so InitScrollViewDataLit can still scroll
            // to the requested card.
            CardShow();
            m_curChapterIndex = index;
            for (int i = 0; i < m_imgMaskList.Count; i++) {
                if (null != m_imgMaskList[i])
                {
                    m_imgMaskList[i].gameObject.SetActive(i != index);
                }
            }
        }
        CardManager.instance.usingCardId = -1;
    }
    /// <summary>
    /// Shows one dot per scroll row, laid out in a single row.
    /// </summary>
    private void _InitDot(int amount) {
        imgDotLight.gameObject.SetActive(amount > 0);
        if (amount > 0)
        {
            phxboxDot.Reset(1, amount, amount);
            // Centres the dot row on zero: with 3 dots and an x spacing of 20 the box moves to
            // -20, which puts the dots at -20, 0 and 20.
            phxboxDot.transform.localPosition = new Vector3(-(amount - 1) / 2.0f * phxboxDot.m_Spacing.x, 0, 0);
            // The highlight starts on the first dot and is offset by the box position, because the
            // dots are children of the box.
            imgDotLight.transform.localPosition = phxboxDot.items[0].transform.localPosition + phxboxDot.transform.localPosition;
        }
        else {
            phxboxDot.Reset(0, 0, 0);
        }
    }
    /// <summary>
    /// Called when the scroll view centres a row; moves the highlight onto the dot with that row's
    /// index.
    /// </summary>
    private void _OnCenter(GameObject centerObj) {
        _OnCenter(loopScrollView.ChooseItemIndex(centerObj));
    }
    private void _OnCenter(int index) {
        // A negative index leaves the highlight where it is.
        if (index >= 0)
        {
            imgDotLight.transform.localPosition = phxboxDot.items[index].transform.localPosition + phxboxDot.transform.localPosition;
        }
    }
    /// <summary>
    /// Builds one scroll item per three cards, each holding a fixed three-slot array whose missing
    /// trailing slots stay null. Example: 7 cards give rows 0–2, 3–5 and 6 with two null slots, so
    /// 3 items. An empty list hides the scroll view.
    /// </summary>
    private void InitScrollViewDataLit(List<CfgPlayerCard> listCfg)
    {
        if(null == listCfg || listCfg.Count == 0)
        {
			loopScrollView.gameObject.SetActive(false);
            return;
        }
        loopScrollView.gameObject.SetActive(true);
        List<LoopScrollViewItemData> numList = new List<LoopScrollViewItemData>();
        int num = 3;
        int count = listCfg.Count;
        for (int i = 0; i < count; i++)
        {
            CollectionScrollViewData curData = new CollectionScrollViewData();
            CfgPlayerCard[] tempList = new CfgPlayerCard[3];
            for (int j = i; j < count && j < i + num; j++)
            {
                tempList[j - i] = listCfg[j];
            }
            curData.SetData(tempList);

            numList.Add(curData);
            // Together with the loop's own increment, this moves i forward by num to the start of
            // the next row.
            i = i + num - 1;
        }
        int initIndex = 0;
        if (CardManager.instance.usingCardId > 0) {
            var index = listCfg.FindIndex (delegate(CfgPlayerCard it) {
                return it.cardId == CardManager.instance.usingCardId;
            });
            // Converts the card's position into its row: card 4 with num 3 lands in row 1. A card
            // that is not in the list keeps row 0.
            initIndex = index < 0 ? initIndex : index / num;
            CardManager.instance.usingCardId = -1;
            _OnCenter (initIndex);
        }
        loopScrollView.Init(numList, OnScrollViewItemInit, initIndex);

        // Scrolling is enabled only when there is more than one row.
        if (numList.Count > 1)
        {
            loopScrollView.mScrollView.enabled = true;
        }
        else
        {
            loopScrollView.mScrollView.enabled = false;
        }
    }
    private void OnScrollViewItemInit(LoopScrollViewObject item, LoopScrollViewItemData _data)
    {
        CollectionScrollViewData itemData = _data as CollectionScrollViewData;
        CollectionScrollView card = item.mWidget.GetComponent<CollectionScrollView>();
        card.SetData(itemData.GetData());
    }

	/// <summary>
	/// 过滤章节卡牌
	/// </summary>
	/// <param name="chapters">chapters</param>
	private void _FilterCardByChapter(List<int> chapters = null)
    {
        // Empties m_cardsList and refills it with the m_cards entries whose chapter is in the
        // list. With a null or empty list, m_cardsList is pointed at m_cards itself rather than
        // copied.
        m_cardsList.Clear();
		if (chapters != null && chapters.Count > 0) {
			for (int i = 0; i < m_cards.Count; i++) {
				if (chapters.Contains(m_cards[i].chapterId)) {
					m_cardsList.Add (m_cards [i]);
				}
			}
		} else {
			m_cardsList = m_cards;
		}
    }
    //卡片数据赋值显示
    public void CardShow()
    {
        // Builds the list to display: the whole chapter, or only its owned cards when isHave is
        // set.
        List<CfgPlayerCard> listCfg = null;
        if (isHave)
        {
            int cfgNum = m_cardsList.Count;
            listCfg = new List<CfgPlayerCard>();
            for (int i = 0; i < cfgNum; i++)
            {
                CfgPlayerCard _card = m_cardsList[i];
                if (CardManager.instance.cardDic.ContainsKey(_card.cardId) && CardManager.instance.cardDic[_card.cardId].star > 0)
                {
                    listCfg.Add(_card);
                }
            }
        }
        else
        {
            listCfg = m_cardsList;
        }

        // Ceiling division of the visible count by 3, which matches the number of rows
        // InitScrollViewDataLit builds: 7 cards give (7+2)/3 = 3 dots.
        _InitDot ((listCfg.Count + 2) / 3);
        InitScrollViewDataLit(listCfg);
        // Returns the scroll view to its start once the rows are rebuilt.
        loopScrollView.mScrollView.ResetPosition();
    }

    /// <summary>
    /// Handles a raised card: takes the PlayerCardInfo from the first argument, looks up its config
    /// and lets each row's UpdateData decide whether it holds that card. A missing or wrong-typed
    /// argument, or an unknown card id, returns without changes.
    /// </summary>
    private void _UpdateInfo(params object[] args)
    {
        NetProtocol.PlayerCardInfo newCardInfo;
        if (args != null && args.Length > 0)
        {
            newCardInfo = args[0] as NetProtocol.PlayerCardInfo;
            if (newCardInfo == null)
            {
                return;
            }
			CfgPlayerCard cardCfg = CardManager.instance.GetCardById(newCardInfo.card_id);
            if (cardCfg == null)
            {
                return;
            }
            loopScrollView.UpdateData(delegate(LoopScrollViewItemData _data)
            {
                CollectionScrollViewData _itemData = _data as CollectionScrollViewData;
                if (_itemData.UpdateData(cardCfg))
                {
                    return 0;
                }
                return -1;
            }, false, null);
        }
    }
}
