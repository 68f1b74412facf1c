/*
 * Lets the player pick the dungeon for a party, showing its level requirement and career-filtered
 * rewards, and reports the choice to the owning PartyPanel. Init must supply that panel first.
 * Start builds a menu of an "any" entry plus the unlocked team dungeons, then selects either an id
 * passed earlier through SetFocusById or the first entry. Clicking an entry updates the
 * description area and the highlight, and confirming checks party members' levels before handing
 * over the name and id. SelectDungeonData is the entry record shared with the recruit panel's
 * menu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using NetProtocol;

/// <summary>
/// Menu entry record. MenuType 1 marks a header and 2 a dungeon under the header whose ParentId it
/// shares. Index is filled only by the recruit panel.
/// </summary>
public class SelectDungeonData
{
    public int MenuType = 0;
    public int ParentId = 0;
    public string DungeonName;
    public int Index = 0;
    public int DungeonId = 0;
    public int RecommendLevel = 0;
    public int RecommendInnerLevel = 0;
    public List<int> RewardId;
}



public class PartySelectDungeonPanel : MonoBehaviour
{
    private PartyPanel _partyPanel;

    /// <summary>
    /// Reward slots kept across selections. Extra slots are hidden, never destroyed.
    /// </summary>
    private List<CommonItemSlot> _rewards = new List<CommonItemSlot>();

    private TeamBossDataTbl _teamBossData;

    public UIScrollToggle MenuRoot;
    private SortSubBT _curSortBt;
    public UIButton CloseButton;
    public UIButton CancelButton;
    public UIButton CheckButton;

    public GameObject DescInfo;
    public GameObject NoDescInfo;

    public UILabel DungeonName;
    public UILabel RecommendLevel;
    public UIGrid RewardGrid;

    private List<KeyValuePair<SelectDungeonData, TeamDungeonObject>> _menuToggles = 
        new List<KeyValuePair<SelectDungeonData, TeamDungeonObject>>();

    private SelectDungeonData _currentSelectDungeonData;

    private void Start()
    {
        UIEventListener.Get(CloseButton.gameObject).onClick = OnClickCloseButton;
        UIEventListener.Get(CancelButton.gameObject).onClick = OnClickCancelButton;
        UIEventListener.Get(CheckButton.gameObject).onClick = OnClickCheckButton;

        _teamBossData = ManagerTemplate<DungeonsManager>.instance.nTeamBossTbl;

        DescInfo.SetActive(false);

        CreateMenu();
        // SetFocusById can run before Start while the menu is still empty; it then only stores the
        // id, and this line applies it once the menu exists. The "any" entry is added first
        // without conditions, so index 0 is always present.
        SetFocusById(_hasSelectItem ? _currentSelectDungeonId : _menuToggles[0].Key.DungeonId);
    }

    /// <summary>
    /// Pending selection, cleared when the panel is disabled.
    /// </summary>
    private bool _hasSelectItem = false;
    private int _currentSelectDungeonId = 0;
    private void OnDisable()
    {
        _hasSelectItem = false;
        _currentSelectDungeonId = 0;
    }

    public void SetFocusById(int dungeonsId)
    {
        _hasSelectItem = true;
        _currentSelectDungeonId = dungeonsId;
        // FindIndex returns the first match. The group header carries the first table row's id, so
        // that id selects the header rather than its sub-entry.
        int index = _menuToggles.FindIndex(e => { return e.Key.DungeonId == dungeonsId; });
        if (index == -1)
        {
            // An unknown id falls back to the first entry when the menu has any.
            if (_menuToggles.Count > 0)
            {
                MenuRoot.ForceClickBtn(_menuToggles[0].Value.gameObject);
                _OnClickMenu(_menuToggles[0].Key);
            }
            return;
        }
        KeyValuePair<SelectDungeonData, TeamDungeonObject> data = _menuToggles[index];
        // Headers are clicked directly, while sub-entries pass the object two levels up in the
        // hierarchy.
        if (data.Key.MenuType == 1)
        {
            MenuRoot.ForceClickBtn(_menuToggles[index].Value.gameObject);
        }
        else
        {
            MenuRoot.ForceClickBtn(_menuToggles[index].Value.transform.parent.parent.gameObject);
        }

        _OnClickMenu(_menuToggles[index].Key);
        _hasSelectItem = true;
    }

    private void OnClickCloseButton(UnityEngine.GameObject go)
    {
        gameObject.SetActive(false);
    }

    private void OnClickCancelButton(UnityEngine.GameObject go)
    {
        gameObject.SetActive(false);
    }

    private void OnClickCheckButton(UnityEngine.GameObject go)
    {
        if (_currentSelectDungeonData != null)
        {
            List<PlayerTeamMemberInfo> member = ManagerTemplate<PartyManager>.instance.GetListMember();
            // Null member slots are skipped. The first member below RecommendLevel gets a tip with
            // their name, and the panel stays open with nothing sent.
            for (int i = 0; i < member.Count; ++i)
            {
                if (member[i] == null)
                {
                    continue;
                }
                if (member[i].level < _currentSelectDungeonData.RecommendLevel)
                {
                    TipsManager.ShowTip(member[i].name + "等级不足");
                    return;
                }
            }

            // The "any" entry has RecommendLevel 0 and DungeonId 0, so it always passes the check
            // and reports no specific dungeon.
            _partyPanel.SetSelectDungeon(_currentSelectDungeonData.DungeonName, _currentSelectDungeonData.DungeonId);
        }
        else
        {
            // With no selection, the panel reports the same "无" name with id 0.
            _partyPanel.SetSelectDungeon("无",0);
        }

        gameObject.SetActive(false);
    }

    public void Init(PartyPanel menberInfoPanel)
    {
        _partyPanel = menberInfoPanel;
    }

    public void CreateMenu()
    {
        //任意菜单
        SelectDungeonData selectDungeonData = new SelectDungeonData();
        selectDungeonData.MenuType = 1;
        selectDungeonData.ParentId = 1;
        selectDungeonData.DungeonName = "无";
        AddMenu(selectDungeonData, "任意");
        // The "any" entry is added before this check, so the menu is never empty.
        if (_teamBossData == null)
        {
            return;
        }
        //组队副本菜单
        if (PlayerManager.me.lv >= _teamBossData.data[0].minLevel && PlayerManager.me.inner_lv >= _teamBossData.data[0].innerLevel)
        {
            // The header reuses the first row's data, so selecting it shows that dungeon's details
            // and returns its id.
            selectDungeonData = new SelectDungeonData();
            selectDungeonData.MenuType = 1;
            selectDungeonData.ParentId = 2;
            selectDungeonData.DungeonName = _teamBossData.data[0].name;
            selectDungeonData.DungeonId = _teamBossData.data[0].id;
            selectDungeonData.RecommendLevel = _teamBossData.data[0].minLevel;
            selectDungeonData.RecommendInnerLevel = _teamBossData.data[0].innerLevel;
            selectDungeonData.RewardId = _teamBossData.data[0].goodsShow;
            AddMenu(selectDungeonData, "组队副本");
            for (int i = 0; i < _teamBossData.data.Count; ++i)
            {
                TeamBossCfg teamBossCfg = _teamBossData.data[i];
                if (PlayerManager.me.lv >= teamBossCfg.minLevel && PlayerManager.me.inner_lv >= teamBossCfg.innerLevel)
                {
                    selectDungeonData = new SelectDungeonData();
                    selectDungeonData.MenuType = 2;
                    selectDungeonData.ParentId = 2;
                    selectDungeonData.DungeonName = teamBossCfg.name;
                    selectDungeonData.DungeonId = teamBossCfg.id;
                    selectDungeonData.RecommendLevel = teamBossCfg.minLevel;
                    selectDungeonData.RecommendInnerLevel = teamBossCfg.innerLevel;
                    selectDungeonData.RewardId = teamBossCfg.goodsShow;
                    AddMenu(selectDungeonData, teamBossCfg.name, true);
                }
            }
        }
    }

    private GameObject AddMenu(SelectDungeonData data, string title = "", bool isSub = false)
    {
        GameObject bt = null;
        if (isSub)
        {
            bt = _curSortBt.AddSubBt(title, data, 60);
        }
        else
        {
            bt = MenuRoot.CreateSortSubBT(title, data, _OnClickMenu).gameObject;
            _curSortBt = bt.GetComponent<SortSubBT>();
        }

        TeamDungeonObject reward = bt.GetComponent<TeamDungeonObject>();
        _menuToggles.Add(new KeyValuePair<SelectDungeonData, TeamDungeonObject>(data, reward));

        return bt;
    }

    public void _OnClickMenu(object data)
    {
        _currentSelectDungeonData = (SelectDungeonData)data;
        // DungeonId 0 is the "any" entry, which has no details to show.
        if (_currentSelectDungeonData.DungeonId == 0)
        {
            DescInfo.SetActive(false);
            NoDescInfo.SetActive(true);
        }
        else
        {
            DescInfo.SetActive(true);
            NoDescInfo.SetActive(false);

            string str1 = string.Empty;
            string str2 = string.Empty;
            // A level requirement takes precedence, and the inner level is shown only when
            // RecommendLevel is 0. The value uses colorString07 when the player is below it and
            // colorStringA otherwise. Example: RecommendLevel 40 with player level 35 shows Lv40
            // in colorString07.
            if (_currentSelectDungeonData.RecommendLevel > 0)
            {
                str1 = "(Lv" + _currentSelectDungeonData.RecommendLevel + ")";
                str2 = _currentSelectDungeonData.RecommendLevel > PlayerManager.me.lv ?
                    ColorConst.colorString07 + "Lv" + _currentSelectDungeonData.RecommendLevel : ColorConst.colorStringA + "Lv" + _currentSelectDungeonData.RecommendLevel;
            }
            else
            {
                str1 = "(" + _currentSelectDungeonData.RecommendInnerLevel + "转)";
                str2 = _currentSelectDungeonData.RecommendInnerLevel > PlayerManager.me.inner_lv ?
                    ColorConst.colorString07 + _currentSelectDungeonData.RecommendInnerLevel + "转" : ColorConst.colorStringA + _currentSelectDungeonData.RecommendInnerLevel + "转";
            }

            DungeonName.text = _currentSelectDungeonData.DungeonName + "\n" + str1;
            RecommendLevel.text = str2;

            //重建奖励物品
            for (int i = 0; i < _rewards.Count; ++i)
            {
                // Every slot is reset and hidden first, so leftovers from the previous dungeon do
                // not show.
                _rewards[i].ResetSlotStyle();
                _rewards[i].gameObject.SetActive(false);
            }

            //筛选，不是本职业的物品不显示
            List<int> showGoodsIds = new List<int>(_currentSelectDungeonData.RewardId);
            showGoodsIds.RemoveAll(goodsIds => ManagerTemplate<ItemManager>.instance.GetGoodsCfg(goodsIds).career != PlayerManager.me.career);

            for (int i = 0; i < showGoodsIds.Count; ++i)
            {
                // Slots are reused by position and created only when more are needed. Example:
                // three slots and two matching goods update slots 0 and 1 and leave slot 2 hidden.
                if (_rewards.Count > i)
                {
                    _rewards[i].UpdateSlot(showGoodsIds[i]);
                }
                else
                {
                    CommonItemSlot temp = ManagerTemplate<UIManager>.instance.createItemSlot(RewardGrid.gameObject);
                    temp.transform.parent = RewardGrid.transform;
                    temp.transform.localScale = Vector3.one * 0.8f;
                    temp.UpdateSlot(showGoodsIds[i]);
                    _rewards.Add(temp);
                }
                _rewards[i].gameObject.SetActive(true);
            }
            RewardGrid.Reposition();
        }

        // Highlighting also runs for the "any" entry.
        _FocusOnMenu(_currentSelectDungeonData);
    }

    public string GetDungeonNameById(int dungeonId)
    {
        // Loads the table lazily, so this works before Start has run.
        if (_teamBossData == null)
        {
            _teamBossData = ManagerTemplate<DungeonsManager>.instance.nTeamBossTbl;
        }
        int index = _teamBossData.data.FindIndex(e => { return e.id == dungeonId; });
        if (index < 0)
        {
            // Unknown ids return the same "无" name used for the "any" entry.
            return "无";
        }
        else
        {
            return _teamBossData.data[index].name;
        }
    }

    private void _FocusOnMenu(SelectDungeonData data)
    {
        // Highlights entries sharing the DungeonId and headers sharing the ParentId. Because the
        // header and the first sub-entry share an id, both light up when either is chosen.
        _menuToggles.ForEach(e =>
        {
            SelectDungeonData temp = e.Key;
            if (data.DungeonId == temp.DungeonId || (temp.MenuType == 1 && temp.ParentId == data.ParentId))
            {
                _FocusOnMenu(e.Value);
            }
            else
            {
                _FocusOnMenu(e.Value, false);
            }
        });
    }

    private void _FocusOnMenu(TeamDungeonObject bt, bool isFocus = true)
    {
        if (null == bt)
        {
            return;
        }

        bt.Activate(isFocus);
    }
}
