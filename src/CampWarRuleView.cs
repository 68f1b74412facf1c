/*
 * Closes the rule panel by prefab path, the same path CampWarHonorView opens it with.
 */
using UnityEngine;

public class CampWarRuleView : Panel
{
    public UIButton closeBtn;

    protected override void _FirstInit()
    {
        Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClickCloseBtn;
    }

    void _OnClickCloseBtn(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/CampWar/CampWarSaberRule", true);
    }
}
