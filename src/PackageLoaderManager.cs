/*
 * Finds the level-based download strategy for a given level. It then checks each resource the
 * strategy lists against VersionManager's version configuration, collecting the entries flagged
 * for update. When no strategy matches the level, the check stops at once.
 */
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using PrireLin.Managers.Helper;

public class PackageLoaderManager : ManagerTemplate<PackageLoaderManager>
{
    private PackageDownloadStrategyTbl _tpl;
    protected override void OnInit()
    {
    }

    public bool CheckLVPackageDownload(int lv)
    {
        List<VersionVO> resList = new List<VersionVO>();
        PackageDownloadStrategy stragegy = GetStrategyByLvType(lv);
        if (stragegy == null)
        {
            return false;
        }
        foreach (string fileName in stragegy.resList)
        {
            string realFileName = string.Empty;
            // Names are looked up with an "android_" prefix, so "ui" is found as "android_ui".
            realFileName = "android_";
            realFileName += fileName;
            JZLog.LogError("--------fileName-----------  " + fileName,string.Empty);
            // Files missing from the version configuration are skipped, and only entries with
            // shouldUpdate set are collected.
            if (VersionManager.instance.versionConfig.ContainsKey(realFileName))
            {
                VersionVO vo = VersionManager.instance.versionConfig[realFileName];
                if (vo.shouldUpdate)
                {
                    resList.Add(vo);
                    JZLog.LogError("--------fileName-----11------  " + fileName,string.Empty);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 根据类型查找策略
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    private PackageDownloadStrategy GetStrategyByLvType(int lv)
    {
        return _tpl.data.Find((PackageDownloadStrategy e) =>
        {
            // Only strategy type 1 rows are searched; with no match null is returned and the
            // caller skips the check.
            return (e.strategyType == 1) && (e.lv == lv);
        });
    }

    public bool CheckTaskPackageDownload(long taskId)
    {
        return false;
    }

    protected override void OnDispose()
    {
    }
}
