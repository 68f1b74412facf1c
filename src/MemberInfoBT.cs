/*
 * Shows one guild row with its name, master name, combat value and relation label. A click
 * dispatches "SELECT_GUILD_BT" with this component, so listeners receive the row and, through
 * infoGuild, the guild it shows.
 */
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class MemberInfoBT : MonoBehaviour
{
    public UILabel txtName;

    public UILabel txtPlayerName;

    public UILabel txtFight;

    public UILabel txtSta;

    public GuildInfo infoGuild;

    private void Start()
    {
        UIButton button = base.GetComponent<UIButton>();
        UIEventListener eventListener = Pool.GetComponent<UIEventListener>(button);
        eventListener.onClick = new UIEventListener.VoidDelegate(this.OnClickButton);
    }

    private void OnClickButton(GameObject go)
    {
        EventManager.instance.DispatchEvent(EventManager.instance, "SELECT_GUILD_BT", new object[]
		{
			base.GetComponent<MemberInfoBT>()
		});
    }

    internal void SetData(GuildInfo info, int ty)
    {
        this.infoGuild = info;
        this.txtName.text = info.name;
        this.txtPlayerName.text = info.master_name;
        this.txtFight.text = info.combat.ToString();
        // ty 1 and ty 2 each select a fixed relation label and 0 clears it; any other value leaves
        // the previous text in place.
        if (ty == 1)
        {
            this.txtSta.text = "结盟";
        }
        else if (ty == 2)
        {
            this.txtSta.text = "敌对";
        }
        else if (ty == 0)
        {
            this.txtSta.text = string.Empty;
        }
    }

    /// <summary>
    /// Sets only the guild reference and name; the master name, combat and relation labels keep
    /// whatever they last showed.
    /// </summary>
    internal void SetDataEx(GuildInfo info)
    {
        this.infoGuild = info;
        this.txtName.text = info.name;
    }
}
