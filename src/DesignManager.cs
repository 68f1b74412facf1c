/*
 * Keeps the title and badge state for the views. OnInit indexes the title table by id and by type
 * and subtype, registers a red-point node for each type and subtype, and subscribes to the two
 * title replies. The info reply replaces the owned and worn lists and, after the first reply,
 * records newly owned badges as new. The process reply merges condition progress. Every change
 * ends in UpdateRedPoints, which sets each subtype node to its count of new badges, and then
 * dispatches the update events the views listen to.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using Config;

/// <summary>
/// Titles and badges: the title table by type/subtype, the player's owned and worn titles
/// (TitleInfoResp, 13106) and the progress of their conditions (TitleProcessResp, 13107),
/// the badge being previewed, and the red points of newly acquired badges.
/// </summary>
public class DesignManager : ManagerTemplate<DesignManager>
{
    /// <summary>Title type of badges.</summary>
    public const int TYPE_BADGE = 2;

    private List<Titlecfg> _cfgs = new List<Titlecfg>();
    private Dictionary<int, Titlecfg> _cfgDict = new Dictionary<int, Titlecfg>();
    private Dictionary<int, List<int>> _typeSubtypesDict = new Dictionary<int, List<int>>();
    /// <summary>
    /// Starts with empty arrays so IsOwned, IsInUse and currentBadge can loop before the first
    /// reply arrives.
    /// </summary>
    private TitleInfoResp _titleInfoResp = new TitleInfoResp { owned = new TitleIdTime[0], current = new int[0] };
    /// <summary>
    /// Condition progress keyed by condition type, filled by the process reply and read by
    /// getCurTitle.
    /// </summary>
    private Dictionary<int, int> _process = new Dictionary<int, int>();
    private List<int> _newBadges = new List<int>();
    /// <summary>
    /// New badges already shown to the player; they leave _newBadges only when FlushDirtyNewBadges
    /// runs.
    /// </summary>
    private List<int> _dirtyNewBadges = new List<int>();
    /// <summary>
    /// Set by the first successful info reply and never cleared here.
    /// </summary>
    private bool _hasInfo;

    /// <summary>The badge (or title) being previewed on the role model, or null.</summary>
    public Titlecfg reviewingBadge;

    /// <summary>Set while an equip/unequip request waits for its answer.</summary>
    public bool IsWaitingForEquipTitle;

    /// <summary>Subtypes of each title type, in table order.</summary>
    public Dictionary<int, List<int>> typeSubtypesDict { get { return _typeSubtypesDict; } }

    public TitleInfoResp nTitleInfoResp { get { return _titleInfoResp; } }

    /// <summary>The worn badges (worn titles of the badge type).</summary>
    public int[] currentBadge
    {
        get
        {
            List<int> result = new List<int>();
            for (int i = 0; i < _titleInfoResp.current.Length; i++)
            {
                // Ids with no table entry are skipped, and worn titles of other types are left
                // out.
                Titlecfg cfg = GetTitleCfg(_titleInfoResp.current[i]);
                if (cfg != null && cfg.type == TYPE_BADGE) result.Add(cfg.id);
            }
            return result.ToArray();
        }
    }

    /// <summary>Badges acquired since the player last looked at them.</summary>
    public List<int> newBadges { get { return _newBadges; } }

    protected override void OnInit()
    {
        TitlecfgTbl tbl = ConfigDataManage.getInstance().TitlecfgTbl;
        // A missing table leaves every lookup empty instead of throwing.
        _cfgs = (tbl != null && tbl.data != null) ? tbl.data : new List<Titlecfg>();
        for (int i = 0; i < _cfgs.Count; i++)
        {
            Titlecfg cfg = _cfgs[i];
            // If an id appears twice, the dictionary keeps the later row while _cfgs holds both.
            _cfgDict[cfg.id] = cfg;
            if (!_typeSubtypesDict.ContainsKey(cfg.type)) _typeSubtypesDict[cfg.type] = new List<int>();
            // Subtype 0 never enters a list, so such titles get no subtype red-point node and
            // UpdateRedPoints never counts them.
            if (cfg.subType != 0 && !_typeSubtypesDict[cfg.type].Contains(cfg.subType)) _typeSubtypesDict[cfg.type].Add(cfg.subType);
        }
        foreach (KeyValuePair<int, List<int>> pair in _typeSubtypesDict)
        {
            // Type nodes hang under one shared parent node, and each subtype node hangs under its
            // type node, e.g. DESIGN_2_3 under DESIGN_2.
            RedPointManager.instance.regiestRedPoint(GetRedPointNodeName(pair.Key), null, "FunctionUnit" + 97);
            for (int i = 0; i < pair.Value.Count; i++)
            {
                RedPointManager.instance.regiestRedPoint(GetRedPointNodeName(pair.Key, pair.Value[i]), null, GetRedPointNodeName(pair.Key));
            }
        }
        ProtocolManager.instance.AddProtocolListent(CommandCode.TITLE_INFO_RESP, OnTitleInfoResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.TITLE_PROCESS_RESP, OnTitleProcessResp);
    }

    protected override void OnDispose()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TITLE_INFO_RESP, OnTitleInfoResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TITLE_PROCESS_RESP, OnTitleProcessResp);
    }

    private void OnTitleInfoResp(params object[] args)
    {
        // A non-zero error code in args[0] leaves all state untouched.
        if ((int)args[0] != 0) return;
        TitleInfoResp resp = args[1] as TitleInfoResp;
        if (resp == null) return;
        if (resp.owned == null) resp.owned = new TitleIdTime[0];
        if (resp.current == null) resp.current = new int[0];

        // Badges owned now but not before are new (not on the first info after login).
        if (_hasInfo)
        {
            for (int i = 0; i < resp.owned.Length; i++)
            {
                int id = resp.owned[i].id;
                Titlecfg cfg = GetTitleCfg(id);
                if (cfg != null && cfg.type == TYPE_BADGE && !IsOwned(id) && !_newBadges.Contains(id)) _newBadges.Add(id);
            }
        }
        _hasInfo = true;
        // Must come after the loop above, because IsOwned still reads the previous reply there,
        // and that is what makes a badge count as newly owned.
        _titleInfoResp = resp;
        UpdateRedPoints();
        EventManager.instance.DispatchEvent(this, "EVENT_OWNED_BADGE_UPDATED");
        EventManager.instance.DispatchEvent(this, "EVENT_CURRENT_BADGE_UPDATED");
    }

    private void OnTitleProcessResp(params object[] args)
    {
        if ((int)args[0] != 0) return;
        TitleProcessResp resp = args[1] as TitleProcessResp;
        if (resp == null || resp.title_procesess == null) return;
        for (int i = 0; i < resp.title_procesess.Length; i++)
        {
            // Entries merge by condition type: a later entry for the same type overwrites the
            // earlier one, and types absent from the reply keep their old value.
            _process[resp.title_procesess[i].type] = resp.title_procesess[i].num;
        }
        Refresh();
    }

    public Titlecfg GetTitleCfg(long id)
    {
        Titlecfg cfg;
        // Unknown ids give null, which every caller here checks.
        return _cfgDict.TryGetValue((int)id, out cfg) ? cfg : null;
    }

    public List<Titlecfg> GetTitleConfigsByType(int type, int subType)
    {
        // A subType of 0 selects every subtype of the type: (2, 0) returns all badges, while (2,
        // 3) returns only subtype 3.
        return _cfgs.FindAll(e => e.type == type && (subType == 0 || e.subType == subType));
    }

    private bool IsOwned(int id)
    {
        for (int i = 0; i < _titleInfoResp.owned.Length; i++)
        {
            if (_titleInfoResp.owned[i].id == id) return true;
        }
        return false;
    }

    public bool IsInUse(int id)
    {
        return System.Array.IndexOf(_titleInfoResp.current, id) >= 0;
    }

    public bool IsInReviewing(int id)
    {
        return reviewingBadge != null && reviewingBadge.id == id;
    }

    /// <summary>0 not owned, 1 worn, 2 owned.</summary>
    public int getTitleState(int id)
    {
        // Worn is checked first, so a title that is both owned and worn reports 1.
        if (IsInUse(id)) return 1;
        if (IsOwned(id)) return 2;
        return 0;
    }

    /// <summary>The player's progress on a title condition.</summary>
    public int getCurTitle(int cond)
    {
        int num;
        // Conditions with no reported progress read as 0.
        return _process.TryGetValue(cond, out num) ? num : 0;
    }

    /// <summary>Lets the title views redraw from the data held here.</summary>
    public void Refresh()
    {
        UpdateRedPoints();
        EventManager.instance.DispatchEvent(this, "EVENT_OWNED_BADGE_UPDATED");
    }

    public string GetRedPointNodeName(int type)
    {
        return "DESIGN_" + type;
    }

    public string GetRedPointNodeName(int type, int subtype)
    {
        return "DESIGN_" + type + "_" + subtype;
    }

    /// <summary>A new badge that has been shown; it stops being new when the panel is left.</summary>
    public void AddDirtyNewBadge(int id)
    {
        if (!_dirtyNewBadges.Contains(id)) _dirtyNewBadges.Add(id);
    }

    public void FlushDirtyNewBadges()
    {
        for (int i = 0; i < _dirtyNewBadges.Count; i++)
        {
            // Remove ignores ids already gone from _newBadges.
            _newBadges.Remove(_dirtyNewBadges[i]);
        }
        _dirtyNewBadges.Clear();
        UpdateRedPoints();
    }

    public void MakeBadgeOldAndUpdateRedPoint(int id)
    {
        // Removed from both lists so a later flush has nothing left to do for this id.
        _newBadges.Remove(id);
        _dirtyNewBadges.Remove(id);
        UpdateRedPoints();
    }

    private void UpdateRedPoints()
    {
        foreach (KeyValuePair<int, List<int>> pair in _typeSubtypesDict)
        {
            for (int i = 0; i < pair.Value.Count; i++)
            {
                int subtype = pair.Value[i];
                // Counts the new badges whose config matches this type and subtype; for example,
                // two new badges of type 2, subtype 3 set DESIGN_2_3 to 2. Type nodes are not set
                // here, since they sit above their subtype nodes.
                int count = _newBadges.FindAll(id => { Titlecfg c = GetTitleCfg(id); return c != null && c.type == pair.Key && c.subType == subtype; }).Count;
                RedPointManager.instance.updateRedPoint(GetRedPointNodeName(pair.Key, subtype), count);
            }
        }
    }
}
