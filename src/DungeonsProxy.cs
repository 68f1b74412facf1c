using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;

/// <summary>
/// Turns dungeon, practice and encounter requests into protocol messages sent to the server.
/// </summary>
public class DungeonsProxy : Proxy
{
    public static string NAME = "DungeonsProxy";

    public DungeonsProxy() : base(NAME)
    {
    }

    internal void QuitDungeons()
    {
        ProtocolManager.instance.SendMessage(32002, null);
    }

    internal void EnterDungeons(string dungeonID)
    {
        var req = new DungeonEnterReq();
        // int.Parse throws when the id is null or not a number.
        req.dungeon_id = int.Parse(dungeonID);
        // The layer is fixed at 3 for every entry made by dungeon id.
        req.dungeon_layer = 3;
        ProtocolManager.instance.SendMessage(32001, req);
    }

    internal void EnterNextChonglou()
    {
        var req = new EnterNextChonglouReq();
        ProtocolManager.instance.SendMessage(32003, req);
    }

    internal void GetAllDungeonsInfo()
    {
        ProtocolManager.instance.SendMessage(32004, null);
    }

    internal void GetDungeonsChapterAwareInfo(DungeonMainLineAwardReq rqe)
    {
    }

    public void EnterFloorDungeons(DungeonEnterReq reg)
    {
        // Uses the same message id as EnterDungeons, but the caller supplies the whole request.
        ProtocolManager.instance.SendMessage(32001, reg);
    }

    public void ShaoTangBegin()
    {
        ProtocolManager.instance.SendMessage(32012, null);
    }

    public void DungonTrans(DungeonMainLineTransferReq req)
    {
        ProtocolManager.instance.SendMessage(32019, req);
    }

    public void ShaoTangEnd()
    {
        ProtocolManager.instance.SendMessage(32013, null);
    }

    public void ResetFloorVip()
    {
        ProtocolManager.instance.SendMessage(32017, null);
    }

    public void ResetFloor()
    {
        ProtocolManager.instance.SendMessage(32011, null);
    }

    public void ShaoDangDungeon(DungeonMainLineOneKeyReq req)
    {
        ProtocolManager.instance.SendMessage(32015, req);
    }

    public void AddBuf(DungeonChonglouBuffReq req)
    {
        ProtocolManager.instance.SendMessage(32016, req);
    }

    public void BuySta()
    {
        ProtocolManager.instance.SendMessage(13086, null);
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
        // Ids outside the short range are truncated.
        req.para = (short)id;
        ProtocolManager.instance.SendMessage(13087, req);
    }

    public void SentZhanLin(int id)
    {
        var req = new PracticeFightLocReq();
        req.id = id;
        ProtocolManager.instance.SendMessage(13090, req);
    }

    public void SentExpReward()
    {
        ProtocolManager.instance.SendMessage(13095, null);
    }

    public void LueDuo(int id)
    {
        var req = new PracticeRobLocReq();

        req.id = id;

        ProtocolManager.instance.SendMessage(13094, req);
    }

    public void SentDetail(GetPracticePlayerDetailReq req)
    {
        ProtocolManager.instance.SendMessage(13088, req);
    }

    public void SentBuyCD()
    {
        ProtocolManager.instance.SendMessage(13092, null);
    }

    public void SentBuyTimece()
    {
        ProtocolManager.instance.SendMessage(13093, null);
    }

    public void SentFirstReward(DungeonFirstPassAwardReq req)
    {
    }

    public void SentEnterBossHome(DungeonMainLineTransferBossReq req)
    {
        ProtocolManager.instance.SendMessage(32020, req);
    }

    public void SentLeaveBossHome()
    {
        ProtocolManager.instance.SendMessage(32021, null);
    }

    public void SentBossNumEX(MapBossCountReq req)
    {
        ProtocolManager.instance.SendMessage(12602, req);
    }

    /// <summary>
    /// The encounter and mine bodies are sent as-is, so the caller must build the matching request
    /// type.
    /// </summary>
    public void GetEncounterPage(object body)
    {
        ProtocolManager.instance.SendMessage(32050, body);
    }

    public void EnterEncounter(object body)
    {
        ProtocolManager.instance.SendMessage(32053, body);
    }

    public void ResponseEncounterHelp(object body)
    {
        ProtocolManager.instance.SendMessage(32059, body);
    }

    public void ResponseGoldenMineHelp(object body)
    {
        ProtocolManager.instance.SendMessage(12006, body);
    }

    public void EnterPkHelp(object body)
    {
        ProtocolManager.instance.SendMessage(12007, body);
    }
}
