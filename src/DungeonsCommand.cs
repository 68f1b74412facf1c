/*
 * Routes dungeon notifications to DungeonsProxy. A notification sent under DungeonsCommand.NAME
 * arrives here, its Type string picks the case, and the Body is passed to the matching proxy
 * method, typed or untyped. The proxy then sends the network request. No state is kept between
 * executions.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class DungeonsCommand : SimpleCommand
{
    /// <summary>
    /// Used both as the command registration key and as the notification name that senders target,
    /// for example from BossHome2.OpenBossHome.
    /// </summary>
    public static string NAME = "DungeonsCommand";

    public override void Execute(INotification notification)
    {
        // The proxy is looked up on every execution. If it is not registered, proxy is null and
        // any case that runs throws.
        var proxy = Facade.RetrieveProxy(DungeonsProxy.NAME) as DungeonsProxy;
        // Matches on notification.Type, not Name, because every dungeon request shares the one
        // name DungeonsCommand.NAME. A type with no case does nothing.
        switch (notification.Type)
        {
            case DungeonsNotes.DUNGEONS_FLOOR_ENTER:
                {
                    // An `as` cast yields null instead of throwing when the body is a different
                    // type, and that null is passed on to the proxy.
                    proxy.EnterFloorDungeons(notification.Body as NetProtocol.DungeonEnterReq);
                }
                break;
            case DungeonsNotes.DUNGEONS_ENTER:
                {
                    // The body must be a string. EnterDungeons parses it as an int, so "1002"
                    // becomes dungeon id 1002.
                    proxy.EnterDungeons(notification.Body as string);
                }
                break;
            case DungeonsNotes.DUNGEONS_QUIT:
                {
                    proxy.QuitDungeons();
                }
                break;
            case DungeonsNotes.DUNGEONS_ENTER_NEXT_CHONGLOU:
                {
                    proxy.EnterNextChonglou();
                }
                break;
            case DungeonsNotes.DUNGEONS_RequestLatestAllInfo:
                {
                    proxy.GetAllDungeonsInfo();
                }
                break;
            case DungeonsNotes.DUNGEONS_RequestChapterAwareInfo:
                {
                    // Direct casts like this one throw InvalidCastException if the body has
                    // another type.
                    proxy.GetDungeonsChapterAwareInfo((NetProtocol.DungeonMainLineAwardReq)notification.Body);
                }
                break;
            case DungeonsNotes.DUNGEONS_FLOOR_SHAOTANGBEGIN:
                {
                    proxy.ShaoTangBegin();
                }
                break;
            case DungeonsNotes.DUNGEONS_FLOOR_SHAOTANGEND:
                {
                    proxy.ShaoTangEnd();
                }
                break;
            case DungeonsNotes.DUNGEONS_FLOOR_RESET:
                {
                    proxy.ResetFloor();
                }
                break;
            case DungeonsNotes.DUNGEONS_TRANS:
                {
                    proxy.DungonTrans((NetProtocol.DungeonMainLineTransferReq)notification.Body);
                }
                break;
            case DungeonsNotes.DUNGEONS_SHAODANG:
                {
                    proxy.ShaoDangDungeon((NetProtocol.DungeonMainLineOneKeyReq)notification.Body);
                }
                break;
            case DungeonsNotes.DUNGEONS_BUF:
                {
                    proxy.AddBuf((NetProtocol.DungeonChonglouBuffReq)notification.Body);
                }
                break;
            case DungeonsNotes.DUNGEONS_VIP_RESET_FLOOR:
                {
                    proxy.ResetFloorVip();
                }
                break;
            case DungeonsNotes.DUNGEONS_BUY_STA:
                {
                    proxy.BuySta();
                }
                break;
            case DungeonsNotes.DUNGEONS_RESET_MAIN:
                {
                    // Unboxing with (int) needs the body to be a boxed int exactly. A boxed short
                    // or long throws here.
                    proxy.ResetMainCiShu((int)notification.Body);
                }
                break;
            case DungeonsNotes.DUNGEONS_LUEDUO:
                {
                    proxy.LueDuo((int)notification.Body);
                }
                break;
            case DungeonsNotes.DUNGEONS_DETAIL:
                {
                    proxy.SentDetail((NetProtocol.GetPracticePlayerDetailReq)notification.Body);
                }
                break;
            case DungeonsNotes.DUNGEONS_PRACTICEINFO:
                {
                    proxy.SentPracticeInfo((int)notification.Body);
                }
                break;
            case DungeonsNotes.DUNGEONS_ZHANLIN:
                {
                    proxy.SentZhanLin((int)notification.Body);
                }
                break;
            case DungeonsNotes.DUNGEONS_BUYCD:
                {
                    proxy.SentBuyCD();
                }
                break;
            case DungeonsNotes.DUNGEONS_BUYTIMECE:
                {
                    proxy.SentBuyTimece();
                }
                break;
            case DungeonsNotes.DUNGEONS_FIRSTREARD:
                {
                    proxy.SentFirstReward((NetProtocol.DungeonFirstPassAwardReq)notification.Body);
                }
                break;
            case DungeonsNotes.DUNGEONS_BOSSHOME_ENTER:
                {
                    // Reached from BossHome2.OpenBossHome with a DungeonMainLineTransferBossReq
                    // whose chapter comes from the selected config id.
                    proxy.SentEnterBossHome((NetProtocol.DungeonMainLineTransferBossReq)notification.Body);
                }
                break;
            case DungeonsNotes.DUNGEONS_BOSSHOME_LEAVE:
                {
                    proxy.SentLeaveBossHome();
                }
                break;
            case DungeonsNotes.DUNGEONS_BOSSNUMEX:
                {
                    // The body must be a MapBossCountReq built by the sender.
                    proxy.SentBossNumEX((NetProtocol.MapBossCountReq)notification.Body);
                }
                break;
            case DungeonsNotes.DUNGEONS_EXPREARD:
                {
                    proxy.SentExpReward();
                }
                break;
            case DungeonsNotes.ENCOUNTER_GET_PAGE:
                {
                    // The encounter, golden mine and PK cases forward the body as an untyped
                    // object, so the sender decides the request type.
                    proxy.GetEncounterPage(notification.Body);
                }
                break;
            case DungeonsNotes.ENCOUNTER_ENTER_REQ:
                {
                    proxy.EnterEncounter(notification.Body);
                }
                break;
            case DungeonsNotes.ENCOUNTER_RESPONSE_HELP_REQ:
            {
                proxy.ResponseEncounterHelp(notification.Body);
            }
                break;
            case DungeonsNotes.ENTER_GOLDEN_MINE:
            {
                proxy.ResponseGoldenMineHelp(notification.Body);
            }
                break;
            case DungeonsNotes.ENTER_PK:
            {
                proxy.EnterPkHelp(notification.Body);
            }
                break;
        }
    }
}
