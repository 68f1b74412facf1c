/*
 * Routes guild requests to GuildProxy. Execute switches on the notification's Type, not its Name,
 * and casts the Body to whatever type the chosen proxy method takes. Each case makes exactly one
 * proxy call, and a Type with no matching case does nothing.
 */
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
/// <summary>
/// 公会命令控制类
/// </summary>
public class GuildCommand : SimpleCommand
{
	public new static string NAME = "GuildCommand";
		public override void Execute (INotification notification)
		{
			// Fetched fresh on each Execute. The proxy must already be registered under
			// GuildProxy.NAME, as GuildModule does, before this command runs.
			GuildProxy proxy = Facade.RetrieveProxy (GuildProxy.NAME) as GuildProxy;
			switch (notification.Type) {
			case "CREATE_GUILD":
				proxy.CreateGuild (notification.Body as string);
				break;
			case "GET_APPLYABLE_GUILD_LIST":
				// The Body must be a boxed int here, because unboxing a long or any other type
				// throws InvalidCastException. The same rule holds for the long cast in
				// APPLY_ENTER_GUILD and the int cast in CONTRIBUTE_TO_GUILD.
				proxy.GetApplyableGuildList ((int)notification.Body);
				break;
			case "APPLY_ENTER_GUILD":
				proxy.ApplyEnterGuild ((long)notification.Body);
				break;
            case "EXIT_GUILD":
                proxy.ExitGuild();
                break;
            case "EDIT_GUILD_NOTICE":
                proxy.EditGuildNotice(notification.Body as string);
                break;
            case "APPLY_REJECT":
                // Body is passed through uncast, so GuildProxy.ApplyReject decides what type it
                // must be; the same is true for the other object-typed cases below.
                proxy.ApplyReject(notification.Body);
                break;
            case "APPLY_PASS":
                proxy.ApplyPass(notification.Body);
                break;
            case "APPOINT_PLAYER":
                proxy.AppointPlayer(notification.Body);
                break;
            case "CONTRIBUTE_TO_GUILD":
                proxy.Contribute((int)notification.Body);
                break;
            case "UPGRADE_GUILD":
                proxy.UpgradeGuild(notification.Body);
                break;
            case "GUILD_DONATE":
                proxy.Donate((DonateOBJ)notification.Body);
                break;
            case "GET_GUILD_DONATE_LOG":
                proxy.GetDonateLogList();
                break;
            case "GET_GUILD_EVENT_LOG":
                proxy.GetEventLogList();
                break;
            case "GET_MANOR_LIST_INFO":
                proxy.GetManorListInfo();
                break;
            case "APPLY_AREA_FIGHT":
                proxy.ApplyFightArea((ApplyFightAreaObj)notification.Body);
                break;
            case "GOTO_GUILD_AREA":
                proxy.GotoGuildArea();
                break;
            case "GET_GUILD_AREA_GIFT":
                proxy.GetGuildAreaGift();
                break;
            case "GET_GUILD_AREA_BOSS":
                proxy.GetGuildAreaBoss();
                break;
            case "GUILD_PETITION_PLAYER":
                proxy.GuildPetiton(notification.Body);
                break;
            case "GUILD_PETITION_COMP":
                proxy.GuildPetitonComp(notification.Body);
                break;
            case "GUILD_AUTO_APPLY":
                proxy.GuildAutoApply(notification.Body);
                break;
			}
		}	
}
