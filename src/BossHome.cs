using UnityEngine;

/// <summary>
/// Boss lair entry that shows the player's currency and always enters chapter 1.
/// </summary>
public class BossHome : MonoBehaviour
{
    /// <summary>Open-time slot of the guild boss home (IsOpenBossHome(9) in the guild views).</summary>
    public const int BH_GUILD = 9;
    public UILabel bindingGold;
    public UILabel gold;
    public UILabel challengeToken;

    public UIButton bossButton;
    // Use this for initialization
    void Start ()
    {
        // Values are read once in Start and do not update later.
        gold.text = PlayerManager.me.gold.ToString();
        bindingGold.text = PlayerManager.me.bind_gold.ToString();
        Pool.GetComponent<UIEventListener>(bossButton).onClick = EnterScene;
	}

    private void EnterScene(GameObject go)
    {
        var req = new NetProtocol.DungeonMainLineTransferBossReq();
        req.chapter = 1;
        PureMVC.Patterns.Facade.Instance.SendNotification(DungeonsCommand.NAME, req, DungeonsNotes.DUNGEONS_BOSSHOME_ENTER);
    }
}
