/*
 * Drives the wing stage-up panel. InitUpgradeStatePanel stores a wing config and the server's wing
 * info, hides the listed sibling objects, then fills in the stage sprites, the level requirement,
 * one item slot per material and one property row per attribute. Slots and rows stay in lists and
 * are reused on later shows. Reset hides them and brings the siblings back. FirstInit must run
 * once to hook the button, and its click handler reads _cfg, so a config must be shown first.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class WingUpgradeStageCtrl : MonoBehaviour {
	public UISprite BeforeUpgradeStage;
	public UISprite AfterUpgradeStage;
	public UIButton UpStageButton;
	public UILabel PlayerLevelDesc;
    public UIGrid Grid;
    public UIGrid PropertyGrid;
    public GameObject PropertyItem;
	
	/// <summary>
	/// Rows are reused by index and never destroyed; Reset only deactivates them.
	/// </summary>
	List<PropertyUnit> _propertyUnits = new List<PropertyUnit>();
	List<CommonItemSlot> _itemSlots = new List<CommonItemSlot> ();
	/// <summary>
	/// Indexed by attribute position in CreateUpStageProperty, so it holds labels for five
	/// attributes at most.
	/// </summary>
	string[] _propertyNameAtt = new string[]{"生命上限","攻击属性","防御属性","元素攻击","元素抗性"};
	
	public List<GameObject> NeedCloseGameObjects = new List<GameObject>();
	
	Config.Wingcfg _cfg;
	NetProtocol.WingGetResp _info;
	/// <summary>
	/// Set once the panel has been filled; until then Reset does nothing.
	/// </summary>
	bool _beenShow = false; 
	
	public WingUpgradeStageCtrl()
	{
		
	}

    public void FirstInit()
    {
        // Each call adds another handler, so FirstInit should run only once.
        UIEventListener.Get(UpStageButton.gameObject).onClick += OnClickUpStageButton;
    }
    void OnClickUpStageButton(GameObject go)
    {
		// Stops at the first material the bag holds too few of and opens its output panel; the
		// level is checked only after every material passes.
		for(int i = 0 ;i < _cfg.upgradeCond.Count ;i++){
            if (ManagerTemplate<ItemManager>.instance.SpecifyItemCount(_cfg.upgradeCond[i].goodsId)< _cfg.upgradeCond[i].num)
            {
				int itemID = _cfg.upgradeCond[i].goodsId;
				CloseParam param = new CloseParam();
                param.name = "UI/Prefab/Wing/WingNewPanel";
                TipsManager.ShowMaterialOutPutPanel(itemID, param);
                return;
            }
        }
		
		if(PlayerManager.me.lv < _cfg.upgradeAdvanceLv){
			TipsManager.ShowTip("等级不足");
			return;
		}

        NetProtocol.WingUpstageReq req = new NetProtocol.WingUpstageReq();
		ProtocolManager.instance.SendMessage (CommandCode.WING_UPSTAGE_REQ, req);
    }
	
	/// <summary>
	/// _cfg is overwritten before the null checks, so a null cfg or info leaves the panel unshown
	/// but the stored config changed.
	/// </summary>
	public void InitUpgradeStatePanel(Config.Wingcfg cfg , NetProtocol.WingGetResp info){
		_cfg = cfg;
		if(_cfg == null){ return ;}
		_info = info;
		
		if(_info == null){ return ; }
		
		gameObject.SetActive(true);
		
		// The siblings are hidden before the contents are built.
		CloseNotNeedGameObject ();
		
		LittleChange();
		CreateUpStageMaterial ();
		CreateUpStageProperty ();
		_beenShow = true;
	}
	
	void CloseNotNeedGameObject(){
		for(int i = 0 ;i < NeedCloseGameObjects.Count;i++){
			NeedCloseGameObjects[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Builds a slot under Grid whose count label reads have/need.
	/// </summary>
	CommonItemSlot CreateCommonItemSlot(int goodsId , int num){
		CommonItemSlot slot = ManagerTemplate<UIManager>.instance.createItemSlot(Grid.gameObject, UIManager.ObjectType.OT_ITEM);
		slot.gameObject.transform.parent = Grid.transform;
        slot.isShowCountOne = true;
		slot.UpdateCommonItemSlot (goodsId,num ,false,false, CommonItemSlot.ShowLevelType.strength);
		slot.txtItemNum.pivot = UIWidget.Pivot.Center;
		slot.txtItemNum.gameObject.SetActive(true);
		slot.txtItemNum.transform.localPosition = new Vector3(0f,-65f,0f);
		slot.txtItemNum.fontSize = 20;

        int haveNum =  ManagerTemplate<ItemManager>.instance.SpecifyItemCount(goodsId);
        int needNum = num;
        // With 3 held and 5 needed the text is colorString07+"3[-]"+colorStringA+"/5"; with enough
        // held, colorString06 replaces colorString07.
        slot.txtItemNum.text = haveNum < needNum ? ColorConst.colorString07 + haveNum + "[-]" + ColorConst.colorStringA + "/" + needNum : ColorConst.colorString06 + haveNum + "[-]" + ColorConst.colorStringA + "/" + needNum;
		slot.OnClickCommonItemSlot = OnClickCommonItemSlot;
		return slot;
	}
	
	void OnClickCommonItemSlot(GameObject go){
		CommonItemSlot commonSlot = go.GetComponent<CommonItemSlot>();
		if(commonSlot == null){ return ;}
		
		// The item id comes from the slot's own item config, not from its name or position.
		int itemID = commonSlot.slotitem.mitemcfg.id;
		CloseParam param = new CloseParam();
        param.name = "UI/Prefab/Wing/WingNewPanel";
        TipsManager.ShowMaterialOutPutPanel(itemID, param);
	}
	
	/// <summary>
	/// Handles three cases: an empty list creates every slot, a long enough list refreshes the
	/// first upgradeCond.Count slots, and a short list refreshes what exists and appends the rest.
	/// </summary>
	void CreateUpStageMaterial(){
		if(_itemSlots.Count < 1){
			for(int i = 0 ;i < _cfg.upgradeCond.Count;i++){
				CommonItemSlot slot = CreateCommonItemSlot(_cfg.upgradeCond[i].goodsId ,_cfg.upgradeCond[i].num);
				slot.gameObject.name = i.ToString();
				_itemSlots.Add(slot);
			}
		}else if(_itemSlots.Count >= _cfg.upgradeCond.Count){
			for(int i = 0 ;i < _cfg.upgradeCond.Count;i++){
				_itemSlots[i].gameObject.SetActive(true);
                _itemSlots[i].UpdateCommonItemSlot(_cfg.upgradeCond[i].goodsId, _cfg.upgradeCond[i].num, false, false, CommonItemSlot.ShowLevelType.strength);
				_itemSlots[i].txtItemNum.pivot = UIWidget.Pivot.Center;
				_itemSlots[i].txtItemNum.gameObject.SetActive(true);
				_itemSlots[i].txtItemNum.transform.localPosition = new Vector3(0f,-65f,0f);
				_itemSlots[i].txtItemNum.fontSize = 20;

                int haveNum = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(_cfg.upgradeCond[i].goodsId);
                int needNum = _cfg.upgradeCond[i].num;
                _itemSlots[i].txtItemNum.text = haveNum < needNum ? ColorConst.colorString07 + haveNum + "[-]" + ColorConst.colorStringA + "/" + needNum : ColorConst.colorString06 + haveNum + "[-]" + ColorConst.colorStringA + "/" + needNum;
			}
		}else{  // 添加
			// With 2 slots and 4 conditions, willCreateNum is 2.
			int willCreateNum = _cfg.upgradeCond.Count - _itemSlots.Count;
			for(int i = 0 ;i < _itemSlots.Count;i++){
				_itemSlots[i].gameObject.SetActive(true);
				_itemSlots[i].UpdateCommonItemSlot(_cfg.upgradeCond[i].goodsId, _cfg.upgradeCond[i].num, false, false, CommonItemSlot.ShowLevelType.strength);
				_itemSlots[i].txtItemNum.pivot = UIWidget.Pivot.Center;
				_itemSlots[i].txtItemNum.gameObject.SetActive(true);
				_itemSlots[i].txtItemNum.transform.localPosition = new Vector3(0f,-65f,0f);
				_itemSlots[i].txtItemNum.fontSize = 20;

                int haveNum = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(_cfg.upgradeCond[i].goodsId);
                int needNum = _cfg.upgradeCond[i].num;
                _itemSlots[i].txtItemNum.text = haveNum < needNum ? ColorConst.colorString07 + haveNum + "[-]" + ColorConst.colorStringA + "/" + needNum : ColorConst.colorString06 + haveNum + "[-]" + ColorConst.colorStringA + "/" + needNum;
			}
			for(int i = 0 ;i < willCreateNum;i++){
				// The index is _itemSlots.Count, which grows with each Add, so the new slots take
				// conditions 2 and then 3 in that example.
				_itemSlots.Add(CreateCommonItemSlot(_cfg.upgradeCond[_itemSlots.Count].goodsId ,_cfg.upgradeCond[_itemSlots.Count].num));
			}
		}
		
		// Repositioning runs after every activation so the grid lays out the visible slots.
		Grid.Reposition();
	}
	
	void CreateUpStageProperty(){
		// Needs _info.point to have at least one entry, since element 0 gives the current level.
		Config.WingAttrsCfg nowInfo = ManagerTemplate<WingManager>.instance.GetWingAttrsCfg(_info.cfg_id,_info.star,_info.point[0].lv);
		int needLv,needStar;
		CalNextupCfg(out needLv , out needStar);
		// Next star 0 means the next stage, so the next config id is one higher; for example, cfg
		// 7 at its last star looks up cfg 8, star 0.
		long needCfgId = needStar == 0 ? _info.cfg_id + 1 : _info.cfg_id;
		Config.WingAttrsCfg nextInfo = ManagerTemplate<WingManager>.instance.GetWingAttrsCfg(needCfgId,needStar,_info.point[0].lv + 1);

		string nameAtt = string.Empty;
		string valueAtt = string.Empty;
		string valueUp = string.Empty;
		PropertyUnit unit = null;
		for(int i = 0 ;i < nowInfo.attrs.Count;i++){
			nameAtt = _propertyNameAtt[i];
			valueAtt = nowInfo.attrs[i].attr[0].propertyValue.ToString();
            
			if(nextInfo != null && i < nextInfo.attrs.Count){
				// The gain shown is the next value minus the current value of each attribute's
				// first entry.
				valueUp = (nextInfo.attrs[i].attr[0].propertyValue - nowInfo.attrs[i].attr[0].propertyValue).ToString();
			}

			// 添加属性
			if(i < _propertyUnits.Count){
				unit = _propertyUnits[i];
			}else{
				GameObject go = NGUITools.AddChild(PropertyGrid.gameObject , PropertyItem);
				go.SetActive(true);
				unit = go.GetComponent<PropertyUnit>();
				_propertyUnits.Add(unit);
			}
			unit.SetPropertyDirectly(nameAtt ,valueAtt);
			unit.txtNextValue.text = valueUp;

			unit.gameObject.SetActive(true);
		}
		
		PropertyGrid.Reposition();
	}
	
	/// <summary>
	/// Star caps come from MountManager for the player's career. With mountLvMaxStar 10, maxStar is
	/// 9: star 5 gives (lv, 6); star 9 below the top level gives (lv+1, 0); star 9 at the top level
	/// gives (lv, 10).
	/// </summary>
	public void CalNextupCfg(out int nextLv , out int nextStar){
		int mountMaxLv = ManagerTemplate<MountManager>.instance.getMountMaxLv(PlayerManager.me.career);
		// 等级属性星阶属性
		int mountLvMaxStar = ManagerTemplate<MountManager>.instance.getMountLvMaxStar(PlayerManager.me.career, _cfg.lv);
		int maxStar = mountLvMaxStar - 1;
		if(_info.star == maxStar && _cfg.lv >= mountMaxLv){
			nextStar = mountLvMaxStar;
			nextLv = _cfg.lv;
		}else if(_info.star < maxStar){
			nextStar = _info.star + 1;
			nextLv = _cfg.lv;
		}else if(_cfg.lv < mountMaxLv){
			nextStar = 0;
			nextLv = _cfg.lv + 1;
		}else{
			nextStar = mountLvMaxStar;
			nextLv = _cfg.lv;
		}
	}
	
	void LittleChange(){
		// A config at level 3 shows "CB_3jie" before and "CB_4jie" after.
		BeforeUpgradeStage.spriteName = "CB_" + _cfg.lv + "jie";
		AfterUpgradeStage.spriteName = "CB_" + (_cfg.lv + 1) + "jie";
		
		if(PlayerManager.me.lv >= _cfg.upgradeAdvanceLv){
			PlayerLevelDesc.text = ColorConst.colorStringA + "需要角色等级 : " + _cfg.upgradeAdvanceLv + "级";
			UpStageButton.isEnabled = true;
		}else{
			// Only the level figure turns colorString07 here, and the button is not touched.
			PlayerLevelDesc.text = ColorConst.colorStringA + "需要角色等级 : [-]" +ColorConst.colorString07 + _cfg.upgradeAdvanceLv + "级";
		}
	}
	
	/// <summary>
	/// Reverses InitUpgradeStatePanel: the siblings come back and every slot and row is hidden for
	/// reuse.
	/// </summary>
	public void Reset(){
		if(!_beenShow){ return ; }
		for(int i = 0 ;i < NeedCloseGameObjects.Count;i++){
            NeedCloseGameObjects[i].SetActive(true);
		}
		
		for(int i = 0 ;i < _itemSlots.Count;i++){
			_itemSlots[i].gameObject.SetActive(false);
		}
		
		for(int i = 0 ;i < _propertyUnits.Count;i++){
			_propertyUnits[i].gameObject.SetActive(false);
		}

        _beenShow = false;
        this.gameObject.SetActive(false);
	}
	
}
