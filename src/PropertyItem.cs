/*
 * Drives one wing attribute row in WingLevelupPanel: its label, cost, material icon, and a
 * progress slider for that attribute's level against the points needed at the current star.
 * SetInfo reads the wing state from WingManager, picks the star's WingPoint (clamped to the last
 * entry once the star runs past the list), and stores the target fill. ArrangeEffectAndStart plays
 * the crit effect and, for the selected row after its first setup, animates the slider. The slider
 * callbacks SliderMoveOver and EndPointArrival update the star tracking and upgrade flow on
 * levelUpPanel. OnDisable resets the first-init and selection state, so the next showing starts
 * fresh.
 */
using UnityEngine;
using Config;
using NetProtocol;

public class PropertyItem : MonoBehaviour
{
	public UILabel LevelLabel;
	public UILabel txtAttrKey;
	public UILabel txtAttrValue;

	public UILabel txtCost;

	public UILabel txtProgress;

	public UIToggle toggleSelect;
	public UISlider progress;

	public UISprite imgMaterial;
    public GameObject CritEffect;
    public GameObject Thumb;

    /// <summary>
    /// Display names indexed by the index passed to SetInfo, so that index must stay below five.
    /// </summary>
    private string[] propertyNameAtt = new string[]{
                                            "生命上限", "攻击属性", "防御属性", "元素攻击", "元素抗性"
                                        };

	private Config.IndexPropertyList attr;
    private NetProtocol.AttrProgress nowPro;
    private int selectIndex = 0;

	/// <summary>
	/// True until the slider has been set once. The first update snaps the slider instead of
	/// animating it, and OnDisable sets this back to true.
	/// </summary>
	bool _firstInit = true;

	/// <summary>
	/// Set when the star is at or past the end of pointsPerStar, or when the last config (nextId 0)
	/// is reached; the bar then stays full.
	/// </summary>
	bool overRange = false;
	Config.Wingcfg _wingcfg;
	Config.WingPoint wingPoint;
	NetProtocol.WingGetResp _wingInfo;

	void Start()
	{
        Pool.GetComponent<UIEventListener>(toggleSelect).onSelect = OnSelect;
	}

	void OnSelect(GameObject go, bool state)
	{
        SetSelect(state);
    }

    public void SetSelect(bool select)
    {
        toggleSelect.value = select;
        if (select)
        {
            // selectIndex is the 0-based array index; the panel is passed selectIndex + 1.
            levelUpPanel.SetSelectIndex(selectIndex + 1);
        }
        levelUpPanel.SetSelect();
    }

    float progressValue;
    public void SetInfo( Config.IndexPropertyList attr , NetProtocol.AttrProgress nowPro , int index )
    {
		_wingInfo = ManagerTemplate<WingManager>.instance.WingInfo;

        _wingcfg = ManagerTemplate<WingManager>.instance.GetWingcfg(_wingInfo.cfg_id);

		overRange = _wingInfo.star >= _wingcfg.pointsPerStar.Count;
		// Example: with 4 entries in pointsPerStar and star 5, overRange is true and entry 3 is
		// used.
		int starIndex = overRange ? _wingcfg.pointsPerStar.Count-1 : _wingInfo.star;

		wingPoint = _wingcfg.pointsPerStar[starIndex];

		// Target fill for the slider; for example, level 3 against 10 points gives 0.3.
		progressValue = (float)_wingInfo.point[index].lv / (float)wingPoint.point;

		this.attr = attr;
	    this.nowPro = nowPro;
		selectIndex = index;
		
		txtAttrKey.text = propertyNameAtt[index];
		txtAttrValue.text = "+" + attr.attr[0].propertyValue;

		txtCost.text = _wingcfg.upCond[0].num.ToString();

		imgMaterial.spriteName = ManagerTemplate<ItemManager>.instance.GetGoodsSpriteName(_wingcfg.upCond[0].goodsId);
    }

