/*
 * World map panel whose node buttons start travel to another map. Awake wires every button in
 * BtnMapList to OnClickedMapBtn, which maps the clicked GameObject's name to a map id. Depending
 * on that id, it stops with a tip, cancels movement when the target is the current map, or
 * dispatches USER_INPUT and starts the GuideToScene coroutine. That coroutine offers an immediate
 * scene change through FlyKicksHintPanel when flying is open and allowed here. Otherwise it closes
 * this panel and calls WorldGuideHandle, which triggers the delayed path guide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;

/// <summary>
/// 世界地图
/// </summary>
public class WorldMapPanel : MonoBehaviour
{
    //地图节点按钮
    public List<UIButton> BtnMapList; 
	void Awake () 
	{
	    foreach (UIButton btn in BtnMapList)
	    {
            Pool.GetComponent<UIEventListener>(btn).onClick = OnClickedMapBtn;
	    }
	
	}
    /// <summary>
    /// 点击大地图上的节点使用怪物传送出马引导
    /// </summary>
    /// <param name="go"></param>
    private void OnClickedMapBtn(GameObject go)
    {
        // Maps with isSingle equal to 1 show the no_path tip and never reach the name lookup.
        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().isSingle == 1)
        {
            TipsManager.ShowOTTip("no_path");
            return;
        }
        int mapId = 0;
        switch (go.name)
        {
            //卧龙滩
            case "hjha":
                mapId = 1010001;
                break;
            //赤烽谷
            case "cfg":
                mapId = 1010003;
                break;
            //杏江城
            case "xjc":
                mapId = 1010002;
                break;
            //怄气镇
            case "ahxz":
                mapId = 1010005;
                break;
            //冰封谷
            case "bfg":
                mapId = 1010007;
                break;
            //寒水镜
            case "hsl":
                mapId = 1010004;
                break;
            //恶魔尖塔
            case "emjt":
                mapId = 1010006;
                break;
            //荣华城
            case "rhc":
                mapId = 1050001;
                break;
            //远望废墟
            case "ywfx":
                mapId = 1010008;
                break;
            //圣华神殿
            case "shsd":
                mapId = 1010009;
                break;
            case "yhbk":
                mapId = 1010010;
                break;
        }

        // A button name not in the switch leaves mapId at 0, so the click is ignored.
        if (mapId == 0)
        {
            return;
        }
        else if (mapId == MapSceneManager.curMapID)
        {
            ManagerTemplate<PlayerManager>.instance.CancelMove();
            ManagerTemplate<PathGuideManager>.instance.CancelPathGuide();
            TipsManager.ShowTip("已在当前场景");
            return;
            
        }
        else
        {
            EventManager.instance.DispatchEvent(EventManager.instance, "USER_INPUT");
            StartCoroutine(GuideToScene(mapId));
        }
    }

    /// <summary>
    /// 引导使用怪物传送门
    /// </summary>
    /// <param name="curMapId"></param>
    /// <returns></returns>
    IEnumerator GuideToScene(int curMapId)
    {
        // Each yield return 0 resumes on the next frame, so the checks below run two frames after
        // the click.
        yield return 0;
        yield return 0;
        if (ManagerTemplate<MapSceneManager>.instance.GetFlyKicksConfigByName("openstate")==1&& ManagerTemplate<MapSceneManager>.instance.SceneCanFly((int)MapSceneManager.curMapID))
        {
            GameObject go = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/MapNavi/FlyKicksHintPanel");
            if (go == null)
                yield break;
            // If the shown panel is not a FlyKicksHintPanel, the coroutine ends without setting
            // any callbacks.
            FlyKicksHintPanel panel = go.GetComponent<Panel>() as FlyKicksHintPanel;
            if (panel == null)
                yield break;
            
            //设置面板上的提示文本显示数据
            panel.SetInfo(ManagerTemplate<MapSceneManager>.instance.GetFlyKicksConfigByName("vip"), ManagerTemplate<MapSceneManager>.instance.GetFlyKicksConfigByName("time"));

            // The first callback changes scene to the target at once; the second falls back to the
            // walking guide. In this branch the world map panel itself is not closed here.
            panel.SetEvent(()=> //立即传送
            {
                ManagerTemplate<PlayerManager>.instance.ChangeScene(curMapId);
            }, () =>//保持原样
            {
                WorldGuideHandle(curMapId);
            });
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel(gameObject.GetComponent<Panel>());
            WorldGuideHandle(curMapId);
        }
    }

    public static void WorldGuideHandle(int targetMapId)
    {
        EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, "MINI_MAP_PATH_GUIDE");
        // MINI_MAP_PATH_GUIDE is dispatched first; the delayed callback gets targetMapId back as
        // its argument, casts it to int, sets the world guide flag and then starts GuideTo for
        // that map.
        DelayCallManager.Instance().AddDelay(mapId =>
        {
            ManagerTemplate<PathGuideManager>.instance.SetWorldGuideFlag((int)mapId);
            ManagerTemplate<PathGuideManager>.instance.GuideTo((int)mapId);
        }, targetMapId, 1, true, false, true);
    }
}
