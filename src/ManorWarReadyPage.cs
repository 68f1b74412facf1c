/*
 * The enter button closes the manor war ready panel, then tells the guild command to move the
 * player into the guild area.
 */
using UnityEngine;

public class ManorWarReadyPage : MonoBehaviour
{
    public UIButton btnEnter;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnEnter).onClick = OnClickbbtnEnter;
    }

    private void OnClickbbtnEnter(GameObject go)
    {
        UIManager.instance.CloseUIPanel("UI/Prefab/Guild/ManorWarReadyPanel", true);
        PureMVC.Patterns.Facade.Instance.SendNotification(GuildCommand.NAME, null, "GOTO_GUILD_AREA");
    }
}
