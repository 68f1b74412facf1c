/*
 * Shows one duke buff as an icon button with a radial cooldown. SetInfo looks up the buff config
 * from DukeManager and either marks the buff as chosen or starts a cooldown from the server time
 * left until the next buff switch. Update counts that cooldown down each frame and keeps the
 * button disabled until it reaches zero. Clicking the button opens the detail panel for the buff.
 */
using UnityEngine;
using Config;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;

public class DukeBuffItem : MonoBehaviour
{
    public UISprite icon;
    public GameObject choosed;
    public UIButton btn;
    public UISprite skillCD;
    public DukeBuffDetail detailPanel;
    CfgDukeSkill cfg;
    public CfgDukeSkill Cfg { get { return cfg; } }
    float lastCDSec;
    float maxCDSec = 10.0f;
    /// <summary>
    /// Divisor for the cooldown fill, set by SetInfo to the rank's switch interval; 5 seconds left
    /// of a 10 second interval gives a fill of 0.5.
    /// </summary>
    int cachedInterval = 1;

    private void OnEnable()
    {
        if (detailPanel != null)
        {
            detailPanel.gameObject.SetActive(false);
        }
        // The difference is zero or negative once the switch time has passed, and Update then
        // treats the buff as ready.
        SetCDSecond(ManagerTemplate<DukeManager>.instance.NextSwtichBuffTime - ManagerTemplate<TimeManager>.instance.CurServerTimeSec());
    }
    // Use this for initialization
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btn).onClick = ClickBuff;
        skillCD.fillAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (lastCDSec > 0)
        {
            lastCDSec -= Time.deltaTime;
            skillCD.fillAmount = lastCDSec / cachedInterval;
            btn.isEnabled = false;
        }
        else
        {
            btn.isEnabled = true;
            skillCD.fillAmount = 0;
        }
    }

    private void ClickBuff(GameObject go)
    {
        if (detailPanel != null)
        {
            detailPanel.gameObject.SetActive(true);
            detailPanel.SetInfo(cfg, cfg.id != ManagerTemplate<DukeManager>.instance.CurChoosedBuffid);
        }
    }

    public void SetInfo(int buffId, bool isActive, int interval)
    {  
        cachedInterval = interval;
        cfg = ManagerTemplate<DukeManager>.instance.GetDukeSkill(buffId);
        if (cfg != null)
        {
            icon.spriteName = cfg.icon;
            if (isActive && cfg.id == ManagerTemplate<DukeManager>.instance.CurChoosedBuffid)
            {
                choosed.SetActive(true);
                skillCD.fillAmount = 0;
            }
            else
            {
                choosed.SetActive(false);
                maxCDSec = ManagerTemplate<DukeManager>.instance.NextSwtichBuffTime - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
                // A remaining time of one second or less is not applied here.
                if (maxCDSec > 1)
                {
                    SetCDSecond(maxCDSec);
                }
            }
        }
    }
    public void SetCDSecond(float second)
    {
        lastCDSec = second;
    }
}
