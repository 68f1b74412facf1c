/*
 * Displays one card: its name colour, icon, star level, property text and a progress bar of
 * collected copies against the next-star cost, plus a level-up button and a link to where the card
 * can be obtained. SetInfo reads the card's state from CardManager and ItemManager and passes it
 * to SetStarAndNum, which stores it, decides whether levelling is possible and drives _SetSlider.
 * After the first SetInfo on each enable, a change of star or collected count animates the bar
 * through the Progressing coroutine. _canClick is cleared when a raise-star request is sent and
 * set again when the bar settles or the server refuses.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Config;
using System.Linq;

public class CardItem : MonoBehaviour {
    public GameObject unactiveLabel;
    public UISprite cardMask;
    public UISprite cardIcon;
    public UILabel CardAmountName;
    public UISlider Slider;
    public UIButton LevelUpBtn;
    public UILabel CardAmountLabel;
    public UILabel LevelUpLabel;
    /// <summary>
    /// These fields hold the last values given to SetStarAndNum. UpdateCardNum reuses them, and the
    /// next call compares star and collected count against them to decide whether to animate.
    /// </summary>
    private int _curCardNum;
    private int _curCardValue;
    private int _costNum;
    private int _starLevel;
    private int _maxStar;
    public UISprite LevelUpSprite;

    public int cardId { get; set; }
    public int chapterId { get; set; }
	public bool canStarUp { get; set; }
    public bool canLevelUp { get; set; }
    public Vector3 fromScale;
    public float scaleDuration;
    public GameObject thumbEffect;
    public GameObject levelUpEffect;
    public List<Vector3> rotationTargets;
    public List<float> rotationDurations;
	/// <summary>
	/// While true, the next SetStarAndNum sets the bar without animation; it is reset on every
	/// enable and cleared by SetInfo.
	/// </summary>
	private bool _firstInit = true;
	private bool _canClick = true;
	private TweenAlpha alphaTweener;
    public UILabel txtProperty;
    public UILabel txtActive;
    public UILabel txtMaxStar;
    public UILabel txtLevel;
    public UISprite TitleSprite;
	// 获取途径
	public UILabel txtGoto;
	private CfgPlayerCard _cardCfg;
    public int goodId { get; set; }

	private void Awake() {
		if (LevelUpBtn != null)
        {
			Pool.GetComponent<UIEventListener>(LevelUpBtn).onClick = _OnClickLevelUpBtn;
        }
		if (cardIcon != null)
        {
			Pool.GetComponent<UIEventListener>(cardIcon).onClick = _OnClickCardBtn;
        }
		if (null != txtGoto) {
			// Opens the source panel for this card, with a close parameter that names the card
			// panel prefab.
			Pool.GetComponent<UIEventListener>(txtGoto).onClick = delegate(GameObject go) {
				int cardId = this.cardId;
				// 打开藏书界面
				CloseParam param = new CloseParam();
				param.name = "UI/Prefab/Card/CardPanel";
				TipsManager.ShowMaterialOutPutPanel(cardId, param);
			};
		}
		if (null != Slider) {
			// The alpha tween on the slider foreground, which SetBtnStatus drives.
			alphaTweener = Slider.foregroundWidget.GetComponent<TweenAlpha>();
		}
    }
    private void OnEnable()
    {
		// A freshly shown item draws its bar without animation and accepts clicks.
		_firstInit = true;
		_canClick = true;
    }
    private void _OnClickCardBtn(GameObject go)
    {
		InvGameItem item = new InvGameItem (cardId,0);
        NewNormalTips tips = ManagerTemplate<UIManager>.instance.CreateTips();
		tips.ShowTips(item);
    }

	private void _OnClickLevelUpBtn(GameObject go)
    {
		if(canLevelUp && _canClick)
        {
			// Blocks repeat sends until the next slider update, or the Progressing coroutine it
			// starts, sets _canClick back to true, or the server refuses the request.
			_canClick = false;
            int protocalId = 25004;
            NetProtocol.GoodsChangeReq req = new NetProtocol.GoodsChangeReq();
            req.card_id = cardId;
            // The response listener is added before sending so that it is in place when the reply
            // arrives.
            PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)OpCode.RAISE_STAR_RESP, _OnRaiseStarResp);
            PrireLin.Managers.ProtocolManager.Send(protocalId, req);
            ShowLevelUpEffect();
        }
    }
    /// <summary>
    /// One-shot handler: it removes itself on the first response, and a non-zero first argument
    /// re-enables the button.
    /// </summary>
    private void _OnRaiseStarResp(params object[] args)
    {
        PrireLin.Managers.ProtocolManager.RemoveListener((int)OpCode.RAISE_STAR_RESP, _OnRaiseStarResp);
        // A refused request brings no slider update to free the button.
        if ((int)args[0] != 0)
        {
            _canClick = true;
        }
    }
    private void ShowLevelUpEffect()
    {
        // Switching each effect off and then on restarts it from the beginning, even if it is
        // already playing.
        thumbEffect.SetActive(false);
        thumbEffect.SetActive(true);
        levelUpEffect.SetActive(false);
        levelUpEffect.SetActive(true);
        // The delay value is the inverse of the last frame time: 0.02 s gives 50.
        DelayCallManager.Instance().AddDelay(OnDestroySpecialEffect, null, (int)(1 / Time.deltaTime));
    }

    private void OnDestroySpecialEffect(object msgArg)
    {
        if (null != thumbEffect)
        {
            thumbEffect.SetActive(false);
        }
        if (null != levelUpEffect)
        {
            levelUpEffect.SetActive(false);
        }
    }

    /// <summary>
    /// A colour code without a case keeps the initial white text prefix and leaves TitleSprite's
    /// sprite unchanged. A card absent from cardDic counts as star 0 with 0 collected.
    /// </summary>
    public void SetInfo(CfgPlayerCard cfg) {
		string colorStr = "[ffffff]";
		Texture tex = null;
		switch (cfg.color) {
		case 0:// 白
			TitleSprite.spriteName = "T_yanse2";
			colorStr = "[ffffff]";
			break;
		case 2:// 蓝
			TitleSprite.spriteName = "T_yanse3";
			colorStr = "[6bcfff]";
			break;
		case 3:// 紫
			TitleSprite.spriteName = "T_yanse1";
			colorStr = "[fd6eff]";
			break;
		case 4:// 橙
			TitleSprite.spriteName = "T_yanse6";
			colorStr = "[ffa024]";
			break;
		case 5:// 绿
			TitleSprite.spriteName = "T_yanse5";
			colorStr = "[44fd6c]";
			break;
		case 6:// 黄
			TitleSprite.spriteName = "T_yanse4";
			colorStr = "[fff072]";
			break;
		}
        cardId = cfg.cardId;
        chapterId = cfg.chapterId;
		cardIcon.spriteName = cfg.cardId.ToString();

		int curStar = 0;
		int curValue = 0;
		if (ManagerTemplate<CardManager>.instance.cardDic.ContainsKey (cfg.cardId)) {
			curStar = ManagerTemplate<CardManager>.instance.cardDic [cfg.cardId].star;
			curValue = ManagerTemplate<CardManager>.instance.cardDic [cfg.cardId].num;
		}
        CardAmountName.text = colorStr + cfg.desc.ToString();
        // 进度条 + 满级文本
        int levelupCost = ManagerTemplate<CardManager>.instance.GetCardLevelUpCostNum(cfg.cardId, curStar + 1);
        // An unactivated card (star 0) previews its star-1 property; any other card shows the
        // property of its current star.
        string property = curStar <= 0 ? ManagerTemplate<CardManager>.instance.GetCardProperty(cfg.cardId, curStar + 1) : ManagerTemplate<CardManager>.instance.GetCardProperty(cfg.cardId, curStar);
        txtProperty.text = property;
        txtActive.text = ColorConst.colorStringA + "激活可获\n\n[-][469356]" + property;
		int curCardNum = ManagerTemplate<ItemManager>.instance.SpecifyItemCount (cfg.cardId);
		// 是否达到卡牌满星状态
		txtMaxStar.gameObject.SetActive(curStar >= cfg.maxStar);
        // Exactly one of the activate text and the property text is visible, and the switch
        // happens at star 1.
        txtActive.gameObject.SetActive(curStar <= 0);
        txtProperty.gameObject.SetActive(curStar > 0);
		SetStarAndNum(curStar,cfg.maxStar,curValue,levelupCost, curCardNum);
		// Set only after SetStarAndNum, so the first fill after an enable never animates.
		_firstInit = false;
    }
	// curValue : 当前卡牌数量 
	// costNum  : 卡牌升星 需要的卡牌数量
	// curCardNum : 背包中当前该卡牌的数量
	public void SetStarAndNum(int star, int maxStar, int curValue, int costNum,int curCardNum)
    {
		bool isMaxStarLevel = star >= maxStar;
		// Levelling needs the card below max star and either a copy in the backpack or enough
		// collected copies for the next star.
		canLevelUp = (!isMaxStarLevel && curCardNum > 0) || (!isMaxStarLevel && curValue >= costNum);
		bool starChanged = _starLevel != star;
		// A star change takes priority: when the star changed, a change in count is not reported
		// separately.
		bool cardValueChanged = starChanged ? false : _curCardValue != curValue;
		if (_firstInit) {
			starChanged = cardValueChanged = false;
		}
		_curCardNum = curCardNum;
		_curCardValue = curValue;
		_costNum = costNum;
		_starLevel = star;
		_maxStar = maxStar;
		LevelUpBtn.gameObject.SetActive (canLevelUp);

		// The source link shows only when the card can still rise but cannot be levelled now.
		txtGoto.gameObject.SetActive(!isMaxStarLevel && !canLevelUp);
        LevelUpLabel.text = "升级";
		_SetSlider(starChanged, cardValueChanged, isMaxStarLevel);
    }
	/// <summary>
	/// Draws the bar and sets _canClick once the bar is settled. Without animation the value is set
	/// at once; otherwise Progressing animates it, started only while the item is active in the
	/// hierarchy, because Unity cannot start a coroutine on an inactive object.
	/// </summary>
	private void _SetSlider(bool starChanged, bool cardValueChanged, bool isMaxStarLevel)
    {
        
		bool needAnimation = starChanged ? true : cardValueChanged;
		// A cost of 0 leaves an empty bar with no text.
		if (_costNum == 0)
        {
            Slider.value = 0;
            CardAmountLabel.text = string.Empty;
            _canClick = true;
            return;
        }
        if (!starChanged)
        {
            SetCostStar(_starLevel, _starLevel);
        }
        else
        {
            SetCostStar(_starLevel - 1, _starLevel);
        }
        if (!needAnimation)
        {
            _canClick = true;
            if (isMaxStarLevel)
            {
                Slider.value = 1;
                CardAmountLabel.text = string.Empty;
            }
            else
            {
                Slider.value = (float)_curCardValue / (float)_costNum;
                _SetCardProgressStr(_curCardValue);
            }
        }
        else if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Progressing(isMaxStarLevel));
        }
    }

    /// <summary>
    /// The level text comes from the current star in cardDic, not from the arguments; a card that
    /// is not in cardDic gets an empty label.
    /// </summary>
    public void SetCostStar(int amount, int curStar) {
		txtLevel.text = !ManagerTemplate<CardManager>.instance.cardDic.ContainsKey(cardId) ? string.Empty : "[44fd6c]Lv." + ManagerTemplate<CardManager>.instance.cardDic[cardId].star;
    }
    public void SetCombinationCondition(int haveCount, int needCount) {
        bool enough = haveCount >= needCount;
		// Shows have/need, such as "3/5", in one colour while short and in another once have
		// reaches need.
		txtLevel.text = (enough ? "[44fd6c]" : "[a3bed1]") + haveCount + "/" + needCount;
    }

    /// <summary>
    /// With the button enabled, the tween alpha runs from 1 to 0. With it disabled, the tween runs
    /// from 1 to 1, so the foreground stays fully opaque.
    /// </summary>
    private void SetBtnStatus()
    {
        if (this.canStarUp || this.canLevelUp)
        {
                LevelUpBtn.isEnabled = true;
                alphaTweener.value = 1;
                alphaTweener.from = 1;
                alphaTweener.to = 0;
        }
        else
        {
                LevelUpBtn.isEnabled = false;
                alphaTweener.value = 1;
                alphaTweener.from = 1;
                alphaTweener.to = 1;
        }
    }
    // 获得需要播放的动画状态索引
    private int _GetNeedPlayAnimationIndex()
    {
        // The star from the last raise-star response minus one, so star 3 gives index 2.
        return ManagerTemplate<CardManager>.instance.raiseStarresp.card_info_list.star - 1;
    }
    // 判断是否需要播放动画
    private bool _IsNeedPlayAnimation()
    {
        // True only when the last raise-star response was for this card and its collected count is
        // 0.
        if (ManagerTemplate<CardManager>.instance.raiseStarresp == null)
        {
            return false;
        }
        if (ManagerTemplate<CardManager>.instance.raiseStarresp.card_info_list.card_id == this.cardId && _curCardValue == 0)
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Waits one frame, then grows the bar from its current value at 2 per second. When the target
	/// ratio is 0, as when collected copies reset after a star-up, the bar fills to 1 first and
	/// then drops to 0; starting from 0.4, the fill takes about 0.3 s. The final value and text are
	/// set after the loop, because the loop can overshoot.
	/// </summary>
	private IEnumerator Progressing(bool isMaxStarLevel)
    {
        yield return null;
        float from = Slider.value;
        float to = (float)_curCardValue / (float)this._costNum;
		float toValue = to > 0 ? to : 1;
        while (from < toValue)
        {
            yield return null;
            from += Time.deltaTime * 2;
            Slider.value = from;
        }
        if (isMaxStarLevel)
        {
            Slider.value = 1;
			CardAmountLabel.text = string.Empty;
        }
        else
        {
            Slider.value = to;
            _SetCardProgressStr(_curCardValue);
        }
		this._canClick = true;
    }
    // 获得显示的背包卡牌数量及状态
	public void UpdateCardNum(int cardNum)
	{
		// Re-runs SetStarAndNum with the stored star, cost and collected count, replacing only the
		// backpack count.
		if (cardNum >= 0)
		{
			this.SetStarAndNum(this._starLevel, this._maxStar, this._curCardValue, this._costNum, cardNum);
		}
		else
		{
			DaltaVo.LogError("传入卡牌数量为负数！！！", string.Empty);
		}
    }

	private void _SetCardProgressStr(int cardValue)
    {
		// The text reads collected/cost, such as "2/5".
		CardAmountLabel.text = ColorConst.colorStringA + cardValue + "/" + this._costNum;
    }
}
