/*
 * One row of the guild ranking. SetData keeps the entry and writes its name, level, rank, total
 * build value and current member count into the labels as text.
 */
using UnityEngine;
using NetProtocol;

public class RankInfoItem : MonoBehaviour
{
    public UILabel txtName, txtLV, txtRankPosition, txtContribute, txtMemberCount;
    public GuildRankInfo info;

    public void SetData(GuildRankInfo memberInfo)
    {
        info = memberInfo;
        txtName.text = memberInfo.guild_name;
        txtLV.text = memberInfo.level + string.Empty;
        txtRankPosition.text = memberInfo.rank + string.Empty;
        txtContribute.text = memberInfo.total_build_value + string.Empty;
        txtMemberCount.text = memberInfo.num_cur + string.Empty;
    }

}
