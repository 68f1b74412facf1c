/*
 * Refreshes the camp war status every frame from CampWarManager state. It shows the remaining
 * stage time and, in stage 2 while the gate stands, the gate HP bar; once the gate is down it
 * shows the holder guild and its held time. Stage 1 shows only the readiness hint. Two buttons
 * send the player by path guidance, either to a fixed map or next to a fixed monster's area, and
 * show a tip instead when the player is already there.
 */
using UnityEngine;
using PrireLin.Managers;

/// <summary>
/// 攻城战信息面板
/// </summary>
public class CampWarInfoViewCopy : MonoBehaviour
{
    public UILabel remainTime;//剩余时间
    public UILabel belong;//占领者名字
    public UILabel ownGuildTitle;//占领者标签
    public UILabel ownTime;//占领时间
    public UILabel ownTimeTitle;//占领时间标签

    public UISlider doorHpBar;//城门血量条
    public UILabel doorHpPresent;//城门血量百分比
    public UILabel TxtBarRemainTime;//城门血量条剩余时间

    public GameObject Belong;//占领者信息
    public GameObject RemainTime;//剩余时间信息

    public UIButton BtnGo;//前往按钮
    public UIButton BtnOccupy;//查看该行雄占领信息
    public GameObject ReadyOpenHint;//准备期提示
    /// <summary>
    /// 当前血量
    /// </summary>
    private float cachedBarValue = 1.0f;
    /// <summary>
    /// 城门是否被摧毁
    /// </summary>
    /// <param name="barValue"></param>
    /// <returns></returns>
    private bool isDoorOpen(ref float barValue)
    {
        bool outbool = false;

        // The HP percent is divided by 100 for the bar, e.g. 37 gives 0.37; only exactly zero
        // counts as open, and negative values count as closed.
        barValue = CampWarManager.instance.GetDoorHpPercent() * 1.0f / 100;

        outbool = (barValue < 0) ? false : ((barValue == 0) ? true : false);

        return outbool;
    }

   

    /// <summary>
    /// 绑定事件
    /// </summary>
    void Awake()
    {
        BtnGo.onClick.Add(new EventDelegate(OnClickGo));
        BtnOccupy.onClick.Add(new EventDelegate(OnClickOccupy));
    }

    /// <summary>
    /// 查看该行雄占领信息:传送到占领行雄市
    /// </summary>
    private void OnClickOccupy()
    {
        // Being on the target map already shows a tip instead of starting the guide.
        if (MapSceneManager.curMapID == 1050002)
        {
            TipsManager.ShowTip("您已在此");
            return;
        }
        PathGuideManager.instance.GuideTo(1050002, null);
    }

