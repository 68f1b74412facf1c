/*
 * Pops up a combat-power gain hint showing the new power, the gain over the previous value and a
 * rate percentage, then closes itself after a configured time or on any UI touch. Callers go
 * through the static show, which keeps the previous and current power in static fields shared by
 * every instance. The panel reads those fields when enabled and restarts its child tweens. One
 * frame later it puts three widgets back at the heights captured in Awake.
 */
using UnityEngine;
using System.Collections;
using PrireLin.Managers;

class FightPowerView : Panel {

    public UILabel fightPowerValueLab;
    private Vector3 cachedFightPowerValueLabPos;

    public UILabel fightPowerValueAddLab;
    private Vector3 cachedFightPowerValueAddLabPos;

    public UISprite addImg;
    private Vector3 cachedAddImgPos;

    public UILabel rateLab;
    public UISprite bg;
    public UISprite Title;


    public UITable PowerContainer;
    public GameObject descLabContainer;

    public UISprite closeBtn;

	/// <summary>
	/// Most recent power passed to show; setInfo displays it as the current value.
	/// </summary>
	public static int lastPower;


    /// <summary>
    /// Power before the latest show call; the gain shown is lastPower minus this. Zero means no
    /// baseline has been recorded yet.
    /// </summary>
    public static int cachedLastPower;
    public static int cachedRate;
    /// <summary>
    /// Seconds left before Update closes the panel; set from powerHintCd on each enable.
    /// </summary>
    private float disappearInterval;

    void Update()
    {
        disappearInterval -= Time.deltaTime;
        if (disappearInterval < 0)
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
        }
    }

    public static void show(int powerValue, int rate)
    {
        // A first call with a zero baseline only records the value and shows nothing. Example:
        // show(1000, 5) records 1000. A later show(1250, 5) sets the baseline to 1000, and the
        // panel then shows 1250 with a gain of 250 and 5%.
        if (cachedLastPower == 0)
        {
            cachedLastPower = powerValue;
            lastPower = powerValue;
            return;
        }
        cachedLastPower = lastPower;
        lastPower = powerValue;
        cachedRate = rate;

        // An already open panel is closed by this call rather than refreshed; the new values stay
        // in the static fields for the next open.
        if (ManagerTemplate<UIManager>.instance.isPanelShow(ResConfig.FIGHT_POWER_VIEW))
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel(ResConfig.FIGHT_POWER_VIEW, true);
        }
        else
        {
            TownUI townui = ManagerTemplate<UIManager>.instance.MainMenuUI;
            // The hint opens only when the main menu exists and neither its function-open hint nor
            // its new-skill hint is visible.
            if (null != townui && false == townui.funcOpenCon.OpenFuncHintContainer.activeSelf && false == townui.funcOpenCon.newSkillHintController.gameObject.activeSelf)
            { 
                ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.FIGHT_POWER_VIEW, false, string.Empty, 0, null, 60);
            }
        }
    }

    public void OnTouchUI(params object[] args)
    {
        hide();
    }

    public void hide()
    {
        // Pairs with the registration in _OnEnable, so the listener is dropped before the panel
        // closes.
        EventManager.instance.RemoveEventListener(EventManager.instance, "TOUCH_UI", OnTouchUI);
        if (ManagerTemplate<UIManager>.instance.isPanelShow(ResConfig.FIGHT_POWER_VIEW))
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel(ResConfig.FIGHT_POWER_VIEW, true);
        }
    }

   private void setInfo(int powerValue , int rate)
    {
		int addPowerValue = powerValue - cachedLastPower ;

        fightPowerValueLab.text = powerValue.ToString();
		fightPowerValueAddLab.text = addPowerValue.ToString() ;

		rateLab.text = rate+"%";
    }
    void Awake()
    {
        // Captured once when the object awakes; YieldReset restores only the y of each position
        // from these.
        cachedFightPowerValueLabPos = fightPowerValueLab.transform.localPosition;
        cachedFightPowerValueAddLabPos = fightPowerValueAddLab.transform.localPosition;
        cachedAddImgPos = addImg.transform.localPosition;
    }

    override protected void _OnEnable()
    {
        setInfo(lastPower , cachedRate);
        StartCoroutine(YieldReset());
        EventManager.instance.AddEventListener(EventManager.instance, "TOUCH_UI", OnTouchUI);

        // Each tweener's object is reactivated and rewound, so the animation plays from its start
        // every time the panel opens.
        UITweener[] tweeners = GetComponentsInChildren<UITweener>();
        foreach (UITweener tweener in tweeners)
        {
            tweener.gameObject.SetActive(true);
            tweener.ResetToBeginning();
            tweener.PlayForward();
        }

        MusicManager.instance.powerMusic();
        // The countdown restarts on each enable; Update closes the panel once it drops below zero.
        disappearInterval = ConfigDataManage.getInstance().DataContant.powerHintCd;
    }

    IEnumerator YieldReset()
    {
        // Waits one frame, then resets y while keeping whatever x and z the widgets have by then.
        yield return null;
        if (fightPowerValueLab)
        {
            fightPowerValueLab.transform.localPosition = new Vector3(fightPowerValueLab.transform.localPosition.x, cachedFightPowerValueLabPos.y, fightPowerValueLab.transform.localPosition.z);
        }
        if (fightPowerValueAddLab)
        {
            fightPowerValueAddLab.transform.localPosition = new Vector3(fightPowerValueAddLab.transform.localPosition.x, cachedFightPowerValueAddLabPos.y, fightPowerValueAddLab.transform.localPosition.z);
        }
        if (addImg)
        {
            addImg.transform.localPosition = new Vector3(addImg.transform.localPosition.x, cachedAddImgPos.y, addImg.transform.localPosition.z);
        }
    }

    protected override void _AutoDo()
    {
        base._AutoDo();
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
    }
}
