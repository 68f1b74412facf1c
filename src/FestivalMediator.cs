/*
 * Mediator that refreshes the festival shop view on "mall_update_panel" notifications, whose body
 * must be an int mall subtype. UpdateShop ignores every subtype except FestivalGift and acts only
 * if the OpenServiceComPanel is open and holds a FestivalShopView, then asks the panel to update
 * that part. OnRegister and OnRemove do nothing.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class FestivalMediator : Mediator {
    public static string NAME = "FestivalMediator";

    private FestivalViewPanel _UI;

    public FestivalMediator(object data) : base(NAME) { }
    public override IList<string> ListNotificationInterests() {
        List<string> lst = new List<string>();
        lst.Add("mall_update_panel");
        return lst;
    }

    public override void HandleNotification(INotification notification) {
        switch (notification.Name) {
            case "mall_update_panel":
                UpdateShop((int)notification.Body);
                break;
        }
    }

    private void UpdateShop(int type) {
        if (type == (int)MallSubType.FestivalGift) {
            Panel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/ExcitingAct/OpenServiceComPanel");
            if ((panel != null) && (panel.HasComponentInChildren<FestivalShopView>(false))) {
                panel.UpdatePart<FestivalShopView>();
            }
        }
    }

    public override void OnRegister() {
    }

    public override void OnRemove() { }
}
