/*
 * Keeps the latest rank response from the server and builds display text from it. Init registers
 * _GetRandkPower for RANK_POWER_RESP. Every response replaces nRandkPowerData, and a first-page
 * CHONGLOU response also becomes nChongLouData and rebuilds nMyPaiHan and nChongLouPaiHang.
 * BILLBOARD_REFRESH is then sent so views can reread these fields, and ShowPaiHan looks up one
 * entry of nChongLouData by index.
 */
using PureMVC.Interfaces;
using PrireLin.Interfaces;
using NetProtocol;
using PureMVC.Patterns;
using PrireLin.Managers;


public class BillboardManager
{
    public RankPowerResp nRandkPowerData;//总战力排行数据
    private RankPowerResp nChongLouData;//冲楼排行数据
    /// <summary>
    /// 冲楼排行
    /// </summary>
    public string nChongLouPaiHang = string.Empty;
    /// <summary>
    /// 我的排行
    /// </summary>
    public string nMyPaiHan = string.Empty;

    /// <summary>
    /// Created with the class, so instance is never null, but Init must be called before any
    /// response fills the fields.
    /// </summary>
    private static BillboardManager _instance = new BillboardManager();
    public static BillboardManager instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        ProtocolManager.instance.AddProtocolListent((int)OpCode.RANK_POWER_RESP, _GetRandkPower);
    }

    /// <summary>
    /// 查看角色信息
    /// </summary>
    /// <param name="index"></param>
    public void ShowPaiHan(int index)
    {
        // Expects a CHONGLOU first page to have arrived, since only that sets nChongLouData; an
        // index past the list sends nothing.
        if (nChongLouData.lists.Length > index)
        {
            Facade.Instance.SendNotification("CHECKPLAYER_REQ_TARGET_DATA",
                                              nChongLouData.lists[index].id);
        }
    }

    #region 回调
    /// <summary>
    /// 获取总战力数据
    /// </summary>
    /// <param name="args"></param>
    private void _GetRandkPower(params object[] args)
    {
        nRandkPowerData = args[1] as RankPowerResp;

        if (nRandkPowerData.type == (byte)RankPowerUtils.PAIHANG.CHONGLOU && nRandkPowerData.page == 1)
        {
            nChongLouPaiHang = string.Empty;
            nMyPaiHan = "我的排行: ";
            // A rank of 0 or above 100 shows the not-ranked text; rank 7 gives the label followed
            // by 7.
            if (nRandkPowerData.rank == 0 || nRandkPowerData.rank > 100)
            {
                nMyPaiHan += "未上榜";
            }
            else
            {
                nMyPaiHan += nRandkPowerData.rank;
            }

            nChongLouData = nRandkPowerData;

            // Always appends three newlines, so a list with one entry gives one filled line and
            // two empty ones.
            for (int i = 0; i < 3; ++i)
            {
                if (nRandkPowerData.lists.Length > i)
                {
                    nChongLouPaiHang += "[ffff00]" + (i + 1) + "[-].[u]" + nRandkPowerData.lists[i].name
                               + "(LV" + nRandkPowerData.lists[i].level + ")" + "[/u] " + nRandkPowerData.lists[i].power + "关";
                }

                nChongLouPaiHang += "\n";
            }

        }
        // Sent for every rank response, including types and pages that changed no text.
        Facade.Instance.SendNotification("BILLBOARD_REFRESH");
    }
    #endregion
}
