/*
 * Represents one toggleable currency-cost row on the refresh panel. SetInfo stores the cost and
 * shows it with affordability, and it records a refresh type, 0 for coin and 1 for gold, that the
 * panel sends with its request. Toggle changes update isActive, and ROLE_PROPERTY events recompute
 * affordability while the row is enabled.
 */
using UnityEngine;

public class RareWeaponRefreshModeItem : MonoBehaviour
{
    public ClonePrefab nCurrencyMoney;
    public UIToggle nTogglebt;
    /// <summary>
    /// Mirrors the toggle state; the refresh panel uses it to find the chosen row.
    /// </summary>
    public bool isActive;
    /// <summary>
    /// True when the player's amount of this currency covers the stored cost.
    /// </summary>
    public bool isCanRefrsh;
    public byte nYustype;
    int _costmoney;
    string _costtype = string.Empty;
    Config.GodEquipCurrency _cfg;
    CurrencyParam curp;
    private CurrencyOption currencyView
    {
        get
        {
            // Fetches the currency view from the clone prefab on each access.
            return nCurrencyMoney.GetObject<CurrencyOption>(true);
        }
    }
    // Use this for initialization
    void Start()
    {
        if (nTogglebt !=null)
        {
            // Toggle changes route to ClickMe, which keeps isActive in step with the toggle.
            EventDelegate.Add(nTogglebt.onChange, ClickMe);
        }
}
    void OnEnable()
    {
        PrireLin.Managers.EventManager.instance.AddEventListener(PlayerManager.instance, "ROLE_PROPERTY", _MoneyChange);  
    }

    void OnDisable()
    {
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PlayerManager.instance, "ROLE_PROPERTY", _MoneyChange);
    }

    void _MoneyChange(params object[] args)
    {
        // Does nothing until SetInfo has stored a config and created a currency parameter.
        if (_cfg != null&&curp != null)
        {
            int count = PlayerManager.instance.GetPlayerMoney(_cfg.type);
            curp.isInvalid = count >= _cfg.num;
            isCanRefrsh = count >= _cfg.num; 
            currencyView.Init(curp);
        }
    }

    void ClickMe()
    {
        // Ignores toggle changes before SetInfo has set a cost type.
        if (_costtype == string.Empty)
        {
            return;
        }
        isActive = nTogglebt.value;
        int count =  PlayerManager.instance.GetPlayerMoney(_costtype);
        // Builds a fresh display parameter from the stored type and cost, and sets isInvalid to
        // whether the player can afford that cost.
        curp = CurrencyParam.Create(_costtype, _costmoney);
        curp.isInvalid = count >= _costmoney;
        currencyView.Init(curp);
    }

    public void SetInfo(Config.GodEquipCurrency cfg)
    {
        if (cfg != null)
        {        
            _cfg = cfg;
            int count = PlayerManager.instance.GetPlayerMoney(cfg.type);
            // Only the "coin" and "gold" types create a new currency parameter; other types keep
            // whatever parameter was stored before.
            switch (cfg.type)
            {
                case "coin":
                    curp = CurrencyParam.Create("coin", cfg.num);
                    break;
                case "gold":
                    curp = CurrencyParam.Create(cfg.type, cfg.num);
                    break;
                default:
                    break;
            }
            _costmoney = cfg.num;
            _costtype = cfg.type;
            // Here isInvalid is set true when the player holds at least cfg.num of this currency;
            // for example, holding 80 against a cost of 100 gives false.
            curp.isInvalid = count >= cfg.num;
            isCanRefrsh = count >= cfg.num;
            currencyView.Init(curp);
            // Setting the toggle to the stored isActive keeps the visual state and the flag in
            // agreement after each refresh.
            nTogglebt.value = isActive;
            switch (cfg.type)
            {
                case "coin":
                    nYustype = 0;
                    break;
                case "gold":
                    nYustype = 1;
                    break;
                default:
                    break;
            }
        }
    }

}
