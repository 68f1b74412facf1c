/*
 * Runs a group of menu buttons and a minimap. The backpack, dungeon, minimap and gold gift buttons
 * open panels or send notifications. The gold gift button shows only while ItemManager holds a
 * gold gift, and it is rechecked on two backpack events that are registered in Start and removed
 * in OnDestroy. The group also swaps the minimap with the dungeon button to show or hide it, and
 * it updates the labels for the map name, line and owning guild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PrireLin.Managers;
using Config;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class SubMenuButtonGroup : MonoBehaviour
{
    public UIButton btnBackpack;
    public UIButton btnMinimap;
    public UIButton btnMainDun; 
    public GameObject MiniMap;
    public UITexture mapIcon;
    public UILabel txtmapName;
    public UILabel txtMapGuildName;
    public UIButton btnGroup1;
    public MapFunctionController mapFuncCon;
    public GameObject Group2;
    public GameObject hintBackpack;
    public UIButton btnGoldGift;

    #region 小地图开关效果相关
    /// <summary>
    /// True while the minimap is hidden; only MoveMiniMap changes it.
    /// </summary>
    private bool isMiniMapHide = true;
    #endregion

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnBackpack).onClick = OnClickbtnBackpack;
        Pool.GetComponent<UIEventListener>(btnMainDun).onClick = OnClickbtnMainDun;
        Pool.GetComponent<UIEventListener>(btnMinimap).onClick = OnClickbtnMiniMap;
        Pool.GetComponent<UIEventListener>(btnGoldGift).onClick = OnClickbtnGoldGift;

        CheckBtnGoldGiftShow();
        EventManager.instance.AddEventListener(ManagerTemplate<ItemManager>.instance, "BACKPACK_STORAGE_VIEW_RESET", CheckBtnGoldGiftShow);
        EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", CheckBtnGoldGiftShow);
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<ItemManager>.instance, "BACKPACK_STORAGE_VIEW_RESET", CheckBtnGoldGiftShow);
        EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", CheckBtnGoldGiftShow);
    }

    void CheckBtnGoldGiftShow(params object[] values) 
    {
        btnGoldGift.gameObject.SetActive(null != ManagerTemplate<ItemManager>.instance.myGoldGift);
    }

    private void OnClickbtnBackpack(GameObject go)
    {
        ShowBackpackHint(false);
        Facade.Instance.SendNotification("BACKPACK_SHOW_PANEL");
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Role/RolePanel_new", false);
    }

    private void OnClickbtnGoldGift(GameObject go)
    {
        if (ManagerTemplate<ItemManager>.instance.myGoldGift != null)
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/BackPack/RoleComPanel",true,"4");
            // The coroutine is started by name, so its method name must match this string. It
            // waits one frame, so the selection notification follows the panel opening call.
            StartCoroutine("YieldSelcetItem");
        }
    }

    private IEnumerator YieldSelcetItem()
    {
        yield return null;
        Facade.Instance.SendNotification("BACKPACK_SELECT_ITEM", ManagerTemplate<ItemManager>.instance.myGoldGift);
    }

    private void OnClickbtnMainDun(GameObject go)
    {
        //打开副本面板的时候默认打开主线任务副本
        ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;
        ManagerTemplate<EscortManager>.instance.cacheGuildType = 0;
        Facade.Instance.SendNotification("DUNGEONES_SHOW_PANEL");
    }

    private void OnClickbtnMiniMap(GameObject go)
    {

        Facade.Instance.SendNotification("MAPNANI_SHOW_PANEL");

    }

    /// <summary>
    /// 移动小地图的展开或者收起
    /// </summary>
    private void MoveMiniMap()
    {
        // Does nothing while the dungeon button is inactive in the hierarchy, and the flag stays
        // unchanged. Otherwise the two objects trade local positions, so each call toggles between
        // the two layouts.
        if (btnMainDun.gameObject.activeInHierarchy)
        {
            isMiniMapHide = !isMiniMapHide;
        
            Vector3 v = btnMainDun.gameObject.transform.localPosition;
            btnMainDun.gameObject.transform.localPosition = MiniMap.gameObject.transform.localPosition;
            MiniMap.gameObject.transform.localPosition = v;
            if (isMiniMapHide)
            {
                MiniMap.gameObject.SetActive(false);
            }
            else
            {
                MiniMap.gameObject.SetActive(true);
            }
        }
    }

    public void ShowMiniMap()
    {
        // Calls MoveMiniMap only when the state differs, so repeated Show or Hide calls do
        // nothing.
        if (isMiniMapHide)
        {
            MoveMiniMap();
        }
    }

    public void HideMiniMap()
    {
        if (!isMiniMapHide)
        {
            MoveMiniMap();
        }
    }

    public void UpdateMapName(string name, string icon)
    {
        string lineStr =( TownModule.GetMapLineName() <= 0) ? string.Empty : "(" + TownModule.GetMapLineName() + "线)";
        txtmapName.text = name + lineStr;
        UnityEngine.Object mapObj = Resources.Load("UI/Texture/MiniMap/" + icon);
        mapIcon.mainTexture = mapObj as Texture;

        if (ManagerTemplate<GuildManager>.instance.OutdoorSceneIdList.Contains(ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId))
        {
            GuildAreaInfo info = ManagerTemplate<GuildManager>.instance.GetGuildAreaInfoByMapInfoSceneid(ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId);
            // Starts with the no-owner text and keeps it unless mGMIR.manor_id equals this area's
            // id and manor_info has a matching entry. In that case the entry's master guild name
            // is shown.
            txtMapGuildName.text = OTManager.instance.GetOT("MapNoOwnerGuild");
            if (info != null && info.id != 0 && ManagerTemplate<GuildManager>.instance.mGMIR != null)
            {
                if (ManagerTemplate<GuildManager>.instance.mGMIR.manor_id == info.id)
                {
                    for (int i = 0; i < ManagerTemplate<GuildManager>.instance.mGMIR.manor_info.Length; i++)
                    {
                        if (ManagerTemplate<GuildManager>.instance.mGMIR.manor_info[i].manor_id == info.id)
                        {
                            txtMapGuildName.text = ManagerTemplate<GuildManager>.instance.mGMIR.manor_info[i].master.guildname;
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            // Scenes outside the outdoor list show no guild name.
            txtMapGuildName.text = string.Empty;
        }
    }
    public void ShowBackpackHint(bool isShow)
    {
        hintBackpack.SetActive(isShow);
    }
}
