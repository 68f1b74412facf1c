/*
 * A VIP tip panel. On init it configures its cloned TiShiView with cancel and view-details labels
 * and a level-up message, then shows it. Cancel only hides the clone, while view details sends the
 * vip_show_panels notification and then hides it. Show displays the same clone again.
 */
using UnityEngine;

/// <summary>
/// VIP的tips类
/// </summary>
public class VipTips : Panel
{
    public ClonePrefab cp;
    TiShiView tishiView { get { return cp.GetObject<TiShiView>(false); } }
    
    protected override void _Init()
    {
        tishiView.setEvent(
                    e =>
                    {
                        this.cp.SetActive(false);
                    },
                    e =>
                    {
                        PureMVC.Patterns.Facade.Instance.SendNotification("vip_show_panels");
                         cp.SetActive(false);
                    }
                );
        tishiView.setBtName("取消", "查看详情");
        tishiView.setDec("你的VIP等级提升了,快去看看有什么新特权吧!");
        this.cp.SetActive(true);
    }

    internal void Show()
    {
        
        cp.SetActive(true);
    }
}
