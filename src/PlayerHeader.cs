/*
 * Builds and refreshes the widgets shown above a player: name label, HP bar, guild name, worn
 * title, fight mark, escort flag, team icon, badge and a cross-server stone marker. InitHeader
 * stores the PlayerVO that most later updates read, so it must run first. Widgets are created
 * lazily through PlayerViewFactory or Pool.Get, parented to this transform or to the name label,
 * and returned to the pool when dropped. ResetHeader recycles all of them except the HP bar so the
 * next update rebuilds them. Scene type and buffs decide the name colour, suffix and which widgets
 * appear.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Config;
using NetProtocol;

public class PlayerHeader : MonoBehaviour,IAvatarHeader
{
    private UILabel TxtPlayerName;
    private UISlider BarHP;

    private UISprite fightMark;

    private UIWidget achiveTitle;
    private UILabel guildName;
    private GameObject VIPView;
    private UISprite escortLetter;
    private UISprite _badgeImg;   //玩家Badge

    /// <summary>
    /// Keyed by title type. UpdateTitleHeader uses it to keep only the first title of each type
    /// from TitleList.
    /// </summary>
    private Dictionary<int, string> titleDict = new Dictionary<int, string>();

    private PlayerVO playerVO;
    /// <summary>
    /// Set by GetTxtPlayerNameWithColor and read by GetRedPosionPanel before it is updated. This
    /// means the panel opens only when a name turns red, not on every refresh.
    /// </summary>
    private bool isRedName = false;
    /// <summary>
    /// Set when UpdateTitleHeader has built the titles, and cleared by ResetHeader. It lets
    /// UpdatePlayerName re-show existing titles instead of rebuilding them.
    /// </summary>
    private bool isTitleHeaderInited = false;

    private GameObject stoneParent = null;//本人或者道侣标识
    private GameObject TeamView = null;//组队View
    private GameObject CardView = null;//大天使令View

    private UILabel pKHonor;

    public void InitHeader(PlayerVO data)
    {
 
        // playerVO is stored first because each of the following updates reads it.
        this.playerVO = data;
        UpdateBlood();
        UpdatePlayerName();        
        UpdateTitleHeader();
        autoEscortLetterHead();

    }

    //战斗模式下改变称号状态
    public void OutlookSet_PK()
    {
        // Recycles the name, title and flag widgets but leaves the HP bar, so only the bar stays
        // visible.
        ResetHeader();
        ShowHPBar(true);
    }

    /// <summary>
    ///  设置称号位置
    /// </summary>
    /// <param name="position">位置</param>
    public void setPosition(Vector3 position)
    {
        gameObject.transform.localPosition = position;
    }

    /// <summary>
    ///  设置血条
    /// </summary>
    public void UpdateBlood(bool force = false)
    {
        // At zero or negative HP, a visible bar is hidden 0.3 seconds later by hiddleHpBar. Any
        // positive HP creates the bar if needed and shows it.
        if (playerVO.curHP <= 0)
        {
            if (BarHP != null && BarHP.gameObject.activeInHierarchy)//当血条显示出来的时候
            {
                Invoke("hiddleHpBar", 0.3f);
            }
        }
        else
        {
            ShowHPBar(true);
        }
        // Fill ratio is curHP over maxHP as floats; for example, 300 of 1200 gives 0.25.
        if (BarHP != null) BarHP.value = (playerVO.curHP * 1.0f) / (playerVO.maxHP * 1.0f); 
        if (BarHP != null)
        {
            UISprite fore = BarHP.foregroundWidget as UISprite;
            if (fore != null)
            {
                fore.spriteName = "ZJ_xiao_jdt";
            }
            else
            {
                fore.spriteName = "ZJ_xiao_jdt1";
            }
        }
    }

    /// <summary>
    /// Called through Invoke by name, so renaming it breaks the delayed hide in UpdateBlood.
    /// </summary>
    private void hiddleHpBar()
    {
        if (BarHP == null)
        {
            return;
        }

        // Reset to 1 so the pooled bar comes back full when it is reused.
        BarHP.value = 1;
        PoolRecycle(BarHP);
        BarHP = null;

        // Also clears the name and title widgets, so nothing shows above a player at zero HP until
        // the next update.
        ResetHeader();
    }

    /// <summary>
    /// The bar is created only when asked to show it, and SetActive runs only when the state
    /// actually differs.
    /// </summary>
    private void ShowHPBar(bool isShow)
    {
        if (BarHP == null)
        {
            if (isShow)
            {
                BarHP = PlayerViewFactory.CreatePlayerHPBar(this.transform);

            }
        }

        if (BarHP != null)
        {
            if (BarHP.gameObject.activeInHierarchy != (isShow))
            {
                BarHP.gameObject.SetActive(isShow);
            }

        }
    }

    /// <summary>
    /// Toggles the fight mark, title and guild name together without recycling them. Cross-server
    /// battle uses this to hide them.
    /// </summary>
    private void SetShowTitle(bool isShow)
    {
        if (fightMark != null)
        {
            fightMark.gameObject.SetActive(isShow);
        }
        if (achiveTitle != null)
        {
            achiveTitle.gameObject.SetActive(isShow);
        }
        if (guildName != null)
        {
            guildName.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 更新玩家名
    /// </summary>
    public void UpdatePlayerName(string suffix = "")
    {
        // Re-centres the label horizontally first, because _ShowBadge shifts it right when a badge
        // is shown. This call also creates the label if it was recycled.
        Vector3 v = GetPlayerNameLabel().gameObject.transform.localPosition;
        GetPlayerNameLabel().transform.localPosition = new Vector3(0, v.y, v.z);
        if (MapSceneManager.IsInGuildManorScene || MapSceneManager.IsInCampWarScene)
        {
            // In guild manor and camp war scenes, buff type 53 or 54 picks a side suffix that
            // overrides any suffix passed in. 53 is checked first.
            if (playerVO.buffVO.hasBuffByType(53))
            {
                suffix = "[攻方]";
            }
            else if (playerVO.buffVO.hasBuffByType(54))
            {
                suffix = "[守方]";
            }
            
        }

        // The colour tag opens the name and [-] closes it. Cross-server battle or the King PK
        // scene may replace this text below.
        SetPlayerName(GetTxtPlayerNameWithColor() + playerVO.nickName + suffix + "[-]");



        #region loaderImg
        // The team icon shows only for players in the local player's team, and a team_id of 0
        // never matches.
        if (playerVO.playerInfo.team_id > 0 && playerVO.playerInfo.team_id == PlayerManager.me.team_id)
        {
            ShowTeamView();
        }
        else
        {
            PoolRecycle(TeamView, "TEAM");
            TeamView = null;
        }
        #endregion

        // Cross-server battle replaces the name with server number, nickname and camp, red for the
        // other kingdom and blue for one's own. For example, ServerNO 12 gives "S12." before the
        // nickname. Titles and the team icon are hidden.
        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == (int)SceneType.CrossServiceBattle)
        {
            SetShowTitle(false);
            if (TeamView != null)
            {
                TeamView.gameObject.SetActive(false);
            }
            string campName = playerVO.Kingdom == 1 ? "仙境卫" : "熔火卫";

            string colorStr = PlayerManager.heroVO.Kingdom != playerVO.Kingdom ? "[ff0000]" : "[21b3ff]";
            SetPlayerName(colorStr + "S" + playerVO.ServerNO + "." + playerVO.nickName + "[" + campName + "]" + "[-]");

            //显示神器
            int maxCount = -1;
            CrossServiceBattleConfig config = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByID(CrossServiceBattleConfigIDEnum.ConfigID);
            if (config != null)
            {
                maxCount = config.mineHandNum;
            }

            // If the config is missing, maxCount stays -1, so a MineCount of 0 or more always
            // keeps the marker. Otherwise a player below the configured count loses the marker and
            // returns early, skipping the King PK name below.
            if (playerVO.MineCount < maxCount)
            {
                Destroy(stoneParent);
                stoneParent = null;

                _HandleBadge(); //刷玩家Badge，由于异服战层会创建统一的一个view名为“SCENE_BADGE”
                               
                return;
            }

            if (stoneParent == null)
            {
                // Parented to the name label, 42 units above it. The pooled prefab's own UISprite
                // is removed so only the child stone icon draws.
                stoneParent = Pool.Get("StoneParent", ResConfig.CARD_ICON_VIEW, this.GetPlayerNameLabel().transform);
                stoneParent.name = "StoneParent";
                stoneParent.gameObject.transform.localPosition = new Vector3(0, 42, 0);
                Destroy(stoneParent.GetComponent<UISprite>());

                GameObject card = Pool.Get("Stone", ResConfig.CARD_ICON_VIEW, stoneParent.gameObject.transform);
                card.name = "Stone";
                card.transform.localScale = Vector3.one;
                card.GetComponent<UISprite>().spriteName = "r_icon";
            }
        }
        else
        {
            // Outside cross-server battle, titles hidden earlier are shown again, or rebuilt if
            // ResetHeader cleared them. The mine count is zeroed and any stone marker is recycled.
            if (isTitleHeaderInited)
            {
                SetShowTitle(true);
            }
            else
            {
                UpdateTitleHeader();
            }
            playerVO.MineCount = 0;
            PoolRecycle(stoneParent);
            stoneParent = null;
        }

        //PK皇上信物相关
        if (MapSceneManager.IsInKingPKScene)
        {
            // In the King PK scene the whole name becomes a fixed label. Other players get a
            // colour prefix; the local player gets none.
            bool isUR = ManagerTemplate<PlayerManager>.instance.isMe(playerVO);
            //显示PK之王争夺者
            string pkCurrencyName = isUR ? "PK之王争夺者" : ColorConst.colorString07 + "PK之王争夺者" ;
            SetPlayerName(pkCurrencyName);
        }

        // The badge is handled last because it positions itself against the final label width and
        // then shifts the label.
        _HandleBadge(); //刷玩家Badge
    }

    /// <summary>
    /// 构建大天使令CardView
    /// </summary>
    /// <param name="cardID"></param>
    private void ShowCardView(int cardID)
    {

        if (CardView == null)
        {
            CardView = Pool.Get("CardIcon", ResConfig.CARD_ICON_VIEW, this.GetPlayerNameLabel().transform);
            CardView.name = "CardIcon";
        }
        CardView.gameObject.SetActive(true);
        CardView.GetComponent<UISprite>().spriteName = cardID == 2 ? "ZJM_AN_91" : "ZJM_AN_90";

        float offset = -GetPlayerNameLabel().width / 2 - 10;
        if (VIPView != null && VIPView.gameObject.activeInHierarchy)
        {
            offset = VIPView.transform.localPosition.x - 10;
        }

        CardView.transform.localScale = new Vector3(0.6f, 0.6f, 0);

        CardView.transform.localPosition = new Vector3(offset, 2, 0);
    }

    /// <summary>
    /// 构建TeamView
    /// </summary>
    private void ShowTeamView()
    {

        if (TeamView == null)
        {
            TeamView = Pool.Get("TEAM", ResConfig.TEAM_VIEW, this.GetPlayerNameLabel().transform);
            TeamView.name = "TEAM";
        }
        TeamView.gameObject.SetActive(true);

        // Places the icon 5 units right of the label's right edge; a 100-wide label puts it at x
        // 55.
        float offset = GetPlayerNameLabel().width / 2 + 5;
        TeamView.transform.localPosition = new Vector3(offset, 2, 0);
    }

    //刷新玩家Badge:Badge由NOTICE_ME_OUTLOOK 这个消息内下发的
    private void _HandleBadge()
    {
        // A BADGE entry whose cfg_id is 0 is treated the same as having no entry.
        if (playerVO.OutLookDict.ContainsKey((int)NetProtocol.OUTLOOK_TYPE.BADGE))
        {
            if (playerVO.OutLookDict[(int)NetProtocol.OUTLOOK_TYPE.BADGE].cfg_id != 0)
            {
                //拥有称号
                _ShowBadge(playerVO.OutLookDict[(int)NetProtocol.OUTLOOK_TYPE.BADGE].cfg_id);
            }
            else
            {
                //没有拥有称号
                _HideBadge();
            }
        }
        else
        {
            //没有拥有称号
            _HideBadge();
        }
    }

    //显示Badge
    private void _ShowBadge(long badgeId)
    {
        // Created once and kept until _HideBadge or ResetHeader recycles it.
        if (null == _badgeImg)
        {
            Transform t = Pool.Get("SCENE_BADGE", ResConfig.BADGE_ICON_VIEW, this.GetPlayerNameLabel().transform).transform;
            _badgeImg = t.GetComponent<UISprite>();
            _badgeImg.name = "SCENE_BADGE";

        }

        Titlecfg cfg = ManagerTemplate<DesignManager>.instance.GetTitleCfg(badgeId);
        // An unknown badge ID keeps the previous sprite but is still positioned.
        if (null != cfg)
        {
            _badgeImg.spriteName = cfg.titleSceneId;
            _badgeImg.MakePixelPerfect();
        }

        Vector3 _v_v3 = GetPlayerNameLabel().transform.localPosition;
        // The badge sits 5 units left of the label's left edge, and the label shifts right by a
        // quarter of the badge width. With label 120 and badge 40, the badge x is -60-20-5 = -85
        // and the label x is 40/2*0.5 = 10.
        _badgeImg.transform.localPosition = new Vector3(-GetPlayerNameLabel().localSize.x / 2 - _badgeImg.width / 2 - 5, 2, _v_v3.z);
        GetPlayerNameLabel().transform.localPosition = new Vector3(_badgeImg.width / 2f * 0.5f, _v_v3.y, _v_v3.z);
    }

    // 隐藏Badge
    private void _HideBadge()
    {
        PoolRecycle(_badgeImg, "SCENE_BADGE");
        _badgeImg = null;
    }

    private string GetTxtPlayerNameWithColor()
    {
        String colorStr = string.Empty;
        // In Guard scenes the colour is white for the local player and red for everyone else. It
        // returns at once, so pk colour and buff rules are skipped.
        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == (int)SceneType.Guard)
        {
            isRedName = false;
            if (playerVO.playerID == PlayerManager.me.id)
            {
                colorStr = "[ffffff]";
            }
            else
            {
                colorStr = "[ff0000]";
            }
            return colorStr;
        }
        else
        {
            // pk_color 3 gives a red name and may open the panel through GetRedPosionPanel before
            // isRedName is set.
            if (playerVO.playerInfo.pk_color == 3)
            {
                colorStr = "[ff0000]";
                GetRedPosionPanel();
                isRedName = true;
            }
            else
            {
                colorStr = "[ffffff]";
                isRedName = false;
            }
        }

        // In manor and camp war scenes the hero's own buff 54 or 53 decides the override. A player
        // sharing that buff is blue and anyone else is red. If the hero has neither buff, the
        // colour is left unchanged.
        if (MapSceneManager.IsInGuildManorScene || MapSceneManager.IsInCampWarScene)
        {
            if (PlayerManager.heroVO.buffVO.hasBuffByType(54))
            {
                if (playerVO.buffVO.hasBuffByType(54))
                {
                    colorStr = "[21b3ff]";
                }
                else
                {
                    colorStr = "[ff0000]";
                }
            }
            else if (PlayerManager.heroVO.buffVO.hasBuffByType(53))
            {
                if (playerVO.buffVO.hasBuffByType(53))
                {
                    colorStr = "[21b3ff]";
                }
                else
                {
                    colorStr = "[ff0000]";
                }
            }
            
        }
        return colorStr;
    }

    /// <summary>
    /// 刷新称号Header
    /// </summary>
    public void UpdateTitleHeader()
    {

        // Skipped in cross-server battle, where UpdatePlayerName hides titles instead.
        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == (int)SceneType.CrossServiceBattle)
        {
            return;
        }

        if (achiveTitle != null && achiveTitle.gameObject.activeInHierarchy)
        {
            achiveTitle.gameObject.SetActive(false);
        }

        isTitleHeaderInited = true;
        OutlookPopertyList _v_olpl = playerVO.TitleList;

        // The first title of each type wins. s and textisShow hold the last newly added type's
        // title, so only one title is displayed. A null TitleList leaves s empty and the title
        // hidden.
        titleDict.Clear();
        String s = string.Empty;
        bool textisShow = true;
        if (_v_olpl != null)
        {
            Int32[] _v_list = _v_olpl.extra_data;
           
            foreach (Int32 i in _v_list)
            {
                Titlecfg cfg = ManagerTemplate<DesignManager>.instance.GetTitleCfg(i);
                if (!titleDict.ContainsKey(cfg.type))
                {
                    titleDict.Add(cfg.type, cfg.titleSceneId);
                    // 显示：简单称号
                    textisShow = (cfg.isText == 1 ? true : false);
                    if (textisShow)
                    {
                        s = cfg.color + cfg.name;
                    }
                    else
                    {
                        s = cfg.titleSceneId;
                    }
                }
            }
        }
        {

            // titleHeight stacks widgets upward. The guild name claims 11, the title sits at that
            // height and adds its own height, and the fight mark goes on top.
            float titleHeight = 0;
            string _s_stageName = string.Empty;

            if (playerVO.HasGuild() && !MapSceneManager.IsInKingPKScene)
            {
                if (guildName == null)
                {
                    guildName = PlayerViewFactory.CreateGuildName(gameObject.transform);
                }

                guildName.spacingX = 1;
                if (!guildName.gameObject.activeInHierarchy)
                {
                    guildName.gameObject.SetActive(true);
                }

                // Green brackets for the local player's guild, red for any other guild.
                if (PlayerManager.me.guild_id == playerVO.guildId)
                {
                    guildName.text = "[36D54D]<" + _s_stageName + playerVO.guildName + ">";

                }
                else
                {
                    guildName.text = "[ff4848]<" + _s_stageName + playerVO.guildName + ">";

                }

                titleHeight += 11;
                // The escort flag height depends on guild membership (23 with a guild, 21
                // without), so it is re-placed after the guild name changes.
                autoEscortLetterHead();
            }
            else
            {
                if (guildName != null)
                {
                    // Without a guild, or in the King PK scene, the existing label is blanked
                    // rather than recycled.
                    guildName.text = _s_stageName;
                }
                autoEscortLetterHead();
            }
           
            if (s == string.Empty)
            {
                if (achiveTitle != null && achiveTitle.gameObject.activeInHierarchy)
                {
                    achiveTitle.gameObject.SetActive(false);
                }
            }
            else
            {
                // The worn title over the name: coloured text, or the title's sprite; it lifts the fight mark.
                achiveTitle = textisShow ? (UIWidget)PlayerViewFactory.CreatePlayerTitle(gameObject.transform, achiveTitle as UILabel, s) : PlayerViewFactory.CreatePlayerTitle_Sprite(gameObject.transform, achiveTitle as UISprite, s);
                achiveTitle.gameObject.SetActive(true);
                achiveTitle.transform.localPosition = Vector3.up * titleHeight;
                titleHeight += achiveTitle.height;
            }
            // 挑战令
            if (playerVO.IsShowedFightMark)
            {
                if (fightMark == null)
                {
                    fightMark = PlayerViewFactory.CreateFightMark(gameObject.transform);
                }
                if (!fightMark.gameObject.activeInHierarchy)
                {
                    fightMark.gameObject.SetActive(true);
                }
                // Placed above whatever the title and guild name already claimed.
                fightMark.transform.localPosition = Vector3.up * titleHeight;
                titleHeight += fightMark.height;
            }
            else
            {
                if (fightMark != null)
                {
                    if (fightMark.gameObject.activeInHierarchy)
                    {
                        fightMark.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 自动上下移动镖旗位置
    /// </summary>
    private void autoEscortLetterHead()
    {
        // Only a visible flag is moved; UpdateEscortLetter applies the same heights when it shows
        // one.
        if (escortLetter != null && escortLetter.gameObject.activeInHierarchy)
        {
            float letterPos = playerVO.HasGuild() == true ? 23 : 21;
            escortLetter.transform.localPosition = Vector3.up * letterPos;
        }
    }

    /// <summary>
    /// 显示镖旗
    /// </summary>
    /// <param name="isShow"></param>
    /// <param name="letterSpriteName"></param>
    public void UpdateEscortLetter(bool isShow, string letterSpriteName = "")
    {
        // The flag is created even when isShow is false. Its 0.7 scale matches the end value of
        // ResetEscortLetterScale's tween.
        if (escortLetter == null)
        {
            escortLetter = PlayerViewFactory.CreateEscortLetter(gameObject.transform);
        }

        float letterPos = playerVO.HasGuild() == true ? 23 : 21;
        escortLetter.transform.localPosition = Vector3.up * letterPos;
        escortLetter.transform.localScale = Vector3.one * 0.7f;
        if (isShow)
        {
            escortLetter.gameObject.SetActive(true);
            escortLetter.spriteName = letterSpriteName;
        }
        else
        {
            escortLetter.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 重置镖旗
    /// </summary>
    public void ResetEscortLetterScale()
    {
        if (escortLetter != null)
        {
            // One TweenScale is reused and added on first use. Each call restarts it, shrinking
            // the flag from full size to 0.7 over 0.2 seconds.
            TweenScale ts = escortLetter.GetComponent<TweenScale>();
            if (null == ts)
            {
                ts = escortLetter.gameObject.AddComponent<TweenScale>();
            }
            ts.from = Vector3.one;
            ts.to = Vector3.one * 0.7f;
            ts.duration = 0.2f;
            ts.ResetToBeginning();
            ts.PlayForward();

        }
    }

    public void ResetHeader()
    {
        // Clearing this flag makes UpdatePlayerName rebuild titles instead of just re-showing
        // them. Every widget except the HP bar is recycled and nulled so the lazy getters rebuild
        // it.
        isTitleHeaderInited = false;
        PoolRecycle(stoneParent);
        stoneParent = null;
        if (CardView != null)
        {
            Pool.Recycle(CardView.gameObject, "CardIcon");
        }
        CardView = null;

        if (VIPView != null)
        {
            Pool.Recycle(VIPView.gameObject, "VIP");
        }
        VIPView = null;

        if (TeamView != null)
        {
            Pool.Recycle(TeamView.gameObject, "TEAM");
        }
        TeamView = null;

        if (fightMark != null)
        {
            Pool.Recycle(fightMark.gameObject);
        }
        fightMark = null;
        if (escortLetter != null)
        {
            Pool.Recycle(escortLetter.gameObject);
        }
        escortLetter = null;
        if (achiveTitle != null)
        {
            Pool.Recycle(achiveTitle.gameObject);
        }
        achiveTitle = null;

        PoolRecycle(guildName);
        guildName = null;

        // Passing null recycles the name label and nulls it, so the next GetPlayerNameLabel call
        // creates a fresh label.
        SetPlayerName(null);

        PoolRecycle(_badgeImg);
        _badgeImg = null;
    }

    public void SetColor(Color color)
    {
        // Black is ignored and keeps the current colours. Otherwise the name label is tinted if it
        // exists (without creating one), along with both HP bar layers.
        if(color != Color.black)
        {
            if (GetPlayerNameLabel(false) != null)
            {

                GetPlayerNameLabel().color = color;
            }
            if (BarHP != null)
            {
                BarHP.foregroundWidget.color = color;
                BarHP.backgroundWidget.color = color;
            }
        }
    }

    private void GetRedPosionPanel()
    {
        // Opens only for the local player, only when ClearPkValueId is nonzero, and only on the
        // change to red, because isRedName still holds the previous value here.
        if (playerVO.playerID == PlayerManager.me.id && ManagerTemplate<ItemManager>.instance.ClearPkValueId != 0 && !isRedName)
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Backpack/RedPosionPanel");
        }
    }

    public UILabel PKHonor
    {
        get
        {
            return pKHonor;
        }
    }

    public void HideKingPk()
    {
        if (null != pKHonor)
        {
            pKHonor.gameObject.SetActive(false);
        }
    }

    #region PoolHandle
    /// <summary>
    /// Accepts a component or a GameObject and recycles its GameObject; null and other Object types
    /// are ignored. A non-empty name renames the transform first.
    /// </summary>
    private void PoolRecycle(UnityEngine.Object mono, string name = null, bool isDelete = false)
    {
        Transform transform = null;
        if (mono == null)
        {
            return;
        }
        if (mono is MonoBehaviour)
        {
            transform = (mono as MonoBehaviour).transform;
        }
        if (mono is GameObject)
        {
            transform = (mono as GameObject).transform;
        }
        if (transform == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(name))
        {
            transform.name = name;
        }

        Pool.Recycle(transform.gameObject, isDelete);
    }

    void SetPlayerName(string name)
    {
        // A null or empty name recycles the label with isDelete true instead of hiding it. If no
        // label exists, nothing happens, since GetPlayerNameLabel(false) never creates one.
        if (string.IsNullOrEmpty(name))
        {
            if (GetPlayerNameLabel(false) == null)
            {
                return;
            }
            GetPlayerNameLabel().text = string.Empty;
            PoolRecycle(GetPlayerNameLabel(), null, true);
            TxtPlayerName = null;
        }
        else
        {
            GetPlayerNameLabel().text = name;
        }
    }

    /// <summary>
    /// Lazily creates the label under this transform with empty text and spacing 2. Pass false to
    /// check for a label without creating one.
    /// </summary>
    UILabel GetPlayerNameLabel(bool isAutoCrate = true)
    {
        if (TxtPlayerName == null)
        {
            if (isAutoCrate)
            {
                TxtPlayerName = PlayerViewFactory.CreatePlayerName(this.transform);
                TxtPlayerName.text = string.Empty;
                TxtPlayerName.spacingX = 2;
            }
        }
        return TxtPlayerName;
    }
    #endregion
}
