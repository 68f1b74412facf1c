/*
 * Holds the PK mode UI pieces: a counter badge, a scene type carrying a spawn point, and the view
 * that swaps the mode icon and shows a tip when the manager's mode changes. PKModeShowCounter
 * creates the counter badge from the pool the first time and activates it when it is inactive.
 * PKCounterView.Update then hides it on any frame where its combat conditions fail.
 */
using UnityEngine;
using PrireLin.Managers;

public class PKCounterView : MonoBehaviour
{
    void Update()
    {
        // The badge stays visible only while there are enemies, a hit has been recorded (-1 means
        // none), and that hit is under 10 seconds old on the server clock. Example: a hit at 100
        // stays visible at 109 and hides at 110.
        bool show = ManagerTemplate<FightManager>.instance.EnemyList.Count > 0 
            && ManagerTemplate<FightManager>.instance.lastBeAttackedTime != -1 
            && ManagerTemplate<TimeManager>.instance.CurServerTimeSec() - ManagerTemplate<FightManager>.instance.lastBeAttackedTime < 10
            ;

        // The badge only ever hides itself; showing it again is left to PKModeShowCounter.
        if(!show)
            base.gameObject.SetActive(show);
    }
}

public class PKModeScene : Scene
{
    public Transform birthPos;  

}

public class PKModeView : MonoBehaviour
{
    //PK状态图片
    public UISprite PKModeIcon;

    /// <summary>
    /// This starts at 0, so a current mode of 0 on the first refresh counts as unchanged and sets
    /// no icon.
    /// </summary>
    private byte mcurmode;
    private GameObject PKCounterView;
    private string PKTIPSGROUP ="PKTIPSGROUP";//组
    public void RefleshPKModeIcon()
    {
        var mode = ManagerTemplate<PKModeManager>.instance.CurrentMode;
        // The icon and tip change only on a real mode change, so repeated refreshes do not repeat
        // the tip.
        if (mcurmode != mode)
        {
            mcurmode = mode;
            switch (mcurmode)
            {
                case (int)PKModeManager.PKMode.PEACE:
                    PKModeIcon.spriteName = "ZJ_hp";
                    TipsManager.ShowTip(109);
                    break;
                case (int)PKModeManager.PKMode.GUILD:
                    PKModeIcon.spriteName = "ZJ_gh";
                    TipsManager.ShowTip(111);
                    break;

                case (int)PKModeManager.PKMode.GANDE:
                    PKModeIcon.spriteName = "ZJ_se";
                    TipsManager.ShowTip(112);
                    break;
                case (int)PKModeManager.PKMode.ALL:
                    PKModeIcon.spriteName = "ZJ_qt";
                    TipsManager.ShowTip(108);
                    break;
                default:
                    PKModeIcon.spriteName = string.Empty;
                    break;
            }
        }
    }

    public void PKModeShowCounter()
    {
        if (PKCounterView == null)
        {
            PKCounterView = Pool.Get("UI/Prefab/PKMode/btnPKCounter",this.transform);
        }

        if (!PKCounterView.activeInHierarchy)
            PKCounterView.SetActive(true);
    }
}
