/*
 * Shows one player's row in the guild dungeon result: rank, name, score as damage, and the sum of
 * rank, join and crowd rewards.
 */
using UnityEngine;

public class GuildPaiHangBt : MonoBehaviour {

    public UILabel nNum ;
    public UILabel nName ;
    public UILabel nHurt ;
    public UILabel nReward ;
    
    public void SetInfo(NetProtocol.GuildDungeonPlayerReward gdpr )
    {
        nNum.text = gdpr.rank.ToString();
        nName.text = gdpr.name;
        nReward.text = (gdpr.rank_reward + gdpr.join_reward + gdpr.crowd_reward).ToString();
        nHurt.text = gdpr.score.ToString();
    }
}
