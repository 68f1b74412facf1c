/*
 * One card in the encounter list. ShowInfo fills the card from an AdventureInfo with the owner's
 * level, head texture, name and VIP, and the boss's HP, level, name and background. It also stores
 * the adventure id, the owner id and the remaining time. Update counts that time down once per
 * second and disables the Go button when it reaches zero. Clicking the owner's portrait asks for
 * their profile, unless it is the local player, and Go sends the enter request and closes the
 * floor panel.
 */
using UnityEngine;
using NetProtocol;
using Config;
using PureMVC.Patterns;


public class EncounterItem : MonoBehaviour
{
    public UILabel nTime;
    public UILabel nBossBlood;
    public UILabel nBossLV;
    public UILabel nBossName;
    public UITexture nBossBg;
    public UISlider nBossSlider;
    public UILabel nHeroName;
    public UILabel nHeroLV;
    public UILabel nHeroVIP;
    public GameObject nMaskVip;
    public UIButton nPlayer;
    public UITexture nPlayerTex;
    public UIButton nGo;

    private long mScenceID;
    private long mPlayerID;
    private float mSec;
    private Cfgadventure advcfg;
    /// <summary>
    /// Seconds left on the card; until ShowInfo sets it, the countdown runs from this initial
    /// value.
    /// </summary>
    private double mTimeinfo = 1000;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(nGo).onClick = OnClickbtnGo;
        Pool.GetComponent<UIEventListener>(nPlayer).onClick = OnClickbtnChat;
    }

    void OnClickbtnChat(GameObject go)
    {
        // Clicking one's own portrait is ignored.
        if (PlayerManager.me.id == mPlayerID) return;

        ManagerTemplate<PlayerManager>.instance.ReqOtherPlayerInfo(mPlayerID);
    }
    void OnClickbtnGo(GameObject go)
    {
        EnterAdventureReq nreq = new EnterAdventureReq();
        nreq.adven_id = mScenceID;
        nreq.player_id = mPlayerID;

        Facade.Instance.SendNotification(DungeonsCommand.NAME, nreq, "ENCOUNTER_ENTER_REQ");
        // The floor panel is closed by its prefab path once the enter request is sent.
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Dungeons/FloorPanel");
    }

    Texture GetTexture(string name)
    {
        Texture texture = Pool.GetPrefab("UI/Texture/Login/" + name) as Texture;
        return texture;
    }

    public void ShowInfo(AdventureInfo ad)
    {
        if (ad == null) return;

        advcfg = ManagerTemplate<DungeonsManager>.instance.GetEncounterTemplate(ad.boss_info.cfg_boss_id);
        Config.MonData mon = ManagerTemplate<MonsterManager>.instance.getMonsterByMonID(ad.boss_info.cfg_boss_id);

        mPlayerID = ad.player_info.id;
        mScenceID = ad.id;

        nHeroLV.text = ad.player_info.level.ToString();
        // Head texture name joins career and sex digits, e.g. career 2 and sex 1 give "HEAD_21".
        nPlayerTex.mainTexture = GetTexture("HEAD_" + ad.player_info.career.ToString() + ad.player_info.sex.ToString());
        nHeroName.text = ad.player_info.name.ToString();
        // A vip value of 98 shows nMaskVip and leaves nHeroVIP untouched; any other value is
        // written to the label.
        if (ad.player_info.vip == 98)
        {
            nMaskVip.SetActive(true);
        }
        else
        {
            nMaskVip.SetActive(false);
            nHeroVIP.text = ad.player_info.vip.ToString();
        }

        nBossBlood.text = ad.boss_info.cur_hp.ToString();

        mTimeinfo = ad.time;
        nTime.text = TimeManager.TimeFormat_Full(ad.time);

        // Float division gives the fill fraction, e.g. 250 of 1000 HP gives 0.25.
        nBossSlider.value = (float)ad.boss_info.cur_hp / (float)ad.boss_info.max_hp;

        string path = "UI/Texture/Login/" + advcfg.bossResource;
        // The boss background loads through Resources from the same folder GetTexture uses through
        // Pool.
        Texture text = Resources.Load(path) as Texture;
        nBossBg.mainTexture = text;
        nBossLV.text = "Lv:" + mon.lv.ToString();
        nBossName.text = mon.name;
    }

    void Update()
    {
        if (mTimeinfo > 0)
        {
            nGo.isEnabled = true;
            // Frame times build up in mSec, and the whole amount is subtracted once it passes one
            // second, so the countdown doesn't drift with the frame rate.
            mSec += Time.deltaTime;
            if (mSec > 1f)
            {
                mTimeinfo -= mSec;
                nTime.text = TimeManager.TimeFormat_Full(mTimeinfo);
                mSec = 0;
            }
        }
        else
        {
            nTime.text = TimeManager.TimeFormat_Full(0);
            nGo.isEnabled = false;
        }
    }

}
