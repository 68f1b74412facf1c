/*
 * Listens for the GuildManager "UPDATE_DONATE_LOG" event and fills a fixed set of labels with
 * donation log lines, with the last log entry on the first label. Each line is built from the
 * donate config for the entry's type and the donor's member name.
 */
using System.Collections.Generic;
using Config;
using NetProtocol;
using UnityEngine;
//捐赠记录列表
public class DonateLogListView : MonoBehaviour
{
    public List<UILabel> donateItemList;
    // Use this for initialization
    void Start()
    {
        PrireLin.Managers.EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance, "UPDATE_DONATE_LOG", OnUpdateDonateLogList);
    }

    //更新捐赠记录列表
    private void OnUpdateDonateLogList( params object[] args)
    {
        // args[0] must be a List<GuildDonateList>. With any other type the as-cast yields null,
        // and the Count checks below throw.
        List<GuildDonateList> donate_logs = args[0] as List<GuildDonateList>;
        for(int i =0;i<donateItemList.Count;i++)
        {
            UILabel label = donateItemList[i];
            if (donate_logs.Count > i)
            {
                // The fill runs in reverse. With 3 logs and 5 labels, labels 0, 1 and 2 show logs
                // 2, 1 and 0, and labels 3 and 4 are hidden.
                int fillIndex = donate_logs.Count - 1 - i;
                label.gameObject.SetActive(true);
                label.text = GetContent(donate_logs[fillIndex]);
            }
            else
            {
                label.gameObject.SetActive(false);
            }
        }
    }

    private string GetContent(GuildDonateList info)
    {
        // The config needs at least one entry in both reward currency lists. Type 2 gets the
        // diamond wording and every other type gets the gold-coin wording.
        GuildDonate cfg = ManagerTemplate<GuildManager>.instance.GetGuildDonateConfig(info.donate_type);
        string gongxianvalue = cfg.personRewardCurrency[0].value.ToString();
        string jianshevalue = cfg.guildRewardCurrency[0].value.ToString();
        string content = "[00ff00]" + ManagerTemplate<GuildManager>.instance.GetMemberInfo(info.member_id).name + "[-]捐献了" +
                         "[00ff00]10[-]万" + "金币,获得帮贡[00ff00]" + gongxianvalue + "[-]，公会资金增加[00ff00]" + jianshevalue + "[-]";
        if (info.donate_type == 2)
        {
            content =  "[00ff00]" + ManagerTemplate<GuildManager>.instance.GetMemberInfo(info.member_id).name +"[-]捐献了" +
                         "[00ff00]10[-]" + "钻石,获得帮贡[00ff00]"+gongxianvalue+"[-]，公会建设值增加[00ff00]"+ jianshevalue+"[-]";
        }
        return content;
    }
}
