/*
 * Shows the guild boss list from GuildManager.bossDungeonResp as a horizontal scroll with one item
 * per boss, cached by cfg_id and reused across refreshes. Refreshes run on start, on enable and on
 * the "GUILD_DUNGEON_PROGRESS_UPDATED" event. Each refresh with a boss response picks a boss index
 * to centre and scrolls the panel there. If the proxy's isWaitingBossRewardResp flag is set, the
 * flag is cleared and the scroll position is kept instead.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;
using Config;
using NetProtocol;
public class GuildBossView : UIViewBase,IViewDataUpdate 
{
    public UIButton btnPre;
    public UIButton btnNext;
    public UILabel txtTips;
    public UIGrid gridList;
    public GameObject itemTemplate;
    public UIScrollView scrollView;
    public UIButton btnHelp;

    UIPanel panelOnScrollView;

    public UIButton bg;

    public UIScrollView ScrollView;

    public List<GuildBossItem> bossItems = new List<GuildBossItem>();
    /// <summary>
    /// Keyed by boss cfg_id, so a refresh updates the existing item instead of creating a new one.
    /// </summary>
    private Dictionary<int,GuildBossItem> itemDict = new Dictionary<int, GuildBossItem>();

    private int focusMiddleIndex = -1;
	void Start () {

        Pool.GetComponent<UIEventListener>(btnPre).onClick += OnClickBtnPre;
        Pool.GetComponent<UIEventListener>(btnNext).onClick += OnClickBtnNext;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick += _OnClickHelp;
        //监听回复
        PrireLin.Managers.EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance, 
                                                                    "GUILD_DUNGEON_PROGRESS_UPDATED",
                                                                    _OnGuildDungeonUpdated);
        UpdateData();
	}

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(btnPre).onClick -= OnClickBtnPre;
        Pool.GetComponent<UIEventListener>(btnNext).onClick -= OnClickBtnNext;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick -= _OnClickHelp;
        PrireLin.Managers.EventManager.instance.RemoveEventListener(ManagerTemplate<GuildManager>.instance,
                                                                      "GUILD_DUNGEON_PROGRESS_UPDATED",
                                                                      _OnGuildDungeonUpdated);
    }

    private void _OnClickHelp(GameObject go)
    {
        TextTip.show(24);
    }

    private void OnClickBtnNext(GameObject go)
    {
        scrollView.Scroll(9);
    }

    private void OnClickBtnPre(GameObject go)
    {
        scrollView.Scroll(-9);
    }

    void OnEnable() 
    {
        base.OnEnable();
        GuildProxy proxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        // Clearing the flag here makes the UpdateData call below recentre the list.
        if (proxy.isWaitingBossRewardResp)
        {
            proxy.isWaitingBossRewardResp = false;
        }
        UpdateData();
    }
    
    /// <summary>
    /// Returns true in both paths. With no boss response yet, it leaves the list as it is.
    /// </summary>
    public bool UpdateData(params object[] args)
    {

        if (ManagerTemplate<GuildManager>.instance.bossDungeonResp == null)
            return true;
        UpdateItemList();
        return true;
    }

    private void _OnGuildDungeonUpdated(params object[] args)
    {
        UpdateData();
    }

    void UpdateItemList()
    { 
        // 用来在更新List前将所有list成员隐藏。如果是新添加的GameObject，则不受影响
        foreach (GuildBossItem obj in itemDict.Values)
        {
            obj.gameObject.SetActive(false);
        }

        int openIndex = -1;
        int finishIndex = -1;
        int notRewardedFinalIndex = int.MaxValue;
        GuildDungeonProgress[] dungeonArr = ManagerTemplate<GuildManager>.instance.bossDungeonResp.boss_list;
        for (int i = 0; i < dungeonArr.Length; i++)
        {
            GuildDungeonProgress info = dungeonArr[i];
            GuildBossItem item = null;
            if (!itemDict.ContainsKey(info.cfg_id))
            {
                GameObject obj = Instantiate(itemTemplate);
                obj.name = info.cfg_id.ToString();
                item = obj.GetComponent<GuildBossItem>();
                item.SetData(info);
                NGUITools.AddChild(itemTemplate.transform.parent.gameObject, obj, false);
                itemDict.Add(info.cfg_id, item);
                bossItems.Add(item);
            }
            else
            {
                item = itemDict[info.cfg_id];
                item.gameObject.SetActive(true);
                item.SetData(info);
            }

            // openIndex and finishIndex end as the last array position with that flag set, or -1
            // if there is none.
            if (info.is_open == 1)
                openIndex = i;
            if (info.is_finish == 1)
                finishIndex = i;
            // Takes the smallest cfg_id whose is_rewarded array has fewer than 2 entries, and
            // after the decrement below uses it as an array position. With no such boss the value
            // stays near int.MaxValue and is clamped later.
            if (info.is_rewarded.Length < 2 && notRewardedFinalIndex > info.cfg_id)
                notRewardedFinalIndex = info.cfg_id;
        }
        // If nothing is open and the last boss is not finished, the focus is 1. If some bosses are
        // finished but not the last, the focus is finishIndex + 1; for example, 6 bosses with
        // finishIndex 2 give 3. Otherwise the unrewarded position decides.
        notRewardedFinalIndex--;
        //ajust focus position to middle item
        if (openIndex == -1 && finishIndex != dungeonArr.Length - 1)
            focusMiddleIndex = 1;
        else if (finishIndex != dungeonArr.Length - 1 && finishIndex != -1)
            focusMiddleIndex = finishIndex + 1;
        else
        {
            if (notRewardedFinalIndex == -1)
                focusMiddleIndex = dungeonArr.Length - 2;
            else if (notRewardedFinalIndex == 0)
                focusMiddleIndex = 1;
            else if (notRewardedFinalIndex == (dungeonArr.Length - 1))
                focusMiddleIndex = dungeonArr.Length - 2;
            else
                focusMiddleIndex = notRewardedFinalIndex;
        }
        // Clamps the focus to 1..Length-2 so the centred item has a neighbour on each side. With 6
        // bosses the range is 1 to 4.
        if (focusMiddleIndex <= 0)
        {
            focusMiddleIndex = 1;
        }
        else if (focusMiddleIndex >= dungeonArr.Length - 1)
        {
            focusMiddleIndex = dungeonArr.Length - 2;
        }

        GuildProxy proxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        if (proxy.isWaitingBossRewardResp)
        {
            proxy.isWaitingBossRewardResp = false;
        }
        else
        {
            // Skipped while isWaitingBossRewardResp was set. The flag is consumed either way.
            scrollView.ResetPosition();
            ResetPos(focusMiddleIndex);
        }
        // The template stays hidden once clones exist, so it is not shown as a boss entry.
        itemTemplate.gameObject.SetActive(false);
    }


    private void ResetPos(int middleIndex)
    {
        panelOnScrollView = scrollView.panel;
        if (null == panelOnScrollView)
            return;
        //offset用来使focusMiddleIndex=1时的露出部分均等
        float clipRegionXInside = 201;
        float offset = 0;
        // Panel position and clipOffset move by equal and opposite amounts, so the clip window
        // stays put while the content slides 280 per index. For example, middleIndex 3 gives x =
        // 201 - 560 = -359 and clipOffset.x = 560.
        panelOnScrollView.transform.localPosition = new Vector3(clipRegionXInside - (middleIndex - 1) * (280), panelOnScrollView.transform.localPosition.y, panelOnScrollView.transform.localPosition.z);
        panelOnScrollView.clipOffset = new Vector2(offset + (middleIndex - 1) * 280, panelOnScrollView.clipOffset.y);

    }
}
