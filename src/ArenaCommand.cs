/*
 * Routes arena notifications to ArenaProxy, choosing the call by the notification's Type rather
 * than its Name. Challenge and chance-purchase requests pass the Body through unchanged, and any
 * other Type is ignored. The proxy is looked up on each execution, so it must already be
 * registered.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
/// <summary>
/// 竞技场command.
/// </summary>
public class ArenaCommand : SimpleCommand
{
    //模块唯一指示符
    public new static string NAME = "ArenaCommand";

    public override void Execute(INotification notification)
    {
        ArenaProxy arenaProxy = Facade.RetrieveProxy(ArenaProxy.NAME) as ArenaProxy;
        switch (notification.Type)
        {
            case ArenaProxy.ARENA_REQ_CHALLENGE:
                arenaProxy.OnReqChallenge(notification.Body);
                break;

            case ArenaProxy.ARENA_REQ_BUY_CHALLENGE_CHANCE:
                arenaProxy.OnReqBuyChallengeChance(notification.Body);
                break;

            case ArenaProxy.ARENA_GET_RANK_REWARD:
                arenaProxy.OnReqRankReward();
                break;
            case ArenaProxy.GET_HISTORY_TOP_AWARD:
                arenaProxy.GetHistoryTopAward();
                break;
        }
    }
}