    /// <summary>
    /// 前往攻城战地点
    /// </summary>
    void OnClickGo()
    {
        Config.MonData monData = MonsterManager.instance.getMonsterByMonID(1402001);
        if (null == monData)
        {
            return;
        }
        // Fight state is reset before the position check, so it also runs when the player turns
        // out to be already inside the area.
        FightManager.instance.Reset();
        UnityEngine.Rect rect = MapSceneManager.instance.getCurMapMonsterRect(monData.monid, false);
        // The player counts as already there when their grid position lies inside the monster's
        // map rect.
        if (rect.Contains(PlayerManager.PlayerVO.curGridPos))
        {
            TipsManager.ShowTip("您已在此");
            return;
        }
        // A point taken from the rect becomes the movement target, truncated to ints.
        Vector2 vec2_point = TaskManager.instance.GetMonsterPosByRect(rect);
        PathGuideManager.instance.MoveToPosition((int)vec2_point.x, (int)vec2_point.y, true);
    }
    /// <summary>
    /// 刷新
    /// </summary>
    void Update()
    {
        // The gate check runs before the stageResp null check, so tempBarValue is always filled
        // from the manager.
        var tempBarValue = 0f;
        var isDieDoor = isDoorOpen(ref tempBarValue);
        long remainTimeSec = TimeManager.instance.CurServerTimeSec();
        if (CampWarManager.instance.stageResp == null)
            return;

        if (CampWarManager.instance.stageResp != null)
        {
            remainTimeSec = CampWarManager.instance.stageResp.next_time;
            // The remaining time is next_time minus the current server seconds, e.g. 1000 and 940
            // give 60 seconds, formatted by GuildHallPanel.GetTimeStr; the same text is copied to
            // the bar's label.
            remainTime.text = "[ff4848]" + GuildHallPanel.GetTimeStr(remainTimeSec - TimeManager.instance.CurServerTimeSec());
            TxtBarRemainTime.text = remainTime.text;
        }

        if (CampWarManager.instance.stageResp.stage == 2)
        {
            if (!isDieDoor)
            {
                Belong.SetActive(false);
                RemainTime.SetActive(false);
                doorHpBar.gameObject.SetActive(true);

                // The slider value is clamped at 0; the percent label truncates, e.g. 0.456 shows
                // 45%.
                doorHpBar.value = Mathf.Max(0, tempBarValue);
                doorHpPresent.text = (int)(tempBarValue * 100) + "%";
            }
            else
            {
                Belong.SetActive(true);
                RemainTime.SetActive(true);
                doorHpBar.gameObject.SetActive(false);
            }
        }
        else
        {
            doorHpBar.gameObject.SetActive(false);
        }
        // In any stage other than 1, the holder area is used: while the gate stands, the title
        // label shows the gate HP text and the holder and time labels are hidden.
        if (CampWarManager.instance.stageResp.stage != 1)
        {
            ReadyOpenHint.SetActive(false);
            if (!isDieDoor)
            {
                ownGuildTitle.text = OTManager.Get("campWar_doorHp");
                ownGuildTitle.gameObject.SetActive(true);
                belong.gameObject.SetActive(false);
                ownTime.gameObject.SetActive(false);
                ownTimeTitle.gameObject.SetActive(false);
            }
            else
            {
                ownGuildTitle.text = OTManager.Get("campWar_ownGuild");

                remainTime.text = "[ff4848]" + GuildHallPanel.GetTimeStr(remainTimeSec - TimeManager.instance.CurServerTimeSec());

                ownGuildTitle.gameObject.SetActive(true);
                belong.gameObject.SetActive(true);
                ownTimeTitle.gameObject.SetActive(true);
                ownTime.gameObject.SetActive(true);

                ownTimeTitle.text = OTManager.Get("campWar_ownTime");
                
                if (CampWarManager.instance.masterResp != null)
                {
                    // An empty holder name shows the default guild text with a placeholder time.
                    // Otherwise the name gets one colour tag when its id equals the player's guild
                    // id and another when it does not, and ownTime counts down to masterResp.time.
                    if (CampWarManager.instance.masterResp.name == string.Empty)
                    {
                        belong.text = ColorConst.colorString06 + OTManager.Get("campWar_defaultGuild");
                        ownTime.text = "--:--";
                    }
                    else
                    {
                        belong.text = ((CampWarManager.instance.masterResp.id != PlayerManager.me.guild_id) ? "[ff4848]" : "[44fd6c]") + CampWarManager.instance.masterResp.name;

                        ownTime.text = "[ff4848]" + GuildHallPanel.GetTimeStr(CampWarManager.instance.masterResp.time - TimeManager.instance.CurServerTimeSec());
                    }
                }
                else
                {
                    belong.text = ColorConst.colorString06 + OTManager.Get("campWar_defaultGuild");
                    ownTime.text = string.Empty;
                }
            }
        }
        else
        {
            ReadyOpenHint.SetActive(true);
            belong.gameObject.SetActive(false);
            ownGuildTitle.gameObject.SetActive(false);
            ownTime.gameObject.SetActive(false);
            ownTimeTitle.gameObject.SetActive(false);
        }
    }
}
