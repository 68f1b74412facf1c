using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using Config;

/// <summary>
/// The mount list of the mount-soul training page: the soul configs of the player's career, one
/// per list item; the first is chosen when the page opens.
/// </summary>
public class MountListView : MonoBehaviour
{
    public List<MountListItem> MountShowList = new List<MountListItem>();

    void OnEnable()
    {
        MountsoulcfgTbl tbl = ConfigDataManage.getInstance().MountsoulcfgTbl;
        List<Mountsoulcfg> cfgs = (tbl == null || tbl.data == null) ? new List<Mountsoulcfg>()
            : tbl.data.FindAll(e => e.career == ConfigGroup.CAREER_UNLIMITED || e.career == PlayerManager.me.career);
        for (int i = 0; i < MountShowList.Count; i++)
        {
            bool show = i < cfgs.Count;
            MountShowList[i].gameObject.SetActive(show);
            if (show) MountShowList[i].SetData(cfgs[i]);
        }
        if (cfgs.Count > 0 && MountShowList.Count > 0 && MountShowList[0].btnMount != null)
        {
            // Called, not clicked: on the page's first showing the items wake after this list.
            MountShowList[0].OnClickMount(MountShowList[0].btnMount.gameObject);
        }
    }
}
