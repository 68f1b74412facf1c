using UnityEngine;
using Config;

/// <summary>
/// Data the login scenes need before the game's config bundle is loaded: the local resource
/// table (LocalResourceCfgTbl, shipped under Resources by its type name) that the character
/// models read their part resources from.
/// </summary>
public class LoginDataManager : ManagerTemplate<LoginDataManager>
{
    private LocalResourceCfgTbl localResTbl;

    /// <summary>
    /// The row with this id; null when the table or the row is missing.
    /// </summary>
    public LocalResourceCfg getLocalResCfg(int id)
    {
        if (localResTbl == null)
        {
            localResTbl = Resources.Load<LocalResourceCfgTbl>(typeof(LocalResourceCfgTbl).Name);
            if (localResTbl == null || localResTbl.data == null)
            {
                localResTbl = null;
                return null;
            }
        }
        return localResTbl.data.Find(e => e.id == id);
    }
}
