/*
 * Fills a donation entry in one of two ways. It shows either the donate type's config name with a
 * member name looked up in GuildManager, or a given name with a numeric count.
 */
using UnityEngine;
using Config;
using NetProtocol;
//公会捐赠按钮组的按钮
public class GuildDonateItem : MonoBehaviour
{
    //捐赠方式
    public UILabel txtCount;
    public UILabel txtName;

    public void SetData(byte type, int count, long memberId)
    {
        GuildDonate cfg = ManagerTemplate<GuildManager>.instance.GetGuildDonateConfig(type);
        txtCount.text = cfg.name;
        txtName.text = ManagerTemplate<GuildManager>.instance.GetMemberInfo(memberId).name;
    }

    internal void SetData(int count, string name)
    {
        txtName.text = name;
        txtCount.text = count.ToString();
    }
}
