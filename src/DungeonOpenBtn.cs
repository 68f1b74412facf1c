/*
 * Shows one dungeon-challenge entry button. SetInfo stores the config row, loads its background
 * and sets its title, then calls updateInfo. updateInfo refreshes the level text, the
 * participation count and the locked or unlocked look from the player's current level and owned
 * functions.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class DungeonOpenBtn : MonoBehaviour {
	public UILabel txtTitle;
	public UILabel txtLimitLevel;
	public UILabel txtCount;
	public UITable tableTitle;
	// image
	public UITexture texBG;
	public UILabel txtDesc;
	Config.DungeonChallengecfg curCfg;

	public void SetInfo(Config.DungeonChallengecfg cfg)
	{
		// Stored first, because updateInfo and getCfgData both read curCfg.
		curCfg = cfg;
		texBG.mainTexture = Pool.GetPrefab(ResConfig.DUNGEON_CHALLENGE_BG + cfg.res1) as Texture;
		txtTitle.text = cfg.funcName;
		updateInfo();
	}

	public Config.DungeonChallengecfg getCfgData()
	{
		return curCfg;
	}

	public void updateInfo()
	{
		// 限制等级 , 人物等级不高于限制等级显示红色，否则显示绿色
		string color = PlayerManager.me.lv <= curCfg.limitLevel ? "[ff0000]" : "[20ff00]";
		txtLimitLevel.text = color + "(" + curCfg.limitLevel.ToString() + "级)" + "[-]";
		// 参加次数
		txtCount.text = !isMatchLimit() ? "0" : DungeonsManager.instance.getDungeonChallengeCountByType(curCfg.funcId).ToString();
		txtCount.gameObject.SetActive(isMatchLimit());
		// 勇士挑战提示
		txtDesc.text = !isMatchLimit() ? curCfg.limitDesc : "参与次数：";
		// Re-laid out after the label texts and the count's visibility change.
		tableTitle.Reposition();
		// 开放限制
		if (isMatchLimit())
		{
			texBG.color = Color.white;
		}
		else
		{
			texBG.color = Color.black;
		}
	}

	private bool isMatchLimit()
	{
		return PlayerManager.instance.CheckOwnFunction(curCfg.funcId);
	}
}
