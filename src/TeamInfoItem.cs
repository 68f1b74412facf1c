/*
 * Draws one team member row: level, name, head image, HP bar, dungeon damage share, leader and
 * distance markers and a team button. SetInfo stores a PlayerTeamMemberInfo and redraws
 * everything, while later events redraw parts of it. On enable the row subscribes to HP, dungeon
 * damage and image upload events, reloads its member from PartyManager by the stored id and
 * redraws; on disable it unsubscribes. The team button convenes the team when the local player
 * leads and goes to the leader otherwise.
 */
using UnityEngine;
using System.Collections;
using NetProtocol;
using PrireLin.Managers;
using System.Collections.Generic;
using PureMVC.Patterns;
using Config;

/// <summary>
/// 队伍信息条目脚本
/// </summary>
public class TeamInfoItem : MonoBehaviour
{
    public UILabel level;             // 等级显示
    public UITexture head;            // 头像显示
    public UILabel nickName;          // 昵称显示
    public UISlider barHP;            // HP显示的滑动条
    public UILabel txtHP;             // HP显示的百分比
    public UILabel txtDamage;
    public GameObject leaderIcon;     // 队长图标
    public GameObject farIcon;        // 距离远近的提醒标记
    public UIButton button;           // 信息按钮点击
    public UIButton TeamBtn;          // 邀请(分散)的按钮
    public UISprite teamBtnSprite;   // 队伍个按钮显示(zhaoji,jihe)，因为有灰色，所有独取出来了		
    public UISprite outLine;          // 外框的黑色的显示
    public UISprite sliderForward;    // 滑类进度条前面的方块显示(hp bar background)

    private NetProtocol.PlayerTeamMemberInfo mTeamMemberInfo;
    private float lastClickTeamBtnTime = -30;

    private bool mIsShowFunctionButton = true;

    ////////////////////////////////////////////////////////////////
    /// Method
    public void SetTeamMemberInfo(NetProtocol.PlayerTeamMemberInfo value)
    {
        mTeamMemberInfo = value;
    }

    public NetProtocol.PlayerTeamMemberInfo GetTeamMemberInfo()
    {
        return mTeamMemberInfo;
    }

    public long GetTeamMemberId()
    {
        // Returns 0 when no member is stored, which is also the id OnEnable looks up before any
        // SetInfo.
        if (GetTeamMemberInfo() == null)
        {
            return 0;
        }
        return GetTeamMemberInfo().id;
    }

    public bool IsLeader()
    {
        if (GetTeamMemberInfo() == null)
        {
            return false;
        }
        return GetTeamMemberInfo().position == NetProtocol.TeamPosition.Leader;

    }

    /// <summary>
    /// True only when the stored member's scene_id differs from the current map's sceneId; false
    /// when the member, the manager or the current map is missing. UpdateMemberInfo shows farIcon
    /// from this result.
    /// </summary>
    public bool IsSameScene()
    {
        if (GetTeamMemberInfo() == null)
        {
            return false;
        }
        if (ManagerTemplate<MapSceneManager>.instance == null)
        {
            return false;
        }

        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo() == null)
        {
            return false;
        }

