/*
 * Hosts two tab toggles, camp war and guild territory, each backed by a pooled page built the
 * first time its tab is clicked while on. Awake clears both toggles and binds each button's hint
 * to a red-point key. _Init shows each tab only if the player owns its function, then refreshes
 * both red points. _FirstInit wires clicks and event listeners and calls OnClickCampWar, which
 * builds the page only if that toggle is already on. _FunPanel selects a tab from outside.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;

public class CampWarHostPanel : Panel
{
    public UIGrid grid;
    public UIToggle BtnCampWar;//城战按钮
    public UIToggle BtnGuildWar;//领地按钮
    private UIButton _campWarBT = null;
    private UIButton _guildWarBT = null;

    public static bool GuildWarCanFight = true;
    public CampWarHonorView honorView;
    public GuildWarView guildAreaView;
    private bool beenActiveOnce;

    void Awake()
    {
        BtnCampWar.value = false;
        BtnGuildWar.value = false;
        _campWarBT = BtnCampWar.GetComponent<UIButton>();
        _guildWarBT = BtnGuildWar.GetComponent<UIButton>();

        // The keys bound here are the same ones RefreShineC and RefreShineG update, so those
        // updates drive the button hints.
        ManagerTemplate<RedPointManager>.instance.bindView("CAMPWAR_GONGCHENG", _campWarBT.hint);
        ManagerTemplate<RedPointManager>.instance.bindView("CAMPWAR_MANOR", _guildWarBT.hint);   
    }

    /// <summary>
    /// 从下面的界面点击进来显示对应的界面
    /// </summary>
    /// <param name="funType"></param>
    public override void _FunPanel(string funType)
    {
        // "2" selects the camp war tab and "1" the territory tab; any other value changes nothing.
        if (funType == "2")
        {
            BtnCampWar.value = true;
            OnClickCampWar(null);
        }
        else if (funType == "1")
        {
            BtnGuildWar.value = true;
            OnClickGuildWar(null);
        }
    }

    protected override void _Init()
    {
        BtnCampWar.gameObject.SetActive(ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(23));
        BtnGuildWar.gameObject.SetActive(ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(5));
        RefreShineC();
        RefreShineG();
        // The grid is laid out again because the buttons' visibility may have just changed.
        grid.Reposition();
    }

    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(this.BtnCampWar).onClick = this.OnClickCampWar;
        Pool.GetComponent<UIEventListener>(this.BtnGuildWar).onClick = this.OnClickGuildWar;
        EventManager.instance.AddEventListener(ManagerTemplate<CampWarManager>.instance, "UPDATE_CAMP_WAR_STATE", RefreShineC);
        EventManager.instance.AddEventListener(EventManager.instance, "GET_GUILD_MANOR_STAGE_COMP", RefreShineG); 
        this.OnClickCampWar(null);
    }

    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<CampWarManager>.instance, "UPDATE_CAMP_WAR_STATE", RefreShineC);
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_GUILD_MANOR_STAGE_COMP", RefreShineG);
    }

    private void RefreShineC(params object[] args)
    {
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("CAMPWAR_GONGCHENG", ManagerTemplate<GuildManager>.instance.IsShowCampWarRedPoint());
    }

    private void RefreShineG(params object[] args)
    {
        // && binds tighter than ||: the dot shows when canShowManorRedPoint is set, or when the
        // guild owns a manor and isOpendManorRedPoint is still false.
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("CAMPWAR_MANOR", (ManagerTemplate<GuildManager>.instance.canShowManorRedPoint || ManagerTemplate<GuildManager>.instance.MyGuildOwndManor != null && !ManagerTemplate<GuildManager>.instance.isOpendManorRedPoint));
    }

    /// <summary>
    /// 领地点击
    /// </summary>
    /// <param name="go"></param>
    private void OnClickGuildWar(GameObject go)
    {
        // The page is built once; adding it to the toggle's activate list lets the toggle show and
        // hide it from then on.
        if (BtnGuildWar.value == true && this.guildAreaView == null)
        {
            this.guildAreaView = Pool.Get("UI/Prefab/CampWar/PageGuild", base.transform).GetComponent<GuildWarView>();
            BtnGuildWar.GetComponent<UIToggledObjects>().activate.Add(this.guildAreaView.gameObject);
        }
        RedPointNode node = ManagerTemplate<RedPointManager>.instance.getNode("CAMPWAR_MANOR");
        // Marking the dot as opened while it is showing makes the manor-owned half of
        // RefreShineG's condition false later, so the dot does not come back for that reason.
        if (node != null && node.GetRedStatus() == SwState.Show)
        {
            ManagerTemplate<GuildManager>.instance.isOpendManorRedPoint = true;
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("CAMPWAR_MANOR", false);
    }

    /// <summary>
    /// 城战点击
    /// </summary>
    /// <param name="go"></param>
    private void OnClickCampWar(GameObject go)
    {
        if (this.BtnCampWar.value == true && this.honorView == null)
        {
            honorView = Pool.Get("UI/Prefab/CampWar/PageRank", transform).GetComponent<CampWarHonorView>();
            this.BtnCampWar.GetComponent<UIToggledObjects>().activate.Add(honorView.gameObject);
        }
    }
}
