/*
 * Pop-up that shows the hero's level when it initialises and closes itself 1.2 seconds later.
 */
using UnityEngine;

public class LevelUpPopView : Panel {

    public UILabel TxtLv;

    protected override void _Init()
    {
    
        TxtLv.text = PlayerManager.heroVO.level.ToString();
        // Invoke finds the method by its name, so this string must match OnClosePanel.
        Invoke("OnClosePanel", 1.2f);
    }

    void OnClosePanel()
    {

        ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
    }
}
