using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// Sends the achievement reward claim (GetAchievementRewardReq, 13340); AchievementManager
/// applies the reply (13337).
/// </summary>
public class AchievementProxy : Proxy
{
    public new static string NAME = "AchievementProxy";

    public AchievementProxy() : base(NAME)
    {
    }

    public void RequestClaimAchievementRewards(int achievementId)
    {
        GetAchievementRewardReq req = new GetAchievementRewardReq();
        req.achievement_id = achievementId;
        ProtocolManager.instance.SendMessage(CommandCode.GET_ACHIEVEMENT_REWARD_REQ, req);
    }
}
