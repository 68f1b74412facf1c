/*
 * One row of the boss search list. setInfo fills the labels from a BossSearchData and shows a
 * placeholder status. updateInfo asks DungeonsManager for the kill state, and a click forwards the
 * row to SearchBossPlane.
 */
using Config;
using PrireLin.Managers;
using UnityEngine;

public class SearchBossBt : MonoBehaviour
{
	public SearchBossPlane nSbp;

	public UILabel nBossName;
	public UILabel nBossLv;
	public UILabel nTime;
	public UILabel nSta;
	public UILabel nPosDec;

	public BossSearchData nBossSearchData;

	public GameObject mMask;

	public void updateInfo()
	{
		int killTime = 0;
		// When isKillBoss returns false the red status text is shown, otherwise the green one;
		// killTime is not used.
		if(!DungeonsManager.instance.isKillBoss(nBossSearchData.sceneId, nBossSearchData.bossType, out killTime))
		{
            nSta.text = "[ff0000]已击杀";
        }
        else
        {
	 		nSta.text = "[44fd6c]未击杀";
        }
	}

	public void setInfo(BossSearchData bsd, int key)
	{
		nBossSearchData = bsd;
		nBossName.text = bsd.bossName;
		nBossLv.text = bsd.bossLeve;
		nTime.text = bsd.bossTime;
		nPosDec.text = bsd.bossDec;
		nSta.text = "更新中";
		// The mask shows on even keys (0, 2, 4 …), giving alternating row shading.
		mMask.gameObject.SetActive((key%2)==0);
	}

	public void OnClick()
	{
		nSbp.ClickSeachBt(this);
	}
}
