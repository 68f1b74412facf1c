using UnityEngine;
using Config;
using NetProtocol;
using PureMVC.Patterns;

/// <summary>
/// A daily escort's arrival at the last NPC of its path (NpcManager opens it there with the escort
/// type, DailyEscortType: "1" the cart, "2" the letter): the escort's arrival words and the cart or
/// letter with its reward; btnGet hands it in at that NPC, which pays the reward.
/// </summary>
public class EscortRewardPanel : Panel
{
    public UILabel txtDec;
    public DailyEscortAwardItem award;
    public UIButton btnGet;

    private DailyEscortInfo escort;
    private CfgSingleEscort cart;

    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(btnGet).onClick = OnClickGet;
    }

    public override void _FunPanel(string funType)
    {
        escort = funType == "2" ? EscortManager.instance.OpendDailyEscort_info : EscortManager.instance.OpendDailyEscort_common;
        cart = TaskManager.instance.GetSingleEscortCfg(EscortManager.instance.getCurEscortInfoById(escort.cargo_id).escort_id);
        txtDec.text = EscortManager.instance.GetDailyEscortCfgById(escort.id).arriveDialogue;
        award.SetInfo(cart);
    }

    void OnClickGet(GameObject go)
    {
        CommitEscortReq req = new CommitEscortReq();
        req.id = escort.cargo_id;
        req.progress = cart.path[cart.path.Count - 1].npc;
        Facade.Instance.SendNotification(EscortCommand.NAME, req, EscortCommand.COMMIT_ESCORT);
        UIManager.instance.CloseUIPanel("UI/Prefab/DailyActivity/EscortRewardPanel", true);
    }
}
