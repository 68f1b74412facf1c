/*
 * Panel for the cross-server battle NPC where a player hands in collected ore. Each method reads
 * shared state from the CrossServiceBattleManager singleton: the battle config is chosen by the
 * current scene state type, and the player's own stats come from the stored my-info response.
 * _FunPanel writes the description and ore counts into the two labels. UpdateData closes the panel
 * when its function type names a kingdom other than the player's. ClickEnterStone checks the
 * limits locally before it sends the hand-in request.
 */
using UnityEngine;
using PureMVC.Patterns;
using Config;
using NetProtocol;
using PrireLin.Managers;

public class CrossNpcPanel : Panel
{
    public UILabel nDec = null;
    public UILabel myDec = null;
    int mMaxHang;
    public CrossNpcPanel()
    {
    }

    public override void _FunPanel(string funType)
    {
        CrossServiceBattleConfig csbConfig = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByID(ManagerTemplate<CrossServiceBattleManager>.instance.nCrossSceneStateResp.type);

        CrossFightMyInfoResp nMyInfo = ManagerTemplate<CrossServiceBattleManager>.instance.nCrossMyInfoResp;

        mMaxHang = csbConfig.mineHandNum;

        nDec.text = ColorConst.colorString05 + "天界之音" + "[-]\n";

        nDec.text += ColorConst.colorStringA + "凡人们啊，采集此地的能量石并汇聚到这里，这些矿石将作为仙境城的基石，而你们会获得天界的" + ColorConst.colorString05 + "战功嘉奖" + ColorConst.colorStringA + "。记住，每次上交矿石数量不得少于" + csbConfig.mineHandNum + "块。\n";

        // t_stone is the number of hand-ins already made, shown against the per-player maximum,
        // for example "2/5次".
        nDec.text += ColorConst.colorString05 + "\n已上缴矿石:  " + nMyInfo.t_stone + "/" + csbConfig.mineHandMaxTimes + "次\n";

        nDec.text += "获得荣誉值:  " + nMyInfo.h_stone + "[-]\n\n";

        // Shows current ore against the amount one hand-in needs, for example "7/10" when 7 are
        // held and mineHandNum is 10.
        myDec.text = ColorConst.colorStringA + "当前拥有矿石:  " + nMyInfo.stone + "/" + csbConfig.mineHandNum;
    }

    public override void UpdateData(int evenId)
    {

        CrossServiceBattleConfig csbConfig = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByID(ManagerTemplate<CrossServiceBattleManager>.instance.nCrossSceneStateResp.type);

        CrossFightMyInfoResp csbMineRes = ManagerTemplate<CrossServiceBattleManager>.instance.nCrossMyInfoResp;

        // The panel's function type holds a kingdom id as a string, and "0" lets any kingdom
        // through. For example, function type "2" with kingdom 1 shows tip 422 and closes the
        // panel.
        if (GetFunType() != csbMineRes.kingdom.ToString() && GetFunType() != "0")
        {
            TipsManager.ShowTip(422);
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Dungeons/CrossNpPanel", true);
            return;
        }		
    }


    public void ClickEnterStone()
    {
        CrossServiceBattleConfig csbConfig = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByID(ManagerTemplate<CrossServiceBattleManager>.instance.nCrossSceneStateResp.type);

        CrossFightMyInfoResp csbMineRes = ManagerTemplate<CrossServiceBattleManager>.instance.nCrossMyInfoResp;

        // The limit counts hand-ins, not ore. With mineHandMaxTimes 5 and t_stone 5 the request is
        // refused.
        if (csbConfig.mineHandMaxTimes <= csbMineRes.t_stone)
        {
			TipsManager.ShowTip("你的矿石已达上缴上限，无法继续上缴");
			return;
		}

        // A hand-in needs at least mineHandNum ore. With mineHandNum 10 and stone 9 it is refused.
        if (csbConfig.mineHandNum > csbMineRes.stone)
        {
			TipsManager.ShowTip("你的矿石不足，无法上缴");
			return;
		}

        // The request is sent with no fields set on it.
        CrossFightMineHandReq meg = new CrossFightMineHandReq();
        ProtocolManager.instance.SendMessage(CommandCode.CROSS_FIGHT_MINE_HAND_REQ, meg);

        // The panel closes right after sending, without waiting for a reply.
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Dungeons/CrossNpPanel", true);

    }
}
