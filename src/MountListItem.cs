using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using Config;

/// <summary>
/// One mount of the mount-soul list: a click makes it the chosen mount, shows it on the training
/// page and asks for its soul view (TRAIN_MOUNT_VIEW_UPDATE).
/// </summary>
public class MountListItem : MonoBehaviour
{
    public UIButton btnMount;
    public UILabel txtName;
    public Mountsoulcfg curCfg;

    void Awake()
    {
        if (btnMount != null) UIEventListener.Get(btnMount.gameObject).onClick = OnClickMount;
    }

    public void SetData(Mountsoulcfg cfg)
    {
        curCfg = cfg;
        if (txtName != null) txtName.text = cfg.name;
        ManagerTemplate<MountManager>.instance.UpdateRedForSoul(btnMount, cfg);
    }

    public void OnClickMount(GameObject go)
    {
        if (curCfg == null) return;
        MountManager mgr = ManagerTemplate<MountManager>.instance;
        Mountcfg mount = mgr.GetMountCfg(curCfg.id);
        if (mount != null) mgr.ChoiceMount = mount;
        TrainPageView page = GetComponentInParent<TrainPageView>();
        if (page != null) page.UpdateData(TrainPageView.UpdateType.RefreshClick, curCfg);
        Facade.Instance.SendNotification(MountNotes.TRAIN_MOUNT_VIEW_UPDATE, curCfg.id);
    }
}