        return ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneId != GetTeamMemberInfo().scene_id;
    }

    public void SetInfo(NetProtocol.PlayerTeamMemberInfo info, bool isShowFunctionButton = true)
    {
        // A null info is ignored and the previous member and display stay, including when
        // OnEnable's lookup finds no member.
        if (info == null)
        {
            return;
        }
        // Stored before redrawing because UpdateMemberInfo reads it to decide whether the team
        // button sprite is shown.
        mIsShowFunctionButton = isShowFunctionButton;
        SetTeamMemberInfo(info);
        this.UpdateMemberInfo();
    }


    ////////////////////////////////////////////////////////////////
    /// UNITY
    void Start()
    {
        // Assigned with = rather than +=, so these replace any other onClick handlers on the
        // listeners.
        Pool.GetComponent<UIEventListener>(TeamBtn).onClick = OnClickTeamBtn;
        Pool.GetComponent<UIEventListener>(button).onClick = OnCliclButton;
    }

    void OnEnable()
    {
        EventManager.instance.AddEventListener(ManagerTemplate<PartyManager>.instance, EventName.PARTY_MEMBER_HP_UDPATE, OnTeamMemberHpUpdate);
        EventManager.instance.AddEventListener(ManagerTemplate<DungeonsManager>.instance, EventName.TEAM_DUNGEONS_DAMAGE_UPDATE, OnTeamDungeonDamageUpdate);
        // Reloading makes a row that was hidden show the party's current data rather than what it
        // held when disabled.
        PlayerTeamMemberInfo info2 = ManagerTemplate<PartyManager>.instance.GetMemberByID(this.GetTeamMemberId());
        this.SetInfo(info2);

        EventManager.instance.AddEventListener(EventManager.instance, SDKManager.UPLOAD_IMAGE_COMPLETE, _UploadImageComplete);
    }

    void OnDisable()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<PartyManager>.instance, EventName.PARTY_MEMBER_HP_UDPATE, OnTeamMemberHpUpdate);
        EventManager.instance.RemoveEventListener(ManagerTemplate<DungeonsManager>.instance, EventName.TEAM_DUNGEONS_DAMAGE_UPDATE, OnTeamDungeonDamageUpdate);

        EventManager.instance.RemoveEventListener(EventManager.instance, SDKManager.UPLOAD_IMAGE_COMPLETE, _UploadImageComplete);
    }

    void OnClickTeamBtn(GameObject go)
    {
        if (GetTeamMemberInfo() != null)
        {
            if (ManagerTemplate<PartyManager>.instance.IsMeLeader())
            {
                ManagerTemplate<PartyManager>.instance.ConveneTeamMember();
            }
            else
            {
                ManagerTemplate<PartyManager>.instance.GoToLeader();
            }
        }
    }

    void OnCliclButton(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Party/PartyPanel");
    }

    void _UploadImageComplete(params object[] args)
    {
        UpdateMemberInfo();
    }
    #region Http
    IEnumerator _ShowWebImage(string url)
    {
        // A 1x1 placeholder; LoadImageIntoTexture replaces its size and contents with the
        // downloaded image.
        Texture2D texture = new Texture2D(1, 1);

        WWW www = new WWW(url);
        yield return www;

        www.LoadImageIntoTexture(texture);

        // The row may be destroyed during the download; Unity's bool check on head covers that
        // case.
        if (head)
        {
            head.mainTexture = texture;
        }

        www.Dispose();
        www = null;
    }
    #endregion

    private void UpdateMemberInfo()
    {
        NetProtocol.PlayerTeamMemberInfo playerMember = GetTeamMemberInfo();
        if (playerMember == null)
        {
            return;
        }

        // The local player's row shows a coloured self label instead of the name.
        nickName.text = playerMember.id == PlayerManager.me.id ? "[44fd6c]<自己>[-]" : playerMember.name;

        level.text = playerMember.level.ToString();

        // URL icons show the default head first and switch to the downloaded image when the
        // coroutine finishes; other icons are resource names under UI/Texture/HeadImage.
        if (playerMember.icon.StartsWith("http"))
        {
            head.mainTexture = Pool.GetPrefab("UI/Texture/HeadImage/" + ManagerTemplate<PlayerManager>.instance.GetDefaultIconUrl()) as Texture;
            StartCoroutine(_ShowWebImage(playerMember.icon));
        }
        else
        {
            head.mainTexture = Pool.GetPrefab("UI/Texture/HeadImage/" + playerMember.icon) as Texture;
        }

        leaderIcon.SetActive(IsLeader());

        UpdateHp();

        UpdateDamage();

        bool isShowTeamButton = false;
        // Any state other than Normal greys the row and hides the team button and the distance
        // marker.
        if (playerMember.state != NetProtocol.MemberState.Normal)
        {
            SetMemberColor(Color.black);
            level.color = Color.gray;
            level.effectStyle = UILabel.Effect.None;
            nickName.color = Color.gray;
            nickName.effectStyle = UILabel.Effect.None;
            farIcon.gameObject.SetActive(false);
            outLine.gameObject.SetActive(true);
            TeamBtn.gameObject.SetActive(false);
            isShowTeamButton = false;
        }
        else
        {
            SetMemberColor(Color.white);
            level.color = Color.white;
            level.effectStyle = UILabel.Effect.Outline;
            nickName.color = ColorConst.colorC;
            nickName.effectStyle = UILabel.Effect.Outline;
            outLine.gameObject.SetActive(false);
            farIcon.gameObject.SetActive(IsSameScene());
            // The sprite name follows whether the local player leads, matching the two actions in
            // OnClickTeamBtn.
            teamBtnSprite.spriteName = ManagerTemplate<PartyManager>.instance.IsMeLeader() ? "zhaoji" : "jihe";
            isShowTeamButton = true;
        }

        // When a caller passes false to SetInfo, the sprite is hidden regardless of state.
        if (mIsShowFunctionButton == true)
        {
            teamBtnSprite.gameObject.SetActive(isShowTeamButton);
        }
        else
        {
            teamBtnSprite.gameObject.SetActive(false);
        }

        // Runs after the state branch, so when the map template is found it decides TeamBtn's
        // visibility: shown for other members on the four listed map types and hidden on all
        // others. Without a template, TeamBtn keeps the setting from the state branch.
        SceneTemplate mapSceneTemplate = ManagerTemplate<MapSceneManager>.instance.getMapInfo(MapSceneManager.curMapID);
        if (mapSceneTemplate != null)
        {
            switch (mapSceneTemplate.sceneType)
            {
                case MapType.CSMap:

                case MapType.CityBattle:
                //跨越地图
                case MapType.CrossMap:
                case MapType.DreamMap:
                TeamBtn.gameObject.SetActive(playerMember.id != PlayerManager.me.id);
                break;
                default:
                TeamBtn.gameObject.SetActive(false);
                break;
            }
        }
    }

    private void UpdateHp()
    {
        int curHp = mTeamMemberInfo.hp;
        int lim = mTeamMemberInfo.hp_lim;
        // Zero HP gives an empty bar. Otherwise, for example, 350 of 1000 gives 0.35 and "35%";
        // the int cast truncates, so 999 of 1000 shows "99%".
        if (curHp == 0)
        {
            barHP.value = 0;
            txtHP.text = "0%";
        }
        else
        {
            barHP.value = (float)curHp / (float)lim;
            txtHP.text = ((int)(barHP.value * 100)) + "%";
        }
    }

    private void UpdateDamage()
    {
        float allDamge = ManagerTemplate<DungeonsManager>.instance.GetTeamDungeonAllDamage();
        // When there is no total damage, the label is cleared and no share is computed, which
        // avoids dividing by zero.
        if (allDamge == 0.0f)
        {
            txtDamage.text = string.Empty;
             return;
        }

        if (mTeamMemberInfo == null)
        {
            return;
        }

        if (mTeamMemberInfo.id == 0)
        {
            return;
        }

        float damageValue = ManagerTemplate<DungeonsManager>.instance.GetTeamDungeonDamageValueById(mTeamMemberInfo.id);
        // The share is shown only when both the local player's map and the member's scene are
        // dungeons.
        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType != MapType.Dungeons
            || ManagerTemplate<MapSceneManager>.instance.getMapInfo(mTeamMemberInfo.scene_id).sceneType != MapType.Dungeons)
        {
            txtDamage.text = string.Empty;
            return;
        }

        // The share has one decimal after the colour prefix; for example, 250 of 1000 gives
        // "25.0%".
        txtDamage.text = (ColorConst.colorStringC + ((damageValue / allDamge) * 100).ToString("0.0") + "%");
    }

    private void OnTeamMemberHpUpdate(params object[] args)
    {
        // args[0] must be a PlayerTeamMemberInfo. Updates for other members are ignored, and a
        // match replaces the stored info but redraws only the HP.
        NetProtocol.PlayerTeamMemberInfo memberinfo = (NetProtocol.PlayerTeamMemberInfo)args[0];
        if (memberinfo == null || memberinfo.id != GetTeamMemberId())
        {
            return;
        }

        this.mTeamMemberInfo = memberinfo;
        UpdateHp();
    }

    private void OnTeamDungeonDamageUpdate(params object[] args)
    {
        UpdateDamage();
    }

    void SetMemberColor(Color color)
    {
        head.color = color;
        sliderForward.color = color;
        sliderForward.color = color;
    }
}
