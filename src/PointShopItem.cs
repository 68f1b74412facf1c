/*
 * Drives one exchange entry of a points shop. UpdateInfo looks up the entry's config row and
 * exchange progress in LuckyRewardManager, lays out the required material icons with plus signs
 * between them and an optional point cost, shows the reward, and enables the exchange button only
 * when CheckItemState passes. CheckItemState is static so the shop list can sort entries by the
 * same rule, and the click handler checks it again before sending the exchange request.
 */
using UnityEngine;
using Config;
using NetProtocol;

public class PointShopItem : MonoBehaviour
{
    private UIButton _btnExchange;
    private UISprite _imgPlus1;
    private UISprite _imgPlus2;

    private PhalanxBox _phxGoodsFrom;
    private ClonePrefab _goodsGet;

    public GameObject _pointIcon;
    public GameObject _pointTick;
    public UILabel _points;

    private int _itemID;
    /// <summary>
    /// Layout position of the point icon, captured in Awake so each refresh offsets from it rather
    /// than from a position an earlier call already moved.
    /// </summary>
    private Vector3 _pointOrigiPos;

    void Awake()
    {
        _btnExchange = UIUtil.GetChildByName<UIButton>(gameObject, "btnExchange");
        _imgPlus1 = UIUtil.GetChildByName<UISprite>(gameObject, "imgPlus1");
        _imgPlus2 = UIUtil.GetChildByName<UISprite>(gameObject, "imgPlus2");
        _phxGoodsFrom = UIUtil.GetChildByName<PhalanxBox>(gameObject, "phxGoodsFrom");
        _goodsGet = UIUtil.GetChildByName<ClonePrefab>(gameObject, "goodsGet");

        _imgPlus1.gameObject.SetActive(false);
        _imgPlus2.gameObject.SetActive(false);
        _pointOrigiPos = _pointIcon.transform.localPosition;
        UIEventListener.Get(_btnExchange.gameObject).onClick = OnClickBtnExchange;
    }

    public bool UpdateInfo(int iItemId)
    {
        //重置
        _itemID = iItemId;
        ResetItem();

        _btnExchange.isEnabled = true;
        CfgOneArmBanditExchange cfg = GetCurrentPageInfo(_itemID);
        ExchangeProgress data = LuckyRewardManager.instance.GetExchangeItemByID(_itemID);
        // Material count plus one slot for the point cost when a cost is set; for example, two
        // materials and a cost of 50 give 3.
        int numActive = cfg.point <= 0 ? cfg.materials.Count : cfg.materials.Count + 1;
        ActivePlusIcon(numActive);

        _phxGoodsFrom.Reset(1, 3, cfg.materials.Count);
        _phxGoodsFrom.ResetPosition(Vector2.zero, new Vector2(160, 0));

        for (int i = 0; i < cfg.materials.Count; i++)
        {
            UISprite imgIcon1 = _phxGoodsFrom.items[i].GetComponentInChildren<UISprite>();
            GameObject tick = imgIcon1.transform.FindChild("spriteTick").gameObject;

            // The icon comes from the first item-table row whose id equals the material type.
            imgIcon1.spriteName = LuckyRewardManager.instance.dataOneArmBanditTbl.data.Find(d => d.id == cfg.materials[i].type).icon;

            if (data == null)
            {
                tick.gameObject.SetActive(false);
            }
            else
            {
                for (int j = 0; j < data.progress.Length; j++)
                {
                    // A tick marks a material whose collected num has reached its max; it stays
                    // hidden while num is still below max.
                    if (cfg.materials[i].type == data.progress[j].type)
                    {                      
                        if (data.progress[j].max > data.progress[j].num)
                        {
                            tick.gameObject.SetActive(false);
                        }
                        else
                        {
                            tick.gameObject.SetActive(true);
                        }
                    }
                }
            }
           

            UILabel txtNum = _phxGoodsFrom.items[i].GetComponentInChildren<UILabel>();

            // An amount of 1 shows no number, so only counts of 2 or more are written.
            if (cfg.materials[i].num <= 1)
            {
                txtNum.text = string.Empty;
            }
            else
            {
                txtNum.text = cfg.materials[i].num.ToString();
            }
        }

        // The cost is drawn in the slot after the materials: with two materials numActive is 3 and
        // the icon sits 320 units right of its origin, while three materials give 4 and no cost is
        // shown.
        if (cfg.point > 0 && numActive < 4)
        {
            _pointIcon.gameObject.SetActive(true);
            _pointIcon.transform.localPosition = new Vector3((numActive - 1) * 160, 0) + _pointOrigiPos;
            int point = cfg.point;
            _points.text = point.ToString();
            if (point <= LuckyRewardManager.instance.exchangeResp.point)
            {
                _pointTick.SetActive(true);
            }
            else
            {
                _pointTick.SetActive(false);
            }
        }

        CommonItemSlot commonItemSlot = _goodsGet.instance as CommonItemSlot;
        commonItemSlot.UpdateCommonItemSlot(new CommonItem(cfg.reward.type, cfg.reward.num).item, true, true, true, CommonItemSlot.ShowLevelType.strength, false);
        commonItemSlot.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
        commonItemSlot.setUILable(20);
        commonItemSlot.txtItemName.transform.localPosition = commonItemSlot.transform.localPosition - new Vector3(0, 57);

        // The result also sets the button state: true leaves it enabled and false disables it.
        if (CheckItemState(_itemID))
            return true;

        _btnExchange.isEnabled = false;
        
          
        return false;
    }

