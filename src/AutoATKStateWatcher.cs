/*
 * Shows itself only while FightManager.ENABLE_AUTO_ATK is on, and opens the settings panel on its
 * AutoATK page when its button is clicked.
 */
using UnityEngine;

public class AutoATKStateWatcher : MonoBehaviour
{
    //自动战斗按钮
    public UIButton BtnAutoAtkSetting;

    void Start()
    {
        OnAutoATKStateChange();

        Pool.GetComponent<UIEventListener>(BtnAutoAtkSetting).onClick = OnClickAutoAtkSetting;
    }

    private void OnClickAutoAtkSetting(GameObject go)
    {
        UIManager.instance.ShowUIPanel("UI/Prefab/Setting/SettingPanel", true, SettingPanelView.SubPage.AutoATK.ToString());
    }

    /// <summary>
    /// Reads the flag again on each call; Start calls it once to set the initial visibility.
    /// </summary>
    public void OnAutoATKStateChange(params object[] args)
    {
        gameObject.SetActive(FightManager.ENABLE_AUTO_ATK);
    }
}
