/*
 * Drives one guild skill row, showing the learnt level, name, description, needed guild level,
 * learn button and cost. UpdateContent(id) reads the learnt level from GuildManager, resolves the
 * current and next level configs, and then refreshes each part. When there is no next level, the
 * learn button, guild level and cost are hidden. The learn button sends a learn request for the
 * row's skill when _canLearn allows it.
 */
using PrireLin.Managers;
using UnityEngine;

public class GuildSkillUnit : MonoBehaviour
{
    public UISprite iconImg;

    public UILabel nameTxt;

    public UILabel descTxt;

    public UILabel needGuildLevelTitleTxt;

    public UILabel needGuildLevelTxt;

    public UIButton learnBtn;

    public ClonePrefab currencyClone;

    public UILabel currencyNumTxt;

    /// <summary>
    /// Config for the level on display; it is used as level 1 when nothing has been learnt yet.
    /// </summary>
    private Config.GuildSkill _config;

    /// <summary>
    /// Config for the next level to learn. It is null at max level, and every "next" part of the
    /// row is hidden in that case.
    /// </summary>
    private Config.GuildSkill _nextConfig;

    private short _nowLevel;

    /// <summary>
    /// Refreshed from CanLearnGuildSkill each time the learn button is updated, and it guards the
    /// click handler as well as the button state.
    /// </summary>
    private bool _canLearn = true;

    public GuildSkillUnit()
    {
    }

    private void Start()
    {
        Pool.GetComponent<UIEventListener>(this.learnBtn).onClick += this._OnClickLearnBtn;
    }

    private void Dispose()
    {
        Pool.GetComponent<UIEventListener>(this.learnBtn).onClick -= this._OnClickLearnBtn;
    }

    private void _OnClickLearnBtn(GameObject go)
    {
        if (this._canLearn)
        {
            int protocol = 40076;
            NetProtocol.GuildLearnSkillReq guildLearnSkillReq = new NetProtocol.GuildLearnSkillReq();
            // The request carries the skill id from the shown config, narrowed to short.
            guildLearnSkillReq.id = (short)this._config.id;
            ProtocolManager.Send(protocol, guildLearnSkillReq);
        }
    }

    public void UpdateContent()
    {
        // Needs _config set by an earlier UpdateContent(id) call; it re-reads the level, so it can
        // pick up a newly learnt level.
        this.UpdateContent(this._config.id);
    }

    public void UpdateContent(short id)
    {
        this._nowLevel = ManagerTemplate<GuildManager>.instance.GetLearntGuildSkillLevel(id);
        this._InitConfig(id);
        // If no config exists for this id, the row keeps whatever it showed before.
        if (this._config == null)
        {
            return;
        }
        this._UpdateIcon();
        this._UpdateName();
        this._UpdateDesc();
        this._UpdateNeedGuildLevel();
        this._UpdateLearnBtn();
        this.UpdateNeedCurrency();
    }

    public void UpdateContent(int id)
    {
        this.UpdateContent((short)id);
    }

    private void _UpdateIcon()
    {
        this.iconImg.spriteName = this._config.icon;
    }

    private void _UpdateName()
    {
        // The shown level is the learnt one, so an unlearnt skill reads "  Lv0".
        string str = "  Lv" + this._nowLevel;
        string str2 = string.Empty;
        // A player level warning is added only when the next level needs a higher player level
        // than the player has.
        if (this._nextConfig != null && this._nextConfig.playerLv > PlayerManager.me.lv)
        {
            str2 = string.Concat(new object[]
			{
				ColorConst.colorString07,
				"（需要玩家等级Lv",
				this._nextConfig.playerLv,
				"）[-]"
			});
        }
        this.nameTxt.text = this._config.name + str + str2;
    }

    private void _UpdateDesc()
    {
        // Flat attribute values come first and percent attribute values after them, in that order,
        // as format arguments. For example, attr 100 and perAttr 5 give ["100", "5"].
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        for (int i = 0; i < this._config.attrs.attr.Count; i++)
        {
            list.Add(this._config.attrs.attr[i].propertyValue.ToString());
        }
        for (int j = 0; j < this._config.attrs.perAttr.Count; j++)
        {
            list.Add(this._config.attrs.perAttr[j].propertyValue.ToString());
        }
        this.descTxt.text = OTManager.instance.Format(this._config.desc, list.ToArray());
    }

    private void _UpdateNeedGuildLevel()
    {
        if (this._nextConfig == null)
        {
            this.needGuildLevelTxt.gameObject.SetActive(false);
            this.needGuildLevelTitleTxt.gameObject.SetActive(false);
            return;
        }
        // Colour colorString05 is used when the guild level meets the next level's need, and
        // colorString07 otherwise.
        string str = (ManagerTemplate<GuildManager>.instance.GetGuildLevel() >= this._nextConfig.guildLv) ? ColorConst.colorString05 : ColorConst.colorString07;
        this.needGuildLevelTxt.text = string.Concat(new object[]
		{
			str,
			"公会等级",
			this._nextConfig.guildLv,
			"级[-]"
		});
        this.needGuildLevelTxt.gameObject.SetActive(true);
        this.needGuildLevelTitleTxt.gameObject.SetActive(true);
    }

    private void _UpdateLearnBtn()
    {
        if (this._nextConfig == null)
        {
            this.learnBtn.gameObject.SetActive(false);
            return;
        }
        this.learnBtn.gameObject.SetActive(true);
        // Learn rules are checked against the next level's config, which is level 1 when nothing
        // has been learnt yet.
        this._canLearn = ManagerTemplate<GuildManager>.instance.CanLearnGuildSkill(this._nextConfig);
        this.learnBtn.isEnabled = this._canLearn;
    }

    public void UpdateNeedCurrency()
    {
        if (this._nextConfig == null)
        {
            this.currencyClone.gameObject.SetActive(false);
            this.currencyNumTxt.gameObject.SetActive(false);
            return;
        }
        // Only the first cost entry is shown and checked. For example, a balance of 80 against a
        // cost of 100 picks colorString07.
        int playerMoney = ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(this._nextConfig.curs[0].type);
        string str;
        if (playerMoney >= this._nextConfig.curs[0].num)
        {
            str = ColorConst.colorString05;
        }
        else
        {
            str = ColorConst.colorString07;
        }
        CurrencyParam param = CurrencyParam.Create(this._nextConfig.curs[0].type, this._nextConfig.curs[0].num);
        param.showPrice = false;
        // The cost icon is set up through CurrencyOption with the price display turned off, and
        // the amount goes in the separate label below.
        this.currencyClone.instance.GetComponent<CurrencyOption>().Init(param, false, false, false);
        this.currencyNumTxt.text = string.Concat(new object[]
		{
			ColorConst.colorStringA,
			"：[-]",
			str,
			this._nextConfig.curs[0].num,
			"[-]"
		});
        this.currencyClone.gameObject.SetActive(true);
        this.currencyNumTxt.gameObject.SetActive(true);
    }

    private void _InitConfig(short id)
    {
        // Learnt level n gives config n and next n+1, which is null past the last level. Level 0
        // gives level 1 for both, so the row shows level 1 and offers to learn it.
        if (this._nowLevel > 0)
        {
            this._config = ManagerTemplate<GuildManager>.instance.GetGuildSkillConfig(id, this._nowLevel);
            this._nextConfig = ManagerTemplate<GuildManager>.instance.GetGuildSkillConfig(id, this._nowLevel + 1);
        }
        else
        {
            this._config = ManagerTemplate<GuildManager>.instance.GetGuildSkillConfig(id, 1);
            this._nextConfig = this._config;
        }
    }
}
