/*
 * Lists the VIP dungeons as cards in a PhalanxBox. While isInit is false, each enable resets the
 * box to the template count and fills every card; otherwise the existing cards are refilled. While
 * enabled, the view listens for the info-change event and refills on it.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;

public class VipDungeonView : MonoBehaviour {

    public UIScrollView scrollView;
    public PhalanxBox phxContent;
    private bool isInit = false;

    void Start() 
    {
    
    }

    void OnEnable()
    {
        if (!isInit)
        {
            List<DungeonTemplate> templateList = DungeonsManager.instance.GetDungeonDataByType(1005, 1);
            phxContent.Reset(1, templateList.Count, templateList.Count);
            for (int i = 0; i < templateList.Count; i++)
            {
                VipDungeonItem vibo = phxContent.items[i].GetComponent<VipDungeonItem>();
                vibo.SetInfo(templateList[i]);
            }
        }
        else
        {
            DungeonInfoUpdate();
        }
        EventManager.instance.AddEventListener(DungeonsManager.instance, "VIP_DUNGEON_INFO_CHANGE", DungeonInfoUpdate);
    }
    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(DungeonsManager.instance, "VIP_DUNGEON_INFO_CHANGE", DungeonInfoUpdate);
    }

    /// <summary>
    /// Indexes box items by template position, so the box must hold at least as many items as there
    /// are templates.
    /// </summary>
    void DungeonInfoUpdate(params object[] args)
    {
        List<DungeonTemplate> templateList = DungeonsManager.instance.GetDungeonDataByType(1005, 1);
        for (int i = 0; i < templateList.Count; i++)
        {
            VipDungeonItem vibo = phxContent.items[i].GetComponent<VipDungeonItem>();
            vibo.SetInfo(templateList[i]);
        }
    }
}
