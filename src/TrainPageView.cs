/*
 * Train page of the mount panel, updated through UpdateData. The first argument selects an
 * UpdateType and the second carries its payload, which is routed to mountInfoView. Refresh and
 * train-result updates also recompute red markers on every listed mount.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class TrainPageView : UIViewBase, IViewDataUpdate
{
    public enum UpdateType
    {
        RefreshClick,
		UpdateTrainData,
		UpdateInfoData,
        UpdateMaterail
    }

    public MountListView mountListView;
    public MountInfoView mountInfoView;
    public MountPropertyView mountPropertyView;


    /// <summary>
    /// Marks the MOUNT_SOUL red-point node as read when the page starts, if the node exists.
    /// </summary>
    void Start()
    {
        RedPointNode node = ManagerTemplate<RedPointManager>.instance.getNode("MOUNT_SOUL");
        if (node != null)
        {
            node.OnRead();
        }
    }


    /// <summary>
    /// args[0] must be an UpdateType; a payload of the wrong type becomes null through the as
    /// casts. Returns true for every type.
    /// </summary>
    public bool UpdateData(params object[] args)
    {
        TrainPageView.UpdateType type = (TrainPageView.UpdateType)args[0];
        if (type == TrainPageView.UpdateType.RefreshClick)
        {
            mountInfoView.RefreshView(args[1] as Config.Mountsoulcfg);
            foreach (MountListItem item in mountListView.MountShowList)
            {
                ManagerTemplate<MountManager>.instance.UpdateRedForSoul(item.btnMount, item.curCfg);
            }
        }

		else if(type == TrainPageView.UpdateType.UpdateTrainData)
		{
            mountInfoView.UpdateTrainData(args[1] as MountSoulPracticeResp);
            foreach (MountListItem item in mountListView.MountShowList)
            {
                ManagerTemplate<MountManager>.instance.UpdateRedForSoul(item.btnMount, item.curCfg);
            }
        }

		else if(type == TrainPageView.UpdateType.UpdateInfoData)
		{
            mountInfoView.UpdateInfoData(args[1] as MountSoulData);
        }

		else if(type == TrainPageView.UpdateType.UpdateMaterail)
		{
			mountInfoView.UpdateMaterail();
		}

        return true;
    }
}
