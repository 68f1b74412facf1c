/*
 * Shows the treasure-hunt hint panel for the current treasure and a button that either changes
 * scene or walks the player to the treasure. UpdateInfo picks a text or small-map layout from the
 * treasure's tip type. For the map layout, _GetTiledMap picks a 3x3 block of map image tiles
 * around the treasure cell and leaves the marker offsets in shared fields, and _CreatMapTile then
 * spawns each tile from the pool and places the marker box. Each spawned tile is registered with
 * the scene's MapCreator and recorded in tileCollectionIndex, and cleanRes releases them again. A
 * repeating one-second timer counts down to the direct-travel time and sets the _justGoto flag
 * that the button handler checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureMapOpened : MonoBehaviour {

    private UITexture _imgMap;
    private UILabel _txtMapName;
    private UILabel _txtMapDesc;
    private UILabel _txtSmallMapTimerDesc;
    private UILabel _txtTxtTimerDesc;
    private UILabel _txtButtonGo;
    private UILabel _txtDoubleReward;
    private UIButton _btnGoto;
    private Component _smallMap;
    /// <summary>
    /// Tile indexes of the 3x3 block in row-major order, top-left first, or empty when the treasure
    /// position is outside the map.
    /// </summary>
    private List<int> _curViewRectTiledIndexsList = new List<int>();
    private Config.MapMaskBase _curMapData;
    private Config.SceneTemplate _sceneTemplate;
    private Transform _imgBox;
    private MapCreator _mapCreator;
    private UILabel _currentUseLabel;
    private GameObject _goTxtDescTimer;
    /// <summary>
    /// Maps each spawned tile index to its view so cleanRes can recycle it and decrement the
    /// MapCreator reference count for that index.
    /// </summary>
    private Dictionary<int, MapTileView> tileCollectionIndex = new Dictionary<int, MapTileView>();
    /// <summary>
    /// Set by UpdateTimer once the countdown reaches zero; until then the button only shows a wait
    /// tip instead of navigating.
    /// </summary>
    private bool _justGoto = false;

    void Awake() {
        _InitReference();
        _InitListener();
    }

    void OnDestroy() {
        // _mapCreator is set only when UpdateInfo ran with a current treasure, so without it there
        // are no tiles to release.
        if (null == _mapCreator) {
            return;
        }
        cleanRes();
    }

    void OnEnable() {
        // Each enable starts the countdown over as not expired, and InvokeRepeating with zero
        // delay refreshes the label right away and then every second.
        _justGoto = false;
        InvokeRepeating("UpdateTimer", 0f, 1f);
    }

    void OnDisable() {
        this.CancelInvoke("UpdateTimer");
    }

    private void UpdateTimer() {
        // Nothing is shown until UpdateInfo picks the small-map or text timer label for a treasure
        // in the current scene.
        if (_currentUseLabel == null) {
            return;
        }
        // Moves the label's grandparent hierarchy to the Tips layer once, because later ticks find
        // the label already on that layer.
        if (_currentUseLabel.gameObject.layer != LayerMask.NameToLayer("Tips")) {
            NGUITools.SetLayer(_currentUseLabel.transform.parent.parent.gameObject, LayerMask.NameToLayer("Tips"));
        }



        // Seconds left until the treasure's tips_time by server time; zero or less means direct
        // travel is open.
        long timerDis = ManagerTemplate<NewActivityManager>.instance.findTreasureResp.tips_time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
        string str =  "[7f99d0]直达倒计时 : [-][ffe6c4]";
        if (timerDis > 0) {
            _justGoto = false;

            string[] strings = TimeManager.TimeFormat_Full(timerDis).Split(':');
            // Only the second and third colon-separated fields of the formatted time are shown
            // after the prefix.
            _currentUseLabel.text = str + strings[1] + ":" + strings[2];
        } else {
            _justGoto = true;
            _currentUseLabel.text = str + "00:00"; 
        }
    }


    private void _InitReference() {
        _imgMap = UIUtil.GetChildByName<UITexture>(gameObject, "imgMap", true);
        _btnGoto = UIUtil.GetChildByName<UIButton>(gameObject, "btnGoto", true);
        _txtMapName = UIUtil.GetChildByName<UILabel>(gameObject, "txtMapName", true);
        _txtMapDesc = UIUtil.GetChildByName<UILabel>(gameObject, "txtMapDesc", true);
        _txtDoubleReward = UIUtil.GetChildByName<UILabel>(gameObject, "txtDoubleReward", true);
        _txtSmallMapTimerDesc = UIUtil.GetChildByName<UILabel>(gameObject, "imgTimeDesc", true);
        _txtTxtTimerDesc = UIUtil.GetChildByName<UILabel>(gameObject, "imgTxtTimerDesc", true);
        _goTxtDescTimer = UIUtil.GetChildByName<Transform>(gameObject, "txtPanelTimer", true).gameObject;
        _txtButtonGo = UIUtil.GetChildByName<UILabel>(gameObject, "txtBtnGoto", true);
        _smallMap = UIUtil.GetChildByName<Component>(gameObject, "SmallMap", true);
        _imgBox = UIUtil.GetChildByName<Transform>(gameObject, "ImgBox", true);
    }

    private void _InitListener() {
        _btnGoto.onClick.Add(new EventDelegate(_OnClickBtnGoto));
    }

    //跳转点击
    private void _OnClickBtnGoto() {
        Config.CfgTreasure treasure = ManagerTemplate<NewActivityManager>.instance.currentTreasure;

        // With a treasure in another scene the button only changes scene and leaves the panels
        // open, setting isOnClickBtnTreasure before the scene change.
        if (treasure != null) {
            FightManager.CleanAutoTaskAndMove();
            if (MapSceneManager.curMapID != treasure.scenePos.scene) {
                ManagerTemplate<NewActivityManager>.instance.isOnClickBtnTreasure = true;
                ManagerTemplate<PlayerManager>.instance.ChangeScene(treasure.scenePos.scene);
            } else {
               
                // In the same scene, the player is pathed to the treasure's server coordinates
                // only after the countdown has expired, and both panels close in either case.
                if (_justGoto) {
                    Vector2 goal = new Vector2(ManagerTemplate<NewActivityManager>.instance.findTreasureResp.x, ManagerTemplate<NewActivityManager>.instance.findTreasureResp.y);
                    ManagerTemplate<PathGuideManager>.instance.MoveToPosition((int)goal.x, (int)goal.y);
                    PrireLin.Managers.EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, "NAVIGATION_START", goal);
                    PrireLin.Managers.EventManager.instance.DispatchEvent(ManagerTemplate<PathGuideManager>.instance, "MINI_MAP_PATH_GUIDE");
                } else {
                    TipsManager.ShowTip("不要心急，请先对照小地图找一找宝藏， 2分钟后开启直达宝藏");
                }
                ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/ExcitingAct/ExcitingActPanel");
                ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/DailyActivity/TreasureMap/TreasureMapPanel");
            }
        }
    }

    public void UpdateInfo() {
        Config.CfgTreasure treasure = ManagerTemplate<NewActivityManager>.instance.currentTreasure;
        if (treasure != null) {
            _mapCreator = ManagerTemplate<MapSceneManager>.instance.GetMapCreator();
            _txtMapDesc.text = treasure.text;
            // The text tip type shows the description, its timer and the map image; the image tip
            // type shows the small tile map instead.
            _txtMapDesc.gameObject.SetActive(treasure.tipsType == Config.ConfigGroup.TREASURE_TIPS_TYPE_TEXT);
            _goTxtDescTimer.SetActive(_txtMapDesc.gameObject.activeSelf);
            _imgMap.gameObject.SetActive(treasure.tipsType == Config.ConfigGroup.TREASURE_TIPS_TYPE_TEXT);
            _smallMap.gameObject.SetActive(treasure.tipsType == Config.ConfigGroup.TREASURE_TIPS_TYPE_IMAGE);
            if (treasure.tipsType == Config.ConfigGroup.TREASURE_TIPS_TYPE_IMAGE) {
                _curMapData = ManagerTemplate<MapSceneManager>.instance.getMapMaskInfo(treasure.scenePos.scene);
                _sceneTemplate = ManagerTemplate<MapSceneManager>.instance.getMapInfo(treasure.scenePos.scene);
                // With missing mask or scene config the method returns here, so the map name and
                // double-reward label keep their old values.
                if (_sceneTemplate == null || _curMapData == null) {
                    JZLog.LogError(" 地图配置错误，mask信息找不到？ -> " + (null == _curMapData) + " , 地图配置找不到？ -> " + (null == _sceneTemplate));
                    return;
                }

                // If the player's current map uses different map art, tiles cannot be drawn, so
                // the text layout is shown with tip 5220 formatted with the treasure scene's name.
                if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().resId != _sceneTemplate.resId) {
                    _smallMap.gameObject.SetActive(false);
                    _imgMap.gameObject.SetActive(true);
                    _txtMapDesc.gameObject.SetActive(true);
                    _goTxtDescTimer.SetActive(false);
                    _txtButtonGo.text ="前往寻宝";
                    _txtMapDesc.text =  PrireLin.Managers.OTManager.instance.Format(ManagerTemplate<TipsManager>.instance.GetTipsContentById(5220), _sceneTemplate.sceneName);
                } else {
                    // Old tiles are released first, because tileCollectionIndex.Add would throw on
                    // a tile index already present.
                    cleanRes();
                    _curViewRectTiledIndexsList = _GetTiledMap(new Vector2(ManagerTemplate<NewActivityManager>.instance.findTreasureResp.x, ManagerTemplate<NewActivityManager>.instance.findTreasureResp.y));
                    for (int i = 0; i < _curViewRectTiledIndexsList.Count; i++) {
                        _CreatMapTile(i);
                    }
                    _smallMap.gameObject.SetActive(true);
                    _currentUseLabel = _txtSmallMapTimerDesc;
                    _txtButtonGo.text = "直达宝藏";
                }

            } else {
                // In the text layout the timer and direct-travel wording appear only when the
                // player is already in the treasure scene.
                if (MapSceneManager.curMapID != treasure.scenePos.scene) {
                    _txtButtonGo.text = "前往寻宝";
                    _goTxtDescTimer.SetActive(false);
                } else {
                    _currentUseLabel = _txtTxtTimerDesc;
                    _txtButtonGo.text = "直达宝藏";
                    _goTxtDescTimer.SetActive(true);
                }


            }
            _txtMapName.text = treasure.sceneName; 

            //双倍奖励显示
            if(ManagerTemplate<NewActivityManager>.instance.findTreasureResp == null) {
                return;
            }
            _txtDoubleReward.gameObject.SetActive(ManagerTemplate<NewActivityManager>.instance.findTreasureResp.mult == 2);

        }
    }

    /// <summary>
    /// Converts a map cell to image-tile coordinates and returns the 3x3 block of 1-based tile
    /// indexes around it, clamped at the image edges. For example, with column 200, width 1670 and
    /// imgColumnNum 10, wUnit is 20, so x 45 gives xImg 2.275, xLeft 3 and leftDis 0.275, and the
    /// block's columns run from 2 to 4.
    /// </summary>
    private List<int> _GetTiledMap(Vector2 pos) {
        List<int> all = new List<int>();
        if (_curMapData != null) {
            Vector2 p = pos;
            // A position outside 1..column by 1..row returns an empty list, so no tiles are
            // created.
            if (p.x > 0 && p.x <= _curMapData.column &&
                   p.y > 0 && p.y <= _curMapData.row) {
                meIndex = 0;
                // Number of map cells covered by one image tile across; hUnit does the same
                // vertically.
                float wUnit = (_curMapData.column * 167f) / _curMapData.width;
                float hUnit = (_curMapData.row * 167f) / _curMapData.height;


                float xImg = (p.x + 0.5f) / wUnit;
                // The y value is flipped because map rows count upward while image tile rows count
                // from the top.
                float yImg = (_curMapData.row - p.y - 0.5f) / hUnit;

                int xLeft = (int)Mathf.Ceil(xImg);
                int zLeft = (int)Mathf.Ceil(yImg);

                // Fraction of the way across the marker's tile where the cell lies, later scaled
                // to pixels for the marker box.
                leftDis = 1 - (xLeft - xImg);
                topDis = 1 - (zLeft - yImg);

                int iXFrom = 0;
                int iZFrom = 0;
                int iXTo = 0;
                int iZTo = 0;
                // At the first or last tile column the block is shifted inward so it stays three
                // wide, and the marker's column within the block becomes 0, 2 or 1 respectively.
                if (xLeft == 1) {
                    iXFrom = xLeft;
                    iXTo = xLeft + 2;
                    meIndex = meIndex;
                } else if (xLeft == _curMapData.imgColumnNum) {
                    iXFrom = xLeft - 2;
                    iXTo = xLeft;
                    meIndex = meIndex + 2;
                } else {
                    iXFrom = xLeft - 1;
                    iXTo = xLeft + 1;
                    meIndex = meIndex + 1;
                }
                // The row case adds 0, 6 or 3, so meIndex ends as the row-major slot 0..8 of the
                // marker's tile in the block.
                if (zLeft == 1) {
                    iZFrom = zLeft;
                    iZTo = zLeft + 2;
                    meIndex = meIndex;
                } else if (zLeft == _curMapData.imgRowNum) {
                    iZFrom = zLeft - 2;
                    iZTo = zLeft;
                    meIndex = meIndex + 6;
                } else {
                    iZFrom = zLeft - 1;
                    iZTo = zLeft + 1;
                    meIndex = meIndex + 3;
                }


                for (int i = iZFrom; i <= iZTo; i++) {
                    for (int j = iXFrom; j <= iXTo; j++) {
                        // Row-major tile number; for example, rows 1..3 and columns 2..4 with 10
                        // tile columns give 2, 3, 4, 12, 13, 14, 22, 23, 24.
                        all.Add(j + (i - 1) * _curMapData.imgColumnNum);
                    }
                }
            }
        }
        return all;
    }

    /// <summary>
    /// Written by _GetTiledMap and read by _CreatMapTile, so the block must be computed before any
    /// tile is created.
    /// </summary>
    int meIndex = 0;
    float leftDis = 0f;
    float topDis = 0f;
    private void _CreatMapTile(int index) {
        int tileIndex = _curViewRectTiledIndexsList[index];
        // Indexes below 10 are zero-padded to two digits, so tile 7 loads resource resId_07.
        string tailName = tileIndex >= 10 ? (string.Empty + tileIndex) : ("0" + tileIndex);
        string resName = _sceneTemplate.resId + "_"  + tailName;
        GameObject go = Pool.Get(ResConfig.MAP_TILE_UI,_smallMap.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = new Vector3(66.5f, 66.5f, 1f);
        MapTileView tileView = go.GetComponent<MapTileView>();
        // index % 3 and index / 3 give the tile's column and row inside the 3x3 block.
        tileView.ShowTexture(resName, tileIndex, _curMapData, _sceneTemplate.resId.ToString(), index % 3, index / 3);
        tileView.name = tileIndex.ToString();
        // The marker box sits on the tile holding the treasure cell, offset right by leftDis and
        // down by topDis in units of 166.
        if(index == meIndex) {
            _imgBox.transform.localPosition = tileView.GetTiledLoacalPosByUiIndex(index % 3, index / 3) +
                new Vector3(leftDis * 166, -topDis * 166, 0f);
        }
        
        int collectionIndex = _mapCreator.getCollectionIndex(tileIndex);
        _mapCreator.setTileRes(collectionIndex, tileView);
        tileCollectionIndex.Add(tileIndex, tileView);
    }

    /// <summary>
    /// Recycles every spawned tile to the pool and decrements its MapTile reference count, then
    /// empties the map so tiles can be rebuilt.
    /// </summary>
    private void cleanRes() {
        foreach(KeyValuePair<int, MapTileView> temp in tileCollectionIndex) {
            temp.Value.recycle();
            _mapCreator.SubTileRefCount(temp.Key);
        }
        tileCollectionIndex.Clear();
    }
}
