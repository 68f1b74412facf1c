/*
 * Each frame shows the fight target selected in FightManager: name, level, HP bar and HP percent.
 * While the boss bar object is active in the hierarchy, the target is also passed to a
 * BossHPBarView. Clicking the portrait requests info only for player targets, and the close button
 * clears the current target.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;

public class TargetInfoView : MonoBehaviour {
	public  GameObject bossHealthBar;
    public  UILabel bossHealthBarAmount;
    public  UISprite bossIcon;
    public  UISlider BossHealthBardSlider;
    public  UISlider BossMidHealthSlider;
    public  UILabel bossName;
    public  UILabel bossLevel;
    public  UILabel txtDropoutPlayer;
    public float delayTime;

    public UILabel txtTargetName;
    public UILabel txtTargetLV;
    public UISlider barTargetHP;
    public UILabel txtTargetHP;
    public List<Color> bossBarColors;
    public  UIButton btnOtherPlayerICON;
    public UIButton btnClose; 

    GameObject myTarget;   
    long lastId = 0;
    int state = 0;
    public float missTime = 0.2f;
    int cachedCurHp = int.MaxValue;

    public BossHPBarView BossHpHandle;
	// Use this for initialization
	void Start () {
        Pool.GetComponent<UIEventListener>(btnOtherPlayerICON).onClick = OnClickbtnOtherPlayerICON;
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClose;
	}


    void OnClickbtnOtherPlayerICON(GameObject go)
    {
        GameObject target = ManagerTemplate<FightManager>.instance.selectedTarget;
        PlayerVO data = target.GetComponent<PlayerVO>();
        if (data.type == PlayerData.PlayerType.Player)
        {
            ManagerTemplate<PlayerManager>.instance.ReqOtherPlayerInfo(data.playerID);
        }
    }

    void OnClose(GameObject go)
    {
        // Clearing the selection in FightManager stops Update from refreshing these widgets.
        // cachedCurHp is reset to its starting value.
        ManagerTemplate<FightManager>.instance.cleanCurTarget();
        cachedCurHp = int.MaxValue;
    }

	// Update is called once per frame
	void Update () {

        #region normal
        GameObject target = ManagerTemplate<FightManager>.instance.selectedTarget;
        if (target != null)
        {
            PlayerVO data = target.GetComponent<PlayerVO>();
            if (myTarget != target)
            {
                myTarget = target;
            }
            // Mount targets show the pet name from PetManager in place of a nickname.
            txtTargetName.text = data.type != PlayerData.PlayerType.Mount ? data.nickName : ManagerTemplate<PetManager>.instance.GetPetData().petName;
            txtTargetLV.text = "Lv" + data.level;
            // For example, 750 of 1000 HP gives 0.75 and the text "75%". The int cast truncates,
            // so 0.999 shows 99%.
            barTargetHP.value = (float)data.curHP / (float)data.maxHP;
            txtTargetHP.text = ((int)(100 * barTargetHP.value) + "%");
            bossBarShow(data);
        }
        #endregion
    }

    public void bossBarShow(PlayerVO data)
    {
        // The boss bar is updated only while its object is active in the hierarchy.
        if (bossHealthBar.activeInHierarchy)
        {
            setBossBar(data);            
        }
    }

    public void setBossBar(PlayerVO data)
    {
        BossHpHandle.UpdateBossBar(data);
    }
}
