/*
 * Runs the guild dungeon screen, which has an end-of-run result popup and a live top-three damage
 * ranking plus the player's own row. UpDatePlane reads GuildManager.mGDRR, picks BH_BT_17 when
 * result is 0 and BH_BT_18 otherwise, and shows the player's total reward and up to three result
 * rows. It then starts a countdown that closes the popup. UpdateRank consumes
 * mGuildDungeonRankResp only while isGuildDungeonRankChanged is set, reusing pooled rows and
 * adding rows only when the pool is short.
 */
using System.Collections;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GuildPaiHangPanel : Panel
{
    /// <summary>
    /// Row limit shared by the result list and the live ranking.
    /// </summary>
    private const int SHOW_LENGTH = 3;
    public GameObject resultPanel;
    public GameObject rankPanel;

    public UITexture nWinTex;
    public UILabel nMyName;
    public UILabel nReward;
    public UILabel nBtDec;

    public PoolViewItem poolResult;
    public PoolViewItem poolRank;
    public PoolViewItem poolSelf;


    protected override void _Init()
    {
        resultPanel.SetActive(false);
        rankPanel.SetActive(false);
        nMyName.text = PlayerManager.me.nick_name;
    }

    public void UpDatePlane()
    {
        //BH_BT_18 //防守
        //BH_BT_17 //攻击
        string icon = "UI/Texture/Login/BH_BT_18";
        if (ManagerTemplate<GuildManager>.instance.mGDRR.result == 0)
            icon = "UI/Texture/Login/BH_BT_17";
        Texture texture = Resources.Load(icon) as Texture;
        nWinTex.mainTexture = texture;
        NetProtocol.GuildDungeonPlayerReward gdpr = ManagerTemplate<GuildManager>.instance.GetMyReward();
        // With no reward entry for the player, the total shows 0.
        if (null == gdpr)
            nReward.text = "0";
        else
            nReward.text = (gdpr.join_reward + gdpr.rank_reward + gdpr.crowd_reward).ToString();

        poolResult.Init();
        int len = ManagerTemplate<GuildManager>.instance.mGDRR.player_reward.Length;
        // This is min(len, 3): with 2 rewards both are shown, and with 10 only the first three.
        int showLen = len < SHOW_LENGTH ? len : SHOW_LENGTH;
        for (int i = 0; i < showLen; ++i)
        {
            GuildPaiHangBt item = poolResult.Add<GuildPaiHangBt>();
            item.SetInfo(ManagerTemplate<GuildManager>.instance.mGDRR.player_reward[i]);
        }
        poolResult.Reposition(false);
        resultPanel.SetActive(true);
        // Each call starts a new countdown coroutine.
        StartCoroutine(PlayFun());
    }

    public void ClosePanel()
    {
        resultPanel.SetActive(false);
    }

    //退出副本 调用
    public void QuitDungeon()
    {
        Facade.Instance.SendNotification(DungeonsCommand.NAME, null, "DUNGEONS_BOSSHOME_LEAVE");
    }



    IEnumerator PlayFun()
    {
        // Counts down in the button label from 30 to 1, one step per second, then closes the
        // popup, about 30 seconds in all.
        int tempStr = 30;
        while (true)
        {
            if (tempStr <= 0)
            {
                nBtDec.text = "关闭";
                ClosePanel();
                break;
            }
            else
                nBtDec.text = "关闭(" + (tempStr--).ToString() + ")";
            yield return new WaitForSeconds(1);
        }
    }

    internal void UpdateRank()
    {
        // The flag is cleared only once a response exists, so a null response leaves the update
        // pending for the next call.
        if (!ManagerTemplate<GuildManager>.instance.isGuildDungeonRankChanged) return;
        if (ManagerTemplate<GuildManager>.instance.mGuildDungeonRankResp == null) return;
        ManagerTemplate<GuildManager>.instance.isGuildDungeonRankChanged = false;

        NetProtocol.GuildDungeonRankRankPlayer[] rankPlayerArray = ManagerTemplate<GuildManager>.instance.mGuildDungeonRankResp.rank_players;
        int length = rankPlayerArray.Length;
        NetProtocol.GuildDungeonRankRankPlayer myInfo = null;
        long myId = PlayerManager.me.id;
        int showLen = length < SHOW_LENGTH ? length : SHOW_LENGTH;
        GuildDungeonItem item;
        NetProtocol.GuildDungeonRankRankPlayer player;
        //显示前三位数据，获取自己的数据
        int itemCount = poolRank.ItemCount;
        bool isNewAdd = false;
        // Past the top three, the loop keeps scanning only to find the player's own entry and
        // stops once it is found.
        for (int i = 0; i < length; ++i)
        {
            player = rankPlayerArray[i];
            if (null == myInfo && player.player_id == myId)
            {
                myInfo = player;
            }
            if (i < showLen)
            {
                if (i >= itemCount)
                {
                    item = poolRank.Add<GuildDungeonItem>();
                    isNewAdd = true;
                }
                else
                    item = poolRank.GetList<GuildDungeonItem>()[i];
                item.SetData(player);

            }
            else if(myInfo != null)
            {
                break;
            }
        }
        if (isNewAdd)
            poolRank.Reposition(false);

        // An empty rank pool means this is the first draw, so the self pool is reset and gets a
        // fresh row.
        bool needReposition = itemCount == 0;
        if (needReposition)
            poolSelf.Init();
        // If the player is not ranked, the response stays in the manager and the self row keeps
        // its old data.
        if (null == myInfo) return;
        bool addSelf = needReposition || poolSelf.ItemCount == 0;
        if (addSelf)
        {
            item = poolSelf.Add<GuildDungeonItem>();
        }
        else
            item = poolSelf.GetList<GuildDungeonItem>()[0];
        item.SetData(myInfo, true);
        if(addSelf)
            poolSelf.Reposition(false);
        // Clearing the response makes the next update wait for new data.
        ManagerTemplate<GuildManager>.instance.mGuildDungeonRankResp = null;
    }
}
