/*
 * Fills a scrolling grid with one ForbiddenItem per dungeon group from
 * ForbiddenAreaLogic.GetDungeonConfig, each time the panel is enabled. For each group it picks the
 * config nearest the player's level: the closest one at or below the level for display, and the
 * closest one above it. The left and right buttons scroll the view by one step each way.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using System;

public class ForbiddenAreaPanel : MonoBehaviour
{

	public PhalanxBox phxContent;
    public UIButton leftBtn;
    public UIButton rightBtn;
    public UIScrollView scrollView;
    public UILabel txtDesc;

    public ForbiddenAreaPanel()
    {

    }

	void Awake()
	{
	}

	void Start()
    {
        Pool.GetComponent<UIEventListener>(leftBtn).onClick = OnClickLeftBtn;
        Pool.GetComponent<UIEventListener>(rightBtn).onClick = OnClickRightBtn;
    }

    void OnEnable()
    {
        this.Init();
    }

    void OnDisable()
    {
    }

    void OnClickRightBtn(GameObject go)
    {
        scrollView.Scroll(1.0f);
    }

    void OnClickLeftBtn(GameObject go)
    {
        scrollView.Scroll(-1.0f);
    }

    /// <summary>
    /// Picks the config with the highest reqLevel not above lv. For example, with lv 50 and
    /// reqLevels 30, 45 and 60, it picks 45. On a tie the first one wins, because the check uses
    /// &gt;=. If every reqLevel is above lv, it falls back to list[0], which throws on an empty
    /// list.
    /// </summary>
    DungeonTemplate GetMinDungeonTemplate(int lv, List<DungeonTemplate> list)
    {
        int subValue = int.MaxValue;
        DungeonTemplate node = null;

        ListUtils.ForEach(ref list, delegate(DungeonTemplate cfg)
        {
            if (cfg.reqLevel > lv)
                return;

            if ((lv - cfg.reqLevel) >= subValue)
                return;
            subValue = lv - cfg.reqLevel;
            node = cfg;
        });

        if (node == null)
        { 
            node = list[0];
        }


        return node;
    }

    /// <summary>
    /// Picks the config with the lowest reqLevel above lv. For example, with lv 50 and reqLevels 60
    /// and 55, it picks 55. It returns null when none is above. On a tie the last one wins, because
    /// the check uses a strict &gt;.
    /// </summary>
    DungeonTemplate GetMaxDungeonTemplate(int lv, List<DungeonTemplate> list)
    {
        int subValue = int.MaxValue;
        DungeonTemplate node = null;

        ListUtils.ForEach(ref list, delegate(DungeonTemplate cfg)
        {
            if (cfg.reqLevel <= lv)
                return;

            if ((cfg.reqLevel - lv) > subValue)
                return;
            subValue = cfg.reqLevel - lv;
            node = cfg;
        });

        return node;
    }

    /// <summary>
    /// Grid slots are filled from the end: the first dictionary entry goes to slot Count - 1 and
    /// the last goes to slot 0.
    /// </summary>
    public void Init()
    {
        Dictionary<int, List<DungeonTemplate>> dic = ForbiddenAreaLogic.GetDungeonConfig();
        phxContent.Reset(dic.Count, 1, dic.Count);

        int index = dic.Count - 1;
        int playerLv = PlayerManager.me.lv;
        foreach (KeyValuePair<int, List<DungeonTemplate>> item in dic) 
        {
            ForbiddenItem Obj = phxContent.items[index].GetComponent<ForbiddenItem>();
            List<DungeonTemplate> listDungeons = item.Value ;
            DungeonTemplate _min = GetMinDungeonTemplate(playerLv, listDungeons);
            DungeonTemplate _max = GetMaxDungeonTemplate(playerLv,listDungeons);
            Obj.SetData(_min,_max); 
            index -- ;
        }
        scrollView.ResetPosition();
    }
}
