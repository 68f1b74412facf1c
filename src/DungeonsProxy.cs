/*
 * Turns dungeon, practice, boss home, encounter and PK actions into network requests. Each method
 * either fills a fresh request object from its arguments or forwards the caller's object, then
 * hands it to ProtocolManager with one command code. The proxy keeps no state and handles no
 * responses. DungeonsCommand is its only caller shown.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class DungeonsProxy : Proxy
{
    public static string NAME = "DungeonsProxy";

    public DungeonsProxy() : base(NAME)
    {
    }

    internal void QuitDungeons()
    {
        // Leave requests carry no body.
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_LEAVE_REQ, null);
    }

    internal void EnterDungeons(string dungeonID)
    {
        var req = new DungeonEnterReq();
        // int.Parse throws FormatException on non-numeric text and OverflowException on values
        // outside the int range.
        req.dungeon_id = int.Parse(dungeonID);
        // The layer is fixed at 3 for every dungeon entered this way.
        req.dungeon_layer = 3;
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_ENTER_REQ, req);
    }

    internal void EnterNextChonglou()
    {
        var req = new EnterNextChonglouReq();
        // An empty request object is sent, not null.
        ProtocolManager.instance.SendMessage(CommandCode.ENTER_NEXT_CHONGLOU_REQ, req);
    }

    internal void GetAllDungeonsInfo()
    {
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_INFO_REQ, null);
    }

    internal void GetDungeonsChapterAwareInfo(DungeonMainLineAwardReq rqe)
    {
    }

    public void EnterFloorDungeons(DungeonEnterReq reg)
    {
        // Unlike EnterDungeons, the caller's request is sent unchanged, layer included.
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_ENTER_REQ, reg);
    }

    public void ShaoTangBegin()
    {
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_CHONGLOU_ONE_KEY_FINISH_REQ, null);
    }

    public void DungonTrans(DungeonMainLineTransferReq req)
    {
        // This request and ResetFloorVip are sent with raw numeric codes rather than CommandCode
        // members.
        ProtocolManager.instance.SendMessage(32019, req);
    }

    public void ShaoTangEnd()
    {
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_CHONGLOU_ONE_KEY_FINISH_FINISH_REQ, null);
    }

    public void ResetFloorVip()
    {
        ProtocolManager.instance.SendMessage(32017, null);
    }

    public void ResetFloor()
    {
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_CHONGLOU_RESET_REQ, null);
    }

    public void ShaoDangDungeon(DungeonMainLineOneKeyReq req)
    {
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_MAIN_LINE_ONE_KEY_REQ, req);
    }

    public void AddBuf(DungeonChonglouBuffReq req)
    {
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_CHONGLOU_BUFF_REQ, req);
    }

    public void BuySta()
    {
        ProtocolManager.instance.SendMessage(CommandCode.BUY_STA_REQ, null);
    }

    public void ResetMainCiShu(int id)
    {
        // Sends the main-line reset of dungeon id.
        var req = new DungeonMainLineResetReq();
        req.dungeon = id;
        ProtocolManager.instance.SendMessage(NetProtocol.CommandCode.DUNGEON_MAIN_LINE_RESET_REQ, req);
    }

    public void SentPracticeInfo(int id)
    {
        var req = new GetPracticeInfoReq();
        // Narrowing to short wraps out-of-range ids. For example, 70000 becomes 4464.
        req.para = (short)id;
        ProtocolManager.instance.SendMessage(CommandCode.GET_PRACTICE_INFO_REQ, req);
    }

    public void SentZhanLin(int id)
    {
        var req = new PracticeFightLocReq();
        req.id = id;
        ProtocolManager.instance.SendMessage(CommandCode.PRACTICE_FIGHT_LOC_REQ, req);
    }

    public void SentExpReward()
    {
        ProtocolManager.instance.SendMessage(CommandCode.PRACTICE_PICK_ITEM_REQ, null);
    }

    public void LueDuo(int id)
    {
        var req = new PracticeRobLocReq();

        req.id = id;

        ProtocolManager.instance.SendMessage(CommandCode.PRACTICE_ROB_LOC_REQ, req);
    }

    public void SentDetail(GetPracticePlayerDetailReq req)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GET_PRACTICE_PLAYER_DETAIL_REQ, req);
    }

    public void SentBuyCD()
    {
        ProtocolManager.instance.SendMessage(CommandCode.PRACTICE_INSTANT_CD_REQ, null);
    }

    public void SentBuyTimece()
    {
        ProtocolManager.instance.SendMessage(CommandCode.PRACTICE_BUY_TIMES_REQ, null);
    }

    public void SentFirstReward(DungeonFirstPassAwardReq req)
    {
    }

    public void SentEnterBossHome(DungeonMainLineTransferBossReq req)
    {
        // The request's chapter is whatever the caller set.
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_MAIN_LINE_TRANSFER_BOSS_REQ, req);
    }

    public void SentLeaveBossHome()
    {
        ProtocolManager.instance.SendMessage(CommandCode.QUIT_BOSS_MAP_REQ, null);
    }

    public void SentBossNumEX(MapBossCountReq req)
    {
        // The caller builds the MapBossCountReq; BossHome2 itself sends the count request directly
        // through ProtocolManager with a null body.
        ProtocolManager.instance.SendMessage(CommandCode.MAP_BOSS_COUNT_REQ, req);
    }

    public void GetEncounterPage(object body)
    {
        // The encounter, golden mine and PK methods pass an untyped body through as is.
        ProtocolManager.instance.SendMessage(CommandCode.ADVENTURE_QUERY_ALL_REQ, body);
    }

    public void EnterEncounter(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.ENTER_ADVENTURE_REQ, body);
    }

    public void ResponseEncounterHelp(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_ADVENTURE_RESPONSE_REQ, body);
    }

    public void ResponseGoldenMineHelp(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.GOLDEN_MINE_ENTER_REQ, body);
    }

    public void EnterPkHelp(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.PK_MAP_ENTER_REQ, body);
    }
}
