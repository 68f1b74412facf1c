/*
 * Keeps the target UI in step with the fight manager's selected avatar, polling ten times a second
 * from Start. Each tick marks the selected avatar's view with its target effect and remembers it
 * by player id, so a switch can clear the previous view's effect. It then picks the panel by type:
 * players and mounts get TargetInfoView, monsters go through setBossBar to the boss bar, and other
 * types get neither. Whenever the boss bar is hidden, ANI_RES_LOAD_COMP is dispatched with the
 * info view's boss id.
 */
using UnityEngine;
using PrireLin.Managers;

public class TargetWatcher : MonoBehaviour
{

    public GameObject bossHealthBar;
    public GameObject TargetInfoView;
    public TargetInfoView infoView;
    
    GameObject myPlayer;
    
    long lastTargetId = 0;
    PlayerView lastTargetView = null;


    void Start()
    {
        InvokeRepeating("UpdateTargetView", 0.1f, 0.1f);
    }
    void UpdateTargetView()
    {
        MapAvatarData vo = ManagerTemplate<FightManager>.instance.selectedAvatar;
        if (null != vo && vo.PlayerView != null)
        {
            PlayerVO dto = vo.PlayerVO;
            // This is checked every tick, so the effect comes back on the current target if it
            // gets turned off.
            if (!vo.PlayerView.IsShowTargetEffect)
            {
                vo.PlayerView.ShowTargetEffect(true);
                vo.PlayerView.UpdateBlood(false);
            }
            // Only a change of selected id runs the switch logic. A new id clears the old view
            // first, so only one view carries the effect.
            if (lastTargetId != dto.playerID)
            {
                if (lastTargetView != null)
                {
                    lastTargetView.ShowTargetEffect(false);
                    lastTargetView.UpdateBlood(false);
                    lastTargetView = null;
                }

                lastTargetId = dto.playerID;
                lastTargetView = vo.PlayerView;
                lastTargetView.UpdateBlood(false);
                if (dto.type == PlayerData.PlayerType.Player || dto.type == PlayerData.PlayerType.Mount)
                {
                    // The info view is not opened in the KingPK scene, and it is left alone if it
                    // is already active.
                    if (!TargetInfoView.activeInHierarchy&&!MapSceneManager.IsInKingPKScene )
                    {
                        TargetInfoView.SetActive(true);
                    }
                    bossHealthBar.SetActive(false);
                    EventManager.instance.DispatchEvent(EventManager.instance, "ANI_RES_LOAD_COMP", infoView.BossHpHandle.bossId, true);
                }
                if (dto.type == PlayerData.PlayerType.Monster)
                {
                    setBossBar(dto);
                    TargetInfoView.SetActive(false);
                }
                // Types that are not monster, player or mount hide both panels.
                if(dto.type != PlayerData.PlayerType.Monster && dto.type != PlayerData.PlayerType.Player && dto.type != PlayerData.PlayerType.Mount)
                {
                    if(TargetInfoView.activeInHierarchy)
                    {
                        TargetInfoView.SetActive(false);
                    }

                    bossHealthBar.SetActive(false);
                    EventManager.instance.DispatchEvent(EventManager.instance, "ANI_RES_LOAD_COMP", infoView.BossHpHandle.bossId, true);
                }
            }
            else
            {
                // When the target is the same as last tick, a monster re-runs setBossBar every
                // tick. Any other type hides the boss bar and dispatches the event again every
                // tick.
                if (dto.type == PlayerData.PlayerType.Monster)
                {
                    setBossBar(dto);
                    TargetInfoView.SetActive(false);
                    
                }
                else
                {
                    
                    bossHealthBar.SetActive(false);
                    EventManager.instance.DispatchEvent(EventManager.instance, "ANI_RES_LOAD_COMP", infoView.BossHpHandle.bossId, true);
                }
            }
        }
        else
        {
            if (bossHealthBar.activeInHierarchy)
            {
                bossHealthBar.SetActive(false);
                EventManager.instance.DispatchEvent(EventManager.instance, "ANI_RES_LOAD_COMP", infoView.BossHpHandle.bossId, true);
            }
            // Tracking is reset only here, while the info view is showing.
            if (TargetInfoView.activeInHierarchy)
            {
                TargetInfoView.SetActive(false);
                if (lastTargetView != null)
                {
                    lastTargetView.ShowTargetEffect(false);
                    lastTargetView.UpdateBlood(false);
                }
                lastTargetView = null;
                lastTargetId = 0;
            }
        }
    }
    void setBossBar(PlayerVO targetData)
    { 
        // Only monsters whose config type is MON_TYPE_BOSS get the boss bar. A missing config or
        // any other type hides it.
        Config.MonData cfg = ManagerTemplate<MonsterManager>.instance.getMonsterByIndex(targetData.ConfigID);
        if (cfg != null && cfg.type == Config.ConfigGroup.MON_TYPE_BOSS)
        {
            infoView.setBossBar(targetData);
        }
        else
        { 
            bossHealthBar.SetActive(false);
            EventManager.instance.DispatchEvent(EventManager.instance, "ANI_RES_LOAD_COMP", infoView.BossHpHandle.bossId, true);
        }
    }
}
