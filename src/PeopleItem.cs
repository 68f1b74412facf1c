/*
 * Draws one occupant slot on the experience map. InfoBase sets the slot's monster name, icon and
 * background size from an ExpTemplate. setInfo switches between that monster view and a player
 * view with name, VIP, guild and outfit, and UpdateLabe refreshes the occupation time and rob
 * status. Clicks go to the parent ExpPanel, which shows the player's own details for their own
 * slot.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;
using NetProtocol;

public class PeopleItem : MonoBehaviour
{

    public ExpPanel nParent;
    public RoleEquipView nRoleView;

    public UILabel nNameLab;
    public UIButton nRoleBT;
    public SpriteAtlasLoader nSpr;
    public Config.ExpTemplate nExpTemplate;
    public UISprite nBack;
    public UILabel nTime;//爵位占领时间
    public UISprite nMe;
    public GameObject nMeEffect;
    public PracticePlayer mPP;
    public PracticePlayerDetail mPPD;
    public VipIconView nVip;
    //玩家信息
    public UILabel nRoleName;
    public UISprite nSword;
    public UILabel nBangHuiLab;
    public UITable nTab;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(nRoleBT).onClick = OnClickBT;
    }
    public void InfoBase(Config.ExpTemplate et)
    {
        nNameLab.text = et.mon;
        nSpr.SetAsset("dungeon", "dungeon", et.desc);
        nExpTemplate = et;
        //经验图块修改
        if (et.loc <= 3)
        {
            // A loc of 3 or less uses the larger background sprite and size; higher locations use
            // the smaller one.
            nBack.spriteName = "JY_BT_04";
            nBack.width = 167;
            nBack.height = 134;
        }
        else
        {
            nBack.spriteName = "JY_BT_05";
            nBack.width = 139;
            nBack.height = 92;
        }
    }

    void OnClickBT(GameObject ob)
    {
        if (mPPD != null && mPPD.player_id == PlayerManager.me.id)
        {

            nParent.ClickLookMyDec();
            return;
        }
        nParent.ClickPeople(this);
    }


    public void UpdateLabe()
    {

        if (mPP == null)
        {
            // Without occupation data, the time label shows the occupy prompt.
            nTime.text = "占领";
        }
        else
        {
            // Elapsed seconds since mPP.time, formatted by the parent.
            long tempLong = TimeManager.instance.CurServerTimeSec() - mPP.time;
            nTime.text = nParent._getTimeStr(tempLong);
            //攻击次数如果达到5次，则...
            if (mPP.rob_times >= 5)
            {
                nSword.spriteName = "JY_BT_02";//爵位标记为不可抢夺
            }
            else//小于5次则为可以抢夺
            {
                //如果在保护时间内
                if (TimeManager.instance.CurServerTimeSec() - mPP.last_time <= 1800)
                {
                    // Protection lasts 1800 seconds, that is 30 minutes after last_time.
                    nSword.spriteName = "JY_BT_03";//爵位标记为保护状态
                }
                else//不在保护时间内则为可抢夺
                {
                    nSword.spriteName = "JY_BT_01";
                }
            }
        }
    }

    public void setInfo(NetProtocol.PracticePlayerDetail playerVo, PracticePlayer pp = null)
    {
        mPP = pp;
        mPPD = playerVo;
        // A null playerVo is an empty slot: the monster sprite and name show, and the role, name
        // and VIP hide.
        this.nSpr.gameObject.SetActive(playerVo == null);
        this.nNameLab.gameObject.SetActive(playerVo == null);

        this.nRoleView.gameObject.SetActive(playerVo != null);
        this.nRoleName.gameObject.SetActive(playerVo != null);
        this.nVip.gameObject.SetActive(playerVo != null);
        nBangHuiLab.text = string.Empty;
        nMe.gameObject.SetActive(true);
        nSword.spriteName = "JY_BT_01";//爵位默认为可以抢夺

        if (playerVo != null)
        {
            // nMe shows on other players' slots and on empty ones; nMeEffect is its opposite, so
            // the effect marks only the player's own slot.
            nMe.gameObject.SetActive(playerVo.player_id != PlayerManager.me.id);
            nRoleName.text = playerVo.name;

            int num = 0;
            this.nVip.setVipLV(playerVo.vip);
            this.nBangHuiLab.text = playerVo.guild_name;
            if (playerVo.guild_name != string.Empty)
            {
                this.nBangHuiLab.text = "[会]" + this.nBangHuiLab.text;
            }
            // num counts VIP icon widths of 24 units: 0 without VIP, 2 below max, 3 at max. With a
            // name 40 wide and num 2, x = -(40+48)/2*2.5+48 = -62.
            if (playerVo.vip <= 0)
            {
                this.nVip.gameObject.SetActive(false);
            }
            else if (playerVo.vip >= VipManager.VIP_MAX_LV)
            {
                num = 3;
            }
            else
            {
                num = 2;
            }
            this.nTab.gameObject.transform.localPosition = new Vector3(-(nRoleName.printedSize.x + num * 24) / 2f * 2.5f + 48, -15, 0);
            this.nTab.Reposition();

        }
        nMeEffect.SetActive(!nMe.gameObject.activeSelf);

        //设置角色染色内容
        List<OutlookPopertyList> info;
        if (playerVo != null)
        {
            // Outlook is copied into a list before the role view is redrawn; on empty slots the
            // role view is not updated, only hidden.
            info = new List<OutlookPopertyList>(playerVo.outlook);
            nRoleView.UpdateRoleView(info, playerVo.career, playerVo.sex, string.Empty);
        }
    }
}