	public void ArrangeEffectAndStart()
	{
		if (_wingInfo.star > _wingcfg.pointsPerStar.Count)return;

        // Processing is true only for a selected row past its first setup; while it is true,
        // UpdateRealityInfo leaves the labels to SliderMoveHandle.
        Processing = UpSliderEffect();

        // Returns false on the first call, which snaps the slider and stops here.
        if (!UpdateRealityInfo()) return;

        if (!toggleSelect.value) return;

        SliderMoveHandle();
	}

    public bool Processing = false;
    public void DelayUpdateInfo()
    {
        if (_wingInfo.star >= _wingcfg.pointsPerStar.Count) return;

        UpdateLabelInfo(); 

        // Only a completely full bar is reset to 0, so the next level's fill starts from empty.
        if (progress.value != 1)
            return;
        progress.value = 0;
    }

	bool UpdateRealityInfo()
	{
		float value = overRange ? 1: (float)_wingInfo.point[selectIndex].lv / (float)wingPoint.point;

        if (overRange)
        {
            UpdateLabelInfo();
            progress.value = value;
        }
        else if(!Processing)
        {
            UpdateLabelInfo();
        }

		if (_firstInit)
		{
			progress.value = value;
			_firstInit = false;
			return false;
		}

        return true;
    }

    void UpdateLabelInfo()
    {
		txtProgress.text = _wingInfo.point[selectIndex].lv + "/" + wingPoint.point;
		LevelLabel.text = "Lv" + _wingInfo.point[selectIndex].lv.ToString();

    }

	public bool UpSliderEffect()
	{
		if (_firstInit) return false;

		if (!toggleSelect.value) return false;

        CritEffect.SetActive(false);
        CritEffect.SetActive(true);

        return true;
    }

    void SliderMoveHandle()
    {
 
        UpdateLabelInfo();
		// The fourth argument is true when the target is 0 or when the star has changed since
		// levelUpPanel last recorded it.
		progress.MoveToByTime(progressValue , true, 0.5f , progressValue == 0  || levelUpPanel.LastStar != _wingInfo.star , new EventDelegate(SliderMoveOver) , EndPointArrival);
    }

    void SliderMoveOver()
    {
		Processing = false;

        Thumb.SetActive(toggleSelect.value);

        levelUpPanel.btnOneKeyLevelup.isEnabled = true;

		// A star change is recorded on the panel, and a delayed call selects item 3 there; without
		// a next config the bar is fixed full.
		if (_wingInfo.star != levelUpPanel.LastStar)
		{
            levelUpPanel.LastStar = _wingInfo.star;
            DelayCallManager.Instance().AddDelay((msg) =>
            {
                levelUpPanel.SelectItem(3, 1);
            }, null, 1, true, false, true);

			if (_wingcfg.nextId == 0)
			{
				overRange = true;
				progress.value = 1;
				UpdateRealityInfo();
			}
		}

		// UpgradeFlag is consumed here: it is cleared before SkipToUpgrade runs with the latest
		// wing info from WingManager.
		if (!levelUpPanel.UpgradeFlag)return;

		levelUpPanel.UpgradeFlag = false;

		levelUpPanel.SkipToUpgrade(ManagerTemplate<WingManager>.instance.GetWingcfg(ManagerTemplate<WingManager>.instance.WingInfo.cfg_id), 
		ManagerTemplate<WingManager>.instance.WingInfo);
	}

    void EndPointArrival()
    {
        levelUpPanel.levelUpEffect.gameObject.SetActive(false);
        // Nothing more happens while the star is unchanged, and the first arrival after setup only
        // clears _firstInit.
        if (_wingInfo.star == levelUpPanel.LastStar) return;
		if (_firstInit)
		{
			_firstInit = false;
			return;
		}
        levelUpPanel.levelUpEffect.gameObject.SetActive(true);

		levelUpPanel.ItemBalanceTrigger();

		if (_wingcfg.nextId != 0)return;

		overRange = true;
		progress.value = 1;
		UpdateRealityInfo();
    }

	public WingLevelupPanel levelUpPanel;
	void OnDisable()
	{
        _firstInit = true;
        CritEffect.SetActive(false);
		Processing = false;

		toggleSelect.value = false;
		Thumb.SetActive(false);

	}
}
