/*
 * Shows the live camp-war status every frame: countdown to the next stage, stage name, gate HP bar
 * and which guild holds the city. All values are read from CampWarManager's stageResp and
 * masterResp and the server clock; nothing is shown until stageResp exists. A roll button and two
 * broadcast events collapse or expand the panel with a tween and flip the arrow.
 */
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;
public class CampWarInfoView : Panel
{
    public UILabel remainTime;
    public UILabel belong;
    public UILabel ownGuildTitle;
    public UILabel ownTime;
    public UILabel ownTimeTitle;
    public UILabel stage;
    public UISlider doorHpBar;
    public UILabel doorHpPresent;
    public UIPlayTween tweener;
    public UIButton btnRoll;
    private bool IsHide = false;
    private float cachedBarValue = 1f;
    public UILabel TimeNamelabel;

    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(this.btnRoll).onClick = this.OnClickRoll;
        EventManager.instance.AddEventListener(EventManager.instance, "SHOW_BY_BUFFCLICK",OnSHOW_BY_BUFFCLICK);
        EventManager.instance.AddEventListener(EventManager.instance, "HIDE_BY_BUFFCLICK", OnHIDE_BY_BUFFCLICK);
    }

    protected override void _OnDisable()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "SHOW_BY_BUFFCLICK", OnSHOW_BY_BUFFCLICK);
        EventManager.instance.RemoveEventListener(EventManager.instance, "HIDE_BY_BUFFCLICK", OnHIDE_BY_BUFFCLICK);
    }

    /// <summary>
    /// Both the show and the hide events toggle IsHide, so the result depends on the current state,
    /// not on which event arrived.
    /// </summary>
    private void OnSHOW_BY_BUFFCLICK(params object[] args)
    {
        this.OnClickRoll(base.gameObject);
    }

    private void OnHIDE_BY_BUFFCLICK(params object[] args)
    {
        this.OnClickRoll(base.gameObject);
    }

    private void OnClickRoll(GameObject go)
    {
        if (!IsHide)
        {
            IsHide = true;
            tweener.Play(true);
            // The arrow is turned 180 degrees around Y while collapsed and reset to 0 when
            // expanded.
            btnRoll.tweenTarget.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        }
        else
        {
            IsHide = false;
            this.GetComponent<UIPlayTween>().Play(false);
            btnRoll.tweenTarget.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
    }

    /// <summary>
    /// Turns the gate HP percent into a 0..1 slider value via barValue. Multiplying by 1.0f first
    /// makes the division floating-point, so 45 gives 0.45 rather than 0. The gate counts as open
    /// only when the value is exactly 0.
    /// </summary>
    private bool isDoorOpen(ref float barValue)
    {
        bool result = false;
        barValue = ManagerTemplate<CampWarManager>.instance.GetDoorHpPercent() * 1.0f / 100f;
        result = barValue == 0;
        return result;
    }

    void Update()
    {
        float barValue = 0f;
        bool doorOpen = isDoorOpen(ref barValue);
        long date = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        // Until the first stage response arrives the method returns, leaving every widget
        // unchanged.
        if (ManagerTemplate<CampWarManager>.instance.stageResp == null) return;
        if (ManagerTemplate<CampWarManager>.instance.stageResp != null)
        {
            date = ManagerTemplate<CampWarManager>.instance.stageResp.next_time;
            // The countdown is next_time minus the current server time, in seconds.
            this.remainTime.text = GuildHallPanel.GetTimeStr(date - ManagerTemplate<TimeManager>.instance.CurServerTimeSec(), false);
            this.TimeNamelabel.text = (ManagerTemplate<CampWarManager>.instance.stageResp.stage == 1) ? OTManager.Get("campWar_prepareTime") : OTManager.Get("campWar_endTime");
            switch (ManagerTemplate<CampWarManager>.instance.stageResp.stage)
            {
                case 1://准备阶段
                    this.stage.text = OTManager.Get("campWar_stage0");
                    break;
                case 2://战斗阶段
                    this.stage.text = doorOpen ? OTManager.Get("campWar_stage2") : OTManager.Get("campWar_stage1");
                    break;
            }
        }
        // The HP bar appears only in the fight stage while the gate still stands; a value of 0.456
        // shows "45%", as the cast to int truncates.
        if (ManagerTemplate<CampWarManager>.instance.stageResp.stage == 2)
        {
            if (!doorOpen)
            {
                this.doorHpBar.gameObject.SetActive(true);
                this.doorHpBar.value = Mathf.Max(0, barValue);
                this.doorHpPresent.text = ((int)(barValue * 100)).ToString() + "%";
            }
            else
            {
                this.doorHpBar.gameObject.SetActive(false);
            }
        }
        else
        {
            this.doorHpBar.gameObject.SetActive(false);
        }
        // In the preparation stage every ownership widget is hidden and the method stops here.
        if (ManagerTemplate<CampWarManager>.instance.stageResp.stage == 1)
        {

            this.belong.gameObject.SetActive(false);
            this.ownGuildTitle.gameObject.SetActive(false);
            this.ownTime.gameObject.SetActive(false);
            this.ownTimeTitle.gameObject.SetActive(false);
            return;
        }
        // While the gate stands, ownGuildTitle is reused as the gate HP caption and the owner
        // fields stay hidden.
        if (!doorOpen)
        {
            this.ownGuildTitle.text = OTManager.Get("campWar_doorHp");
            this.ownGuildTitle.gameObject.SetActive(true);
            this.belong.gameObject.SetActive(false);
            this.ownTime.gameObject.SetActive(false);
            this.ownTimeTitle.gameObject.SetActive(false);
            return;
        }

        this.ownGuildTitle.text = OTManager.Get("campWar_ownGuild");
        this.remainTime.text = GuildHallPanel.GetTimeStr(date - ManagerTemplate<TimeManager>.instance.CurServerTimeSec(), false);
        this.ownGuildTitle.gameObject.SetActive(true);
        this.belong.gameObject.SetActive(true);
        this.ownTimeTitle.gameObject.SetActive(true);
        this.ownTime.gameObject.SetActive(true);
        this.ownTimeTitle.text = OTManager.Get("campWar_ownTime");
        if (ManagerTemplate<CampWarManager>.instance.masterResp != null)
        {
            // An empty owner name means no guild holds the city: the default guild text is shown
            // and the hold time reads "--:--".
            if (ManagerTemplate<CampWarManager>.instance.masterResp.name == string.Empty)
            {
                this.belong.text = ColorConst.colorString06 + OTManager.Get("campWar_defaultGuild");
                this.ownTime.text = "--:--";
            }
            else
            {
                this.belong.text = ColorConst.colorStringC + ManagerTemplate<CampWarManager>.instance.masterResp.name;
                // The hold time counts down from masterResp.time to the current server time.
                this.ownTime.text = GuildHallPanel.GetTimeStr(ManagerTemplate<CampWarManager>.instance.masterResp.time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec(), false);
            }
        }
        else
        {
            this.belong.text = ColorConst.colorString06 + OTManager.Get("campWar_defaultGuild");
            this.ownTime.text = string.Empty;
        }
    }
}
