/*
 * Builds the boss home list from the BossHomeDataTbl config, with one cloned item per row, and
 * fills the two description labels from the first row's text. It then polls every half second
 * until DungeonsManager.nOmbc is non-null, pushes each home's boss count into its item and stops
 * polling. ShowTransPanel stores the selected index, and OpenBossHome reads that index, so a
 * selection must happen first or entry 0 is used. Entering sends a DungeonMainLineTransferBossReq
 * through DungeonsCommand.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;

public class BossHome2 : MonoBehaviour
{
    public GameObject mItemTemple;
    public UIGrid mItemGrid;

    public int nSelect = 0;

    public BossHomeTransPanel mTranPanel;
    public UILabel mDescRight;
    public UILabel mDescButtom;

    /// <summary>
    /// Kept parallel to mItemList: entry i here belongs to item i there, and UpdateBossCount walks
    /// both with the same index.
    /// </summary>
    private List<Config.CfgBossHome> mHomeInfoList = new List<Config.CfgBossHome>();
    private List<BossHomeItem> mItemList = new List<BossHomeItem>();

    void Start()
    {
        mItemTemple.gameObject.SetActive(false);

        Config.BossHomeDataTbl tbl = ConfigDataManage.getInstance().BossHomeDataTbl;
        int nCount = tbl.data.Count;

        for (int i = 0; i < nCount; i++)
        {
            Config.CfgBossHome info = tbl.data[i];
            mHomeInfoList.Add(info);
            GameObject child = NGUITools.AddChild(mItemGrid.gameObject, mItemTemple);
            child.SetActive(true);
            BossHomeItem item = child.GetComponent<BossHomeItem>();
            item.SetInfo(info);
            // The item gets its index and a back reference so it can report which entry it stands
            // for.
            item.index = i;
            item.bossHome = this;
            mItemList.Add(item);

            if (i == 0)
            {
                // Splits on the full-width semicolon. Every part except the last is added to the
                // right label with a newline, and the last part goes to the bottom label. For
                // example "A；B；C" gives right "[a3bed1]A\nB\n" and bottom "C". Text with no
                // separator leaves the right label holding only the colour tag.
                string[] desc = info.desc.Split('；');
                int nNum = desc.Length;

                mDescRight.text = "[a3bed1]";

                int j = 0;
                for (j = 0; j < nNum - 1; j++)
                {
                    mDescRight.text += desc[j] + "\n";
                }

                mDescButtom.text = desc[j];
            }
        }
        mItemGrid.Reposition();

        // First poll runs after 1 second, then every 0.5 seconds until UpdateBossCount cancels it.
        InvokeRepeating("UpdateBossCount", 1f, 0.5f);
    }

    void OnEnable()
    {
        // The count request goes out with a null body, and polling restarts each time the view is
        // enabled so counts are refreshed.
        ProtocolManager.instance.SendMessage(CommandCode.OUTDOOR_MAP_BOSS_COUNT_REQ, null);
        InvokeRepeating("UpdateBossCount", 1f, 0.5f);
        BossHomeLogic.UpdateBossHomeRedPoint();
    }

    public void UpdateBossCount()
    {
        var nResp = ManagerTemplate<DungeonsManager>.instance.nOmbc;

        // While no response has arrived, nothing is updated and the repeating call keeps running.
        if (nResp != null)
        {
            int nCount = mHomeInfoList.Count;

            for (int i = 0; i < nCount; i++)
            {
                Config.CfgBossHome info = mHomeInfoList[i];
                BossHomeItem item = mItemList[i];

                int nBossCount = BossHomeLogic.GetBossCount(info.scene);
                item.SetBossCount(nBossCount);
            }

            // CancelInvoke by name stops every pending repeat of UpdateBossCount on this
            // behaviour.
            CancelInvoke("UpdateBossCount");
        }
    }

    public void ShowTransPanel(int index)
    {
        mTranPanel.Show(mHomeInfoList[index], this);
        nSelect = index;
    }

    public void OpenBossHome()
    {
        if (!BossHomeLogic.CanEnterBossHome(mHomeInfoList[nSelect]))
        {
            return;
        }

        var req = new DungeonMainLineTransferBossReq();
        // The config id is narrowed to short for the request's chapter field.
        req.chapter = (short)mHomeInfoList[nSelect].id;
        PureMVC.Patterns.Facade.Instance.SendNotification(DungeonsCommand.NAME, req, DungeonsNotes.DUNGEONS_BOSSHOME_ENTER);
        // The active task id is cleared after the enter request is sent.
        ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;
    }
}
