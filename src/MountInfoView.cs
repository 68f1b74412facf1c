
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;
using Config;

/// <summary>
/// The right side of the mount-soul training page: the chosen mount's soul level, its attributes
/// and the training cost (bind diamonds or diamonds per training by soul level); the training
/// buttons send TRAIN_MOUNT with (mount id, item, type).
/// </summary>
public class MountInfoView : MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtLevel;
    public UILabel txtBindGoldCost;
    public UILabel txtGoldCost;
    public UIButton btnBindGoldTrain;
    public UIButton btnGoldTrain;
    public MountPropertyView propertyView;

    /// <summary>Training types of MountSoulPracticeReq.type: bind diamonds, diamonds.</summary>
    public const byte TRAIN_BIND_GOLD = 1;
    public const byte TRAIN_GOLD = 2;

    private Mountsoulcfg mCfg;

    void Awake()
    {
        if (btnBindGoldTrain != null) UIEventListener.Get(btnBindGoldTrain.gameObject).onClick = go => Train(TRAIN_BIND_GOLD);
        if (btnGoldTrain != null) UIEventListener.Get(btnGoldTrain.gameObject).onClick = go => Train(TRAIN_GOLD);
    }

    public void RefreshView(Mountsoulcfg cfg)
    {
        if (cfg == null) return;
        mCfg = cfg;
        if (txtName != null) txtName.text = cfg.name;
        UpdateInfoData(ManagerTemplate<MountManager>.instance.getMountTrainSoulData(cfg.id));
    }

    public void UpdateInfoData(MountSoulData data)
    {
        if (data == null) return;
        int level = data.soul == null ? 0 : data.soul.level;
        if (txtLevel != null) txtLevel.text = mCfg != null ? level + "/" + mCfg.maxLevel : level.ToString();
        if (propertyView != null) propertyView.ShowAttrs(data.attrs);
        UpdateMaterail();
    }

    /// <summary>A training reply: the chosen mount's soul is shown again.</summary>
    public void UpdateTrainData(MountSoulPracticeResp resp)
    {
        if (mCfg != null) RefreshView(mCfg);
    }

    /// <summary>The cost of the next training at the current soul level, red when unaffordable.</summary>
    public void UpdateMaterail()
    {
        if (mCfg == null) return;
        int level = ManagerTemplate<MountManager>.instance.getMountTrainSoulData(mCfg.id).soul.level;
        if (txtBindGoldCost != null) txtBindGoldCost.text = CostText(mCfg.bindGoldPerTime, level, PlayerManager.me.bind_gold);
        if (txtGoldCost != null) txtGoldCost.text = CostText(mCfg.goldPerTime, level, PlayerManager.me.gold);
    }

    private static string CostText(System.Collections.Generic.List<int> costs, int level, int own)
    {
        if (costs == null || costs.Count == 0) return string.Empty;
        int cost = costs[Mathf.Clamp(level, 0, costs.Count - 1)];
        return (own >= cost ? "[a3bed1]" : "[ff4848]") + cost + "[-]";
    }

    private void Train(byte type)
    {
        if (mCfg == null) return;
        if (!ManagerTemplate<MountManager>.instance.IsMountSoulOpen(mCfg.id))
        {
            TipsManager.ShowTip("该兽魂暂未解锁");
            return;
        }
        Facade.Instance.SendNotification(MountTrainCommand.NAME, Tuple<int, int, int>.Create(mCfg.id, 0, type), MountNotes.TRAIN_MOUNT);
    }
}
