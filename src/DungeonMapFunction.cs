/*
 * Drives the map corner panel in dungeons and special scenes. On enable it builds the function
 * buttons of the group with buildLocation 99, except in scene type 10, and shows the current
 * scene's name and minimap icon. On disable it resets the red point nodes kept from the build and
 * clears the list. The quit button picks a quit flow by scene type, and the minimap button opens
 * the map navigation panel.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;
using Config;

public class DungeonMapFunction : MonoBehaviour {
    //离开地图按钮
    public UIButton btnQuitMap;
    public FunctionContainer funcContainer;

    public UIButton MiniMapBtn;
    public UILabel mapName;
    public UITexture mapIcon;

    private List<RedPointNode> mLastPointNode = new List<RedPointNode>();
    private void Start()
    {
        Pool.GetComponent<UIEventListener>(btnQuitMap).onClick = OnClickbtnQuitMap;

        Pool.GetComponent<UIEventListener>(MiniMapBtn).onClick = OnClickMiniMapBtn;
    }

    private void OnClickMiniMapBtn(GameObject go)
    {
        UIManager.instance.ShowUIPanel("UI/Prefab/MapNavi/MapNaviPanel", true);
    }

    private void OnEnable()
    {
        if(MapSceneManager.instance.getCurMapInfo().sceneType != 10)
        {
            FunctionGroup funcGroup = UIManager.instance.FunctionGroupList.Find(
                e =>
                {
                    return e.ficfg.buildLocation == 99;
                });

            var budNodeList = funcContainer.Build(funcGroup);
            // The returned nodes are kept only while the list is empty; OnDisable clears it, so
            // each enable keeps the nodes of its own build.
            if (mLastPointNode.Count == 0)
            {
                mLastPointNode = budNodeList;
            }
        }

        var curSceneInfo = MapSceneManager.instance.getCurMapInfo();
        if (curSceneInfo != null)
        {
            mapName.text = curSceneInfo.sceneName;

            // The icon is loaded from Resources under UI/Texture/MiniMap/ by the scene's icon
            // name; a missing texture leaves it null.
            mapIcon.mainTexture = Resources.Load("UI/Texture/MiniMap/" + curSceneInfo.sceneIconName) as Texture;
        }

    }

    private void OnDisable()
    {
        for (int i = 0; i < mLastPointNode.Count; i++)
        {
            if (mLastPointNode[i] != null)
            {
                mLastPointNode[i].RestLastView();
            }
        }
        mLastPointNode.Clear();
    }

    private void OnClickbtnQuitMap(GameObject go)
    {
        
        // Branches are tested in order, so type 10 always gets the camp war quit confirmation,
        // which calls QuitCrossBattle on the cross battle panel when that panel is open.
        if (MapSceneManager.instance.getCurMapInfo().sceneType == 10)
        {
            System.Action quitCampWarCallback = () =>
            {
                CrossBattleScene battleScene = (CrossBattleScene)UIManager.instance.getPanel("UI/Prefab/Dungeons/CrossBattleScene");
                if (battleScene != null)
                {
                    battleScene.QuitCrossBattle();
                }
            };

            CampWarQuitPanel.Open(quitCampWarCallback);
        }
        else if(MapSceneManager.instance.getCurMapInfo().sceneType == 5)
        {
            AreaFightInfoView fightInfoPanel = (AreaFightInfoView)UIManager.instance.getPanel("UI/Prefab/Guild/AreaFightInfoView");
            if (fightInfoPanel != null)
            {
                fightInfoPanel.ShowQuitPanel();
            }
        }
        else if (MapSceneManager.instance.getCurMapInfo().sceneType == ConfigGroup.SCENE_TYPE_MINE
            || MapSceneManager.instance.getCurMapInfo().sceneType == 13)
        {
            // Mine scenes and type 13 use the dungeon panel's quit dialog when that panel is open.
            DungeonScenePlane dungeonPanel = (DungeonScenePlane)UIManager.instance.getPanel("UI/Prefab/Dungeons/DungeonScenePlane");
            if (dungeonPanel)
            {
                dungeonPanel.ShowQuitPanel(null);
            }
        }
        else if (MapSceneManager.instance.getCurMapInfo().sceneType == 10
                   || MapSceneManager.instance.getCurMapInfo().sceneType == 11)
        {
            // Type 10 is taken by the first branch, so only type 11 reaches here, and the panel
            // check does nothing.
            CampWarInfoView fightInfoPanel = (CampWarInfoView)UIManager.instance.getPanel("UI/Prefab/CampWar/CampWarInfoView");
            if (fightInfoPanel != null)
            {
                //世界场景创建时会清除已经打开的CampWarInfoView，所以不可能进入到这里。
            }
        }
        else
        { 
            DungeonScenePlane dungeonPanel = (DungeonScenePlane)UIManager.instance.getPanel("UI/Prefab/Dungeons/DungeonScenePlane");
            if (dungeonPanel)
            {
                dungeonPanel.ShowQuitPanel(null);
            }
            else
            {
                var curSceneInfo = MapSceneManager.instance.getCurMapInfo();
                // Without a dungeon panel, a boss home scene opens that panel on its BossHome page
                // and stops.
                if (curSceneInfo != null && curSceneInfo.sceneType == ConfigGroup.SCENE_TYPE_BOSS_HOME)
                {
                    UIManager.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonScenePlane", true, DungeonScenePlane.SceneType.BossHome.ToString());
                    return;
                }
                // Scene types below 1000 or above 2000 send QUIT_BOSS_MAP_REQ; types from 1000 to
                // 2000 inclusive, such as 1500, send the DUNGEONS_QUIT notification instead.
                if (curSceneInfo.sceneType < 1000 || curSceneInfo.sceneType > 2000)
                {
                    PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.QUIT_BOSS_MAP_REQ, null);
                    return;
                }
                PureMVC.Patterns.Facade.Instance.SendNotification(DungeonsCommand.NAME, null, "DUNGEONS_QUIT");
            }
        }
    }
}