    /// <summary>
    /// Plus signs sit between slots: two slots show the first sign, and three or more show both.
    /// </summary>
    void ActivePlusIcon(int num)
    {
        if (num > 1)
        {
            _imgPlus1.gameObject.SetActive(true);
        }
        if (num > 2)
        {
            _imgPlus2.gameObject.SetActive(true);

        }

    }

    /// <summary>
    /// Clears the plus signs and the point cost left by an earlier call, since UpdateInfo can run
    /// again on the same object for another id.
    /// </summary>
    void ResetItem()
    {
        _imgPlus1.gameObject.SetActive(false);
        _imgPlus2.gameObject.SetActive(false);
        _pointIcon.transform.localPosition = _pointOrigiPos;
        _points.text = string.Empty;
        _pointIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// An entry can be exchanged only when the points cover the cost and every material is
    /// complete. With no progress record, only an entry without materials passes; with a record,
    /// any progress entry whose num is below its max fails it, so {num 3, max 5} returns false.
    /// </summary>
    public static bool CheckItemState(int id)
    {

        CfgOneArmBanditExchange cfg = GetCurrentPageInfo(id);
        ExchangeProgress data = LuckyRewardManager.instance.GetExchangeItemByID(id);

        if (cfg.point > LuckyRewardManager.instance.exchangeResp.point)
        { return false; }

        if (data == null)
        {
            if (cfg.materials.Count == 0)
                return true;

            return false;
        }

        for (int j = 0; j < data.progress.Length; j++)
        {
            if (data.progress[j].max > data.progress[j].num)
            {
                return false;
            }
        }

        return true;

    }
   
    
    private void OnClickBtnExchange(GameObject go)
    {
        if (!CheckItemState(_itemID))
            return;

        NetProtocol.OneArmBanditExchangeReq pto = new NetProtocol.OneArmBanditExchangeReq();
        // The id is narrowed to a byte, so only ids from 0 to 255 go out unchanged.
        pto.id = (byte)_itemID;
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.ONE_ARM_BANDIT_EXCHANGE_REQ, pto);
        return;
    }

    private static CfgOneArmBanditExchange GetCurrentPageInfo(int id)
    {
        CfgOneArmBanditExchange cfg = LuckyRewardManager.instance.dataOneArmBanditExchangeTbl.data.Find(i => ((i.id == id)));
        return cfg;
    }

}
