/*
 * Lets the player name and create a guild. On enable, the level and currency requirement labels
 * turn red when the player falls short, and enoughColor otherwise. The create click checks the
 * name and the same two limits again. It then sends CREATE_GUILD with the trimmed name and
 * recycles the panel.
 */
using UnityEngine;
/// <summary>
/// 创建帮会的View
/// </summary>
public class CreatGuildView : Panel
{

    public UILabel txtGuildName;
    public UILabel txtGuildLvLimit;
    public UILabel txtGuildCoinLimit;
    public UILabel txtGuildItemLimit;
    public UIInput txtNameInput;
    public UIButton BtnClose;
    public UIButton BtnCreate;
    public Color enoughColor;
    string DefaultName ;
    void Awake()
    {
        Pool.GetComponent<UIEventListener>(BtnClose).onClick = OnClickClose;
        Pool.GetComponent<UIEventListener>(BtnCreate).onClick = OnClickCreate;
        // The label's starting text is saved as the placeholder, so a name left unchanged is
        // rejected on create.
        DefaultName = txtGuildName.text;
    }
    protected override void _OnEnable()
    {
        base._OnEnable();
        if (PlayerManager.me.lv < 20)
        {
            txtGuildLvLimit.text = "20级";
            txtGuildLvLimit.color = Color.red;
        }
        else {
            txtGuildLvLimit.text = "20级";
            txtGuildLvLimit.color = enoughColor; 
        }
        if (PlayerManager.me.gold < 100)
        {
            txtGuildCoinLimit.text = "100钻石";
            txtGuildCoinLimit.color = Color.red;
        }
        else
        {
            txtGuildCoinLimit.text = "100钻石";
            txtGuildCoinLimit.color = enoughColor;  
        }
    }

    void OnClickCreate(GameObject go)
    {
        // The text is trimmed in place before any check. "  a " becomes "a" and then fails the
        // two-character minimum.
        txtGuildName.text = txtGuildName.text.Trim();
        if (txtGuildName.text == DefaultName || txtGuildName.text.Length < 2)
        {
            TipsManager.ShowTip(2107);
            return;
        }
        if (txtGuildName.text.Length < 2) { TipsManager.ShowTip(2107); return; }
        // A name that IsPeopleWord rejects gets its own tip, before the level and currency checks.
        if (!SpecialManager.instance.IsPeopleWord(txtGuildName.text))
        {
            TipsManager.ShowOTTip("guild_name_special_word");
            return;
        }
        if (PlayerManager.me.lv < 20) {
            TipsManager.ShowOTTip("creat_guild_less_lv");
            return;
        }
        if (PlayerManager.me.gold < 100)
        {
            TipsManager.ShowOTTip("creat_guild_less_coin");
            return;
        }
        
        // The name goes as the notification body, with CREATE_GUILD as its type. The panel closes
        // at once without waiting for the server reply.
        PureMVC.Patterns.Facade.Instance.SendNotification(GuildCommand.NAME, txtGuildName.text, GuildNotes.CREATE_GUILD);
        OnClickClose(null);
    }
    void OnClickClose(GameObject go)
    {
        Pool.Recycle(gameObject, false);
    }
}
