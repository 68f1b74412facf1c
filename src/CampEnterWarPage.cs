/*
 * One enter button whose action depends on which flag the page's opener set. Flags are checked in
 * a fixed order: cross-server battle, encounter, monster attack, boss home, eat chicken, manor
 * transfer. Only the first set flag is acted on and cleared. With no flag set, a camp-war join
 * request is sent. Every branch then closes CampWarPanel. OnDisable clears all flags, so a choice
 * does not carry over to the next opening.
 */
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

public class CampEnterWarPage : MonoBehaviour
{

    public UIButton btnEnter = null;

    public bool _isEncounter = false;
    
    public bool _isCrossServiceBattle = false;

    public bool _isMonsterAtteck = false;

    public bool _isEatChincken = false;

    public bool _isBossHome = false;

    public bool _isManorTransfor = false;

    void Start()
    {
        // Wires the click handler once when the component starts.
        Pool.GetComponent<UIEventListener>(btnEnter).onClick = OnClickbbtnEnter;
    }
    void OnDisable()
    {
        _isEncounter = false;
        _isCrossServiceBattle = false;
        _isMonsterAtteck = false;
        _isEatChincken = false;
        _isBossHome = false;
        _isManorTransfor = false;
    }
    void OnClickbbtnEnter(GameObject go)
    {
        if (_isCrossServiceBattle == true)
        {
            Facade.Instance.SendNotification(CrossServiceBatlleCommand.NAME, null, "ENTER_BATTLE_REQ");
            _isCrossServiceBattle = false;
        }
        else if (_isEncounter == true)
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/FloorPanel", true, "4", 0, null, 100, false);
            _isEncounter = false;
        }
        else if (_isMonsterAtteck)
        {
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, "MONSTATR_ATTACK_SCENCE_REQ");
            _isMonsterAtteck = false;
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Dungeons/BossShowPanel");
        }
        else if (_isBossHome == true)
        {
            int maxChpatermap = ManagerTemplate<DungeonsManager>.instance.GetMaxChpaterFunEx(3);
            // The dungeon panel gets an argument of the form "<chapter>#13", where the chapter
            // comes from GetMaxChpaterFunEx(3).
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonsPanel", true, maxChpatermap.ToString() + "#" + 13, 0, null, 100, false);
            _isBossHome = false;
        }
        else if (_isEatChincken == true)
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ExcitingAct/ExcitingActPanel", true, "3", 0, null, 100, false);
            _isEatChincken = false;

        }
        else if (_isManorTransfor == true)
        {
            ProtocolManager.instance.SendMessage(CommandCode.GUILD_MANOR_BOX_TRANSFER_REQ, null);
            _isManorTransfor = false;
        }
        else
        {
            // Default path: no flag is set, so there is none to clear.
            Facade.Instance.SendNotification(CampWarCommand.NAME, null, "CAMPWAR_JOIN_REQ");
        }
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/CampWar/CampWarPanel");
    }
}
