/*
 * Drives the mount fashion panel. It lists the fashion configs from MountManager in a
 * LoopScrollView and shows the selected fashion's large image, its activation or level-up cost,
 * and its property labels. Its buttons send activate, level-up and change-fashion requests through
 * ProtocolManager. The panel redraws when it is enabled, and also while it is active whenever
 * MountManager raises "UPDATA_MOUNT_FASHION_PANEL". infoCfg is the selection shared by every
 * handler, and SetSelectFashion must run before the click handlers can use it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;
using NetProtocol;
using System.Linq;
using JsonFx.Json;
using PrireLin.Managers;
/*****************************************
 ** 坐骑幻化界面
 **/
public class NewMountFashionPanel : UIViewBase {
		
		public const string blue = "JS_blue_button";
		public const string yellow = "JJ_red_button";

		#region UI组件
		// 幻化展示界面
		public TextureAssetLoader activeShowMountTexture;
		public GameObject equipTip;
		public UILabel LimitedBlueLabel;
		public UILabel LimitedYellowLabel;
		public UILabel ForeverBlueLabel;
		public UILabel ForeverYellowLabel;
		public UIGrid propertyGrid;
		public UILabel PropertyLabel;
		public List<GameObject> PropertyLabels = new List<GameObject>();
		public GameObject ActiveShow;
		public UIButton limitedActiveBtn;
		public UIButton foreverActiveBtn;
		public UILabel LimitedMoneyCostLabel;
		public UILabel LimitedMetialCostlLabel;
		public UILabel ForeverMoneyCostlLabel;
		public UILabel ForeverMetarialCostlLabel;
		public UIButton activeShowMask;
		public UISprite LimitedMetarialCostSprite;
		public UISprite LimitedMetarialCostColor;
		public UISprite ForeverMetarialCostSprite;
		public UISprite ForeverMetarialCostColor;
		public UISprite LimitedActiveSprite;
		public UISprite ForeverActiveSprite;
		/// <summary>
		/// Gate OnClickLimitedActiveBtn and OnClickForeverActiveBtn. Material is checked before
		/// money, and each failure shows its own tip.
		/// </summary>
		private bool limitedMoneyEnough = false;
		private bool limitedMetarialEnough = false;
		private bool foreverMoneyEnough = false;
		private bool foreverMetarialEnough = false;

		public TextureAssetLoader rideImageLoader;
		public UILabel txtMountName;
		public UILabel txtTime;
		public UILabel txtLimitCostNum;
		public UILabel txtForeverCostNum;
		public UILabel txtWearbtn;
		public UILabel LimitTime;
		public GameObject activeEffect;
		public LoopScrollView loopScrollView;
		private bool canActive = false;
		private bool isGoodsEnough = false;
		private bool lvEnough = false;
		private Vector3 topPos = new Vector3(0, 42, 0);
		private Vector3 centerPos = new Vector3(0, 16, 0);
		private Vector3 downPos = new Vector3(0, -4, 0);

		/// <summary>
		/// The selected fashion config. For an owned fashion, SetSelectFashion replaces it with the
		/// config for the owned level, keeping the same id. It stays null until
		/// InitScrollViewDataLit picks a default.
		/// </summary>
		private Config.MountFashionCfg infoCfg;

		/// <summary>
		/// The player's entry in MountInfo.fashions whose id matches infoCfg.id, or null if the
		/// fashion is not owned. SetSelectFashion, ShowProperty and OnClickMetarialBtn each look it
		/// up again.
		/// </summary>
		private MountFashion activeFashion;

		private List<string> colorJiejiList = new List<string> { "[ffffff]", "[a1caff]", "[ea59fb]", "[f9ab3d]", "[fe6a6a]" };
		public GameObject limitedMetarialCost;
		public GameObject limitedMoneyCost;
		public GameObject foreverMetarialCost;
		public GameObject foreverMoneyCost;

		// 限时
		public GameObject limitedPage;

		// 永久 
		public GameObject foreverPage;
		public UIButton limitedRechargeBtn;
		public UIButton limitedMetatialBtn;
		public UIButton foreverRechargeBtn;
		public UIButton foreverMetarialBtn;

		public UILabel ActiveDescLabel;
		public UIButton btnUpLv;
		public UISprite sprGoods;
		public UISprite sprColor;
		public UISprite sprCurrency;
		public UILabel txtCost;
		public UIButton btnGetMetaial;
		public UIButton btnActive;
		public UIButton btnCancle;
		public UIButton btnHuanHua;
		public GameObject costObj;
		public UILabel txtMaxDesc;
		public UIButton btnUp;
		public UIButton btnDown;

		#endregion
		private readonly Vector3 _oneConditionGetWayPos = new Vector3(0, -70);
		private readonly Vector3 _twoConditionGetWayPos = new Vector3(95, 0);
		private readonly Vector3 _oneActiveWayPos = new Vector3(0, -29);
		private readonly Vector3 _twoActiveWayPos = new Vector3(159, -29);
		private readonly Vector3 _firstGetWayPos = new Vector3(0, 50);
		private readonly Vector3 _secondGetWayPos = new Vector3(0, -20);
		/// <summary>
		/// True when the shown cost item is a currency, which displays in sprCurrency instead of in
		/// sprGoods with its quality frame sprColor.
		/// </summary>
		private bool isCurrency;
		void Awake(){
			ActiveDescLabel.text = string.Empty;

			// Listeners come from Pool.GetComponent on each button, and assigning onClick replaces
			// any earlier handler.
			Pool.GetComponent<UIEventListener>(btnActive).onClick = OnClickBtnActive;
			Pool.GetComponent<UIEventListener>(btnHuanHua).onClick = OnClickBtnHuanHua;
			Pool.GetComponent<UIEventListener>(btnCancle).onClick = OnClickBtnCancle;
			Pool.GetComponent<UIEventListener>(btnUpLv).onClick = OnClickBtnLvUp;
			Pool.GetComponent<UIEventListener>(btnGetMetaial).onClick = OnClickMetarialBtn;
			// Re-evaluates the up/down arrows after each drag of the list ends.
			loopScrollView.mScrollView.onDragFinished += ShowUpDown;
		}
		void OnClickBtnLvUp(GameObject go){
			MountFashionUplvReq req = new MountFashionUplvReq();
			// Only the fashion id is sent; the panel redraws later, when the update event arrives.
			req.id = infoCfg.id;
			ProtocolManager.instance.SendMessage(CommandCode.MOUNT_FASHION_UPLV_REQ, req);
		}

		void OnClickBtnCancle(GameObject go){
			MountChangeFashionReq req = new MountChangeFashionReq();
			// An id of 0 takes off the current fashion. OnClickWear sends the same value when its
			// label is not the put-on caption.
			req.id = 0;
			ProtocolManager.instance.SendMessage(CommandCode.MOUNT_CHANGE_FASHION_REQ, req);
		}

		void OnClickBtnHuanHua(GameObject go){
			MountChangeFashionReq req = new MountChangeFashionReq();
			req.id = infoCfg.id;
			ProtocolManager.instance.SendMessage(CommandCode.MOUNT_CHANGE_FASHION_REQ, req);
		}

		void OnClickBtnActive(GameObject go){
			// The level 1 config decides the path. With no cost entries, the fashion cannot be
			// bought here, so FestivalComPanel opens with a close parameter that returns to
			// MountPanel. Otherwise cost option 1 is activated.
			Config.MountFashionCfg data = ManagerTemplate<MountManager>.instance.GetMountFashionCfg(infoCfg.id, 1);
			if (data == null || data.cost == null || data.cost.Count == 0) {
				ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ExcitingAct/FestivalComPanel", true, "1", 0, new CloseParam {
					name = "UI/Prefab/Mount/MountPanel",
					funEx = "1"
				});
			} else {
				ActiveMountFashion(1);
			}
		}

		public void ShowUpDown() {
			// clipOffset.y becomes more negative as the list scrolls down.
			var offsety = loopScrollView.GetPanel().clipOffset.y;
			var count = loopScrollView.GetItemMinNum();

			// The up arrow appears once the list has scrolled past 80 units. The down arrow hides
			// once the offset passes the last full page, at (items minus GetItemMinNum) times 160.
			// With 8 items and a minimum of 5, the limit is -480: an offset of -300 shows both
			// arrows, and -500 shows only the up arrow.
			if (offsety <= -80) {
				btnUp.gameObject.SetActive(true);
				if (offsety >= -(loopScrollView.mListData.Count - loopScrollView.GetItemMinNum()) * 160) {
					btnDown.gameObject.SetActive(true);
				} else {
					btnDown.gameObject.SetActive(false);
				}
			} else {
				btnUp.gameObject.SetActive(false);
				btnDown.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Picks the goods whose sources are shown. An unowned fashion scans every cost option in
		/// infoCfg.cost; an owned one scans lvCost. Each list starts with its first entry, and any
		/// non-currency entry replaces it, so the last non-currency goods wins. For example, lvCost
		/// [currency, item A] yields A. If there are no costs, costId stays 0.
		/// </summary>
		void OnClickMetarialBtn(GameObject go) {
			var index = go == limitedMetatialBtn.gameObject ? 1 : 2;
			MountGetResp info = ManagerTemplate<MountManager>.instance.MountInfo;
			activeFashion = Array.Find(info.fashions, e => e.id == infoCfg.id);
			int costId = 0;
			if (activeFashion == null) {
				if (infoCfg.cost != null) {
					var len = infoCfg.cost.Count;
					for (var i = 0; i < len; i++) {
						var cost = infoCfg.cost[i];
						for (var j = 0; j < cost.cost.Count; j++) {
							if (j == 0) {
								costId = cost.cost[j].goodsId;
							}
							if (!ManagerTemplate<ItemManager>.instance.goodsIsCurrency(cost.cost[j].goodsId)) {
								costId = cost.cost[j].goodsId;
							}
						}
					}
				}
			} else {
				if (infoCfg.lvCost != null) {
					var len = infoCfg.lvCost.Count;
					for (var j = 0; j < len; j++) {
						if (j == 0) {
							costId = infoCfg.lvCost[j].goodsId;
						}
						if (!ManagerTemplate<ItemManager>.instance.goodsIsCurrency(infoCfg.lvCost[j].goodsId)) {
							costId = infoCfg.lvCost[j].goodsId;
						}
					}
				}
			}
			TipsManager.ShowMaterialOutPutPanel(costId, new CloseParam {
				name = "UI/Prefab/Mount/MountPanel",
				funEx = 1.ToString()
			});
		}

		void OnClickRechargebtn(GameObject go) {
			// Hides the activation popup before opening the recharge panel, whose close parameter
			// leads back to MountPanel.
			ActiveShow.SetActive(false);
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 0, new CloseParam {
				name = "UI/Prefab/Mount/MountPanel",
				funEx = 1.ToString()
			});
		}

		void OnClickMask(GameObject go) {
			ActiveShow.gameObject.SetActive(false);
		}

		void OnClickForeverActiveBtn(GameObject go) {
			if (foreverMetarialEnough) {
				if (foreverMoneyEnough) {
					// The forever option is the first cost entry with time 0, and the server gets
					// its 1-based position. If there is no such entry, FindIndex returns -1 and 0
					// is sent.
					int index = infoCfg.cost.FindIndex(e => e.time == 0);
					ActiveMountFashion(index + 1);
					ActiveShow.SetActive(false);
				} else {
					TipsManager.ShowTip("元宝不足");
				}
			} else {
				TipsManager.ShowTip("材料不足");
			}
		}

		void OnClickLimitedActiveBtn(GameObject go) {
			if (limitedMetarialEnough) {
				if (limitedMoneyEnough) {
					// The limited option is the first cost entry with a nonzero time, sent as its
					// 1-based position.
					int index = infoCfg.cost.FindIndex(e => e.time != 0);
					ActiveMountFashion(index + 1);
					ActiveShow.SetActive(false);
				} else {
					TipsManager.ShowTip("元宝不足");
				}
			} else {
				TipsManager.ShowTip("材料不足");
			}
		}

		void Start() {
			// Paired with the removal in OnDestroy, so the listener lives as long as the panel
			// object.
			EventManager.instance.AddEventListener(ManagerTemplate<MountManager>.instance, "UPDATA_MOUNT_FASHION_PANEL", OnUpdatePanel);
		}

		void OnDestroy() {
			EventManager.instance.RemoveEventListener(ManagerTemplate<MountManager>.instance, "UPDATA_MOUNT_FASHION_PANEL", OnUpdatePanel);
		}

		void OnClickActiveLimit(GameObject go) {
			// The same index mapping as OnClickLimitedActiveBtn, but without the material and
			// money checks.
			int index = infoCfg.cost.FindIndex(e => e.time != 0);
			ActiveMountFashion(index + 1);
		}

		void OnClickActiveForever(GameObject go) {
			int index = infoCfg.cost.FindIndex(e => e.time == 0);
			ActiveMountFashion(index + 1);
		}

		void OnSelectLimit(GameObject go) {
			if (infoCfg != null) {
				RefreshState(infoCfg);
			}
		}

		void OnSelectForever(GameObject go) {
			if (infoCfg != null) {
				RefreshState(infoCfg);
			}
		}

		void OnClickGetMaterial(GameObject go) {
		}

		void ActiveMountFashion(int index) {
			// The effect shows as soon as the request is sent, before any reply, and OnEnable
			// hides it again.
			activeEffect.gameObject.SetActive(true);

			var req = new MountActiveFashionReq();
			req.id = infoCfg.id;
			req.index = index;
			ProtocolManager.instance.SendMessage(CommandCode.MOUNT_ACTIVE_FASHION_REQ, req);
		}

		void OnClickWear(GameObject go) {
			var id = 0;
			// Chooses by the button's current caption: the put-on caption sends the selected id,
			// and any other caption sends 0 to take the fashion off.
			if (txtWearbtn.text == "幻 化") {
				id = infoCfg.id;
			}
			var req = new MountChangeFashionReq();
			req.id = id;
			ProtocolManager.instance.SendMessage(CommandCode.MOUNT_CHANGE_FASHION_REQ, req);
		}

		void OnEnable() {
			activeEffect.gameObject.SetActive(false);
			// Cleaning first makes InitScrollViewDataLit take its full-build path instead of
			// refreshing items already in the list.
			loopScrollView.Clean();
			ShowMountFashionInfo();
		}
		void OnDisable() {
			loopScrollView.Clean();
		}
		public void SetActiveShow(Config.MountFashionCfg fashionCfg) {
		}


		void OnUpdatePanel(params object[] args) {
			// Events that arrive while the panel is hidden are dropped, because OnEnable rebuilds
			// everything when it is shown again.
			if (!gameObject.activeInHierarchy) {
				return;
			}
			ShowMountFashionInfo();
		}

		public void RefreshState(Config.MountFashionCfg infoCfg) {
		}

		/// <summary>
		/// 设置选择的幻化
		/// </summary>
		/// <param name="selectCfg">Cfg.</param>
		public void SetSelectFashion(Config.MountFashionCfg selectCfg){
			// The highlight is moved first, before infoCfg changes, so the list marks the newly
			// chosen id.
			UpdateScrollViewSelect(selectCfg);
			
			canActive = false;
			infoCfg = selectCfg;
			MountGetResp info = ManagerTemplate<MountManager>.instance.MountInfo;
			rideImageLoader.SetAsset(infoCfg.resourceBig, null);
			var rgb = "[44fd6c]";
			activeFashion = Array.Find(info.fashions, e => e.id == selectCfg.id);
			int costId = 0;
			// Filled by GetLevelUpCost or GetActiveCost: the goods or currency id, the amount
			// needed, and whether the requirement is met.
			int cost = 0; //当前  需要
			bool lvEnough = false;
			costObj.gameObject.SetActive(true);
			//已拥有该幻化
			if(activeFashion != null){
				// Swaps in the config for the owned level, so the image keeps the selected config
				// while costs and properties use the level config.
				infoCfg = ManagerTemplate<MountManager>.instance.GetMountFashionCfg(activeFashion.id , activeFashion.lv);
				// If the fashion is worn, the cancel button shows; otherwise the transform button
				// shows.
				if(info.fashion == infoCfg.id){
					btnCancle.gameObject.SetActive(true);
					btnHuanHua.gameObject.SetActive(false);
				}else{
					btnCancle.gameObject.SetActive(false);
					btnHuanHua.gameObject.SetActive(true);
				}
				btnActive.gameObject.SetActive(false);
				btnUpLv.gameObject.SetActive(true);
				ManagerTemplate<MountManager>.instance.GetLevelUpCost(activeFashion.id,activeFashion.lv, out costId, out cost, out lvEnough);
				// Shows held count over needed amount, such as "3/10".
				txtCost.text = ManagerTemplate<ItemManager>.instance.getGoodsOrCurrencyCount(costId)+"/"+cost;
				if(lvEnough){
					btnUpLv.isEnabled = true;
					if(ManagerTemplate<ItemManager>.instance.goodsIsCurrency(costId)){
						sprGoods.gameObject.SetActive(false);
						sprColor.gameObject.SetActive(false);
						sprCurrency.gameObject.SetActive(true);
						sprCurrency.spriteName = costId.ToString();
						isCurrency = true;
					}else{
						isCurrency = false;
						sprGoods.gameObject.SetActive(true);
						sprColor.gameObject.SetActive(true);
						sprCurrency.gameObject.SetActive(false);
						sprGoods.spriteName = costId.ToString();
						Goodscfg goods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(costId);
						if(goods != null){
							sprColor.spriteName = InvGameItem.GetColorSprite(goods);
						}
					}
				}else{
					btnUpLv.isEnabled = false;
					// When the requirement is not met and no cost id is returned, the cost row is
					// hidden.
					if(costId == 0){
						costObj.gameObject.SetActive(false);
					}
					isCurrency = false;
					sprGoods.gameObject.SetActive(true);
					sprColor.gameObject.SetActive(true);
					sprCurrency.gameObject.SetActive(false);
					sprGoods.spriteName = costId.ToString();
					Goodscfg goods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(costId);
					if(goods != null){
						sprColor.spriteName = InvGameItem.GetColorSprite(goods);
					}
				}
				
			}else{
				btnCancle.gameObject.SetActive(false);
				btnHuanHua.gameObject.SetActive(false);
				btnActive.gameObject.SetActive(true);
				txtMaxDesc.gameObject.SetActive(false);
				btnUpLv.gameObject.SetActive(false);
				// An unowned fashion shows its activation cost, and the activate button is enabled
				// only when the requirement is met.
				ManagerTemplate<MountManager>.instance.GetActiveCost(infoCfg, out costId, out cost, out lvEnough);
				txtCost.text = ManagerTemplate<ItemManager>.instance.getGoodsOrCurrencyCount(costId)+"/"+cost;
				if(ManagerTemplate<ItemManager>.instance.goodsIsCurrency(costId)){
					sprGoods.gameObject.SetActive(false);
					sprColor.gameObject.SetActive(false);
					sprCurrency.gameObject.SetActive(true);
					sprCurrency.spriteName = costId.ToString();
					isCurrency = true;
				}else{
					isCurrency = false;
					sprGoods.gameObject.SetActive(true);
					sprColor.gameObject.SetActive(true);
					sprCurrency.gameObject.SetActive(false);
					sprGoods.spriteName = costId.ToString();
					Goodscfg goods = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(costId);
					if(goods != null){
						sprColor.spriteName = InvGameItem.GetColorSprite(goods);
					}
				}
				if(lvEnough){
					btnActive.isEnabled = true;
				}else{
					btnActive.isEnabled = false;
				}
			}
			
			// The equipped marker compares against the selected id, which matches the level config
			// id.
			equipTip.SetActive(selectCfg.id == info.fashion);
			// ShowProperty runs last and can hide costObj again, at the top level or for fashions
			// with no cost.
			ShowProperty();
		}
		/// <summary>
		/// 坐骑幻化是否已激活
		/// </summary>
		private bool IsActive() {
			MountGetResp info = ManagerTemplate<MountManager>.instance.MountInfo;
			// Matches the owned list against infoCfg.id.
			var active = Array.Find(info.fashions, e => e.id == infoCfg.id);
			return active != null;
		}

		/// <summary>
		/// Sums each property value multiplied by the power weight for the player's career. For
		/// example, weights 5 and 2 with values 100 and 30 give 560. An empty list gives 0.
		/// </summary>
		public int CalculatePower(List<PropertyList> attr)
		{
			int power = 0;
			for (int i = 0; i < attr.Count; i++)
			{
				var cfg = ManagerTemplate<PlayerManager>.instance.GetPowerCfg(attr[i].propertyType, PlayerManager.me.career);
				power += cfg.propertyvalue * attr[i].propertyValue;
			}
			return power;
		}

		/// <summary>
		/// 展示坐骑幻化
		/// </summary>
		public void ShowMountFashionInfo() {
			var fashionList = ManagerTemplate<MountManager>.instance.CachedMountFashionCfgs;
			var temp = new List<Config.MountFashionCfg>();
			// The first argument receives the configs, and the second list is scanned for those
			// whose GetIndex equals the position.
			var Add = new Action<List<Config.MountFashionCfg>, List<Config.MountFashionCfg>, int>((mListSrc, mListDst, iPos) => {
				mListDst.ForEach((cfg) => {
					if (MountFashionItem.GetIndex(cfg) == iPos) {
						mListSrc.Add(cfg);
					}
				});
			});
			// Four passes group the list by GetIndex 1 to 4 while keeping cached order inside each
			// group. Configs whose index falls outside 1 to 4 are not listed.
			Add(temp, fashionList, 1);
			Add(temp, fashionList, 2);
			Add(temp, fashionList, 3);
			Add(temp, fashionList, 4);

			InitScrollViewDataLit(temp);

			// Reapplies the current selection after the list is rebuilt or refreshed, then updates
			// the arrows for the new content.
			SetSelectFashion(infoCfg);
			ShowUpDown();
		}

		/// <summary>
		/// Fills the property labels. An unowned fashion shows "name : 0 + value". An owned one
		/// shows the current value plus the gain to the next level; for example, 100 now and 150
		/// next shows "name : 100 + 50". With no next level, costObj hides and the top-level text
		/// shows.
		/// </summary>
		private void ShowProperty() {
			Dictionary<string, int> activePropertys = null;
			Dictionary<string, int> propertys = null;
			HashSet<string> showProTable = new HashSet<string>();
			if (infoCfg == null) {
				return;
			}
			NetProtocol.MountGetResp info = ManagerTemplate<MountManager>.instance.MountInfo;
			activeFashion = Array.Find(info.fashions, e => e.id == infoCfg.id);
			if (activeFashion == null) {
				propertys = GetMountFashionProperties(infoCfg);
				txtMaxDesc.gameObject.SetActive(false);
			} else {
				activePropertys = GetMountFashionProperties(infoCfg);
                var nextCfg = ManagerTemplate<MountManager>.instance.GetMountFashionCfg(infoCfg.id, activeFashion.lv + 1);
                propertys = GetMountFashionProperties(nextCfg);
				if(propertys == null){
					costObj.SetActive(false);
					txtMaxDesc.text = "已达到最高等级";
					txtMaxDesc.gameObject.SetActive(true);
				}else{
					costObj.SetActive(true);
					txtMaxDesc.gameObject.SetActive(false);
				}
			}
			var  cfg = ManagerTemplate<MountManager>.instance.GetMountFashionCfg(infoCfg.id, 1);
			// Fashions whose level 1 config has no cost show their property description instead of
			// a cost.
			if(cfg == null || cfg.cost == null || cfg.cost.Count == 0){
				costObj.SetActive(false);
				txtMaxDesc.text = cfg.propertyDesc;
				txtMaxDesc.gameObject.SetActive(true);
			}

			// Labels are pooled: all are hidden, then reused by position, and new ones are created
			// only when the pool is smaller than the list.
			for (var i = 0; i < PropertyLabels.Count; i++) {
				PropertyLabels[i].SetActive(false);
			}
			var index = 0;
			if (activePropertys == null) {
				foreach (var item in propertys) {
					var txt = PrireLin.Managers.OTManager.Get("property_" + item.Key, new string[0]).Trim() + " : " + "0 + " + item.Value;
					// New labels are appended, so each one lands at the current index position and
					// lines up with the reuse branch.
					if (PropertyLabels.Count < propertys.Count) {
						var labelGo = Instantiate(PropertyLabel.gameObject);
						labelGo.transform.parent = propertyGrid.transform;
						labelGo.transform.localScale = Vector3.one;
						labelGo.transform.localPosition = Vector3.zero;
						var label = labelGo.GetComponent<UILabel>();
						label.text = txt;
						labelGo.SetActive(true);
						PropertyLabels.Add(labelGo);
					} else {
						var label = PropertyLabels[index].GetComponent<UILabel>();
						label.text = txt;
						PropertyLabels[index].SetActive(true);
					}
					index++;
				}
			} else {
				foreach (var item in activePropertys) {
					var txt = PrireLin.Managers.OTManager.Get("property_" + item.Key, new string[0]).Trim() + " : " + item.Value;
					if (propertys != null && propertys.ContainsKey(item.Key)) {
						// The next-level gain is the next value minus the current value, and keys
						// missing from the next level show no gain.
						txt = txt + " + " + (propertys[item.Key] - item.Value);
					}
					if (PropertyLabels.Count < activePropertys.Count) {
						var labelGo = Instantiate(PropertyLabel.gameObject);
						labelGo.transform.parent = propertyGrid.transform;
						labelGo.transform.localScale = Vector3.one;
						labelGo.transform.localPosition = Vector3.zero;
						var label = labelGo.GetComponent<UILabel>();
						label.text = txt;
						labelGo.SetActive(true);
						PropertyLabels.Add(labelGo);
					} else {
						var label = PropertyLabels[index].GetComponent<UILabel>();
						label.text = txt;
						PropertyLabels[index].SetActive(true);
					}
					index++;
				}
			}
			// Lays out the grid again after labels are shown, hidden or added.
			propertyGrid.Reposition();
		}

		// 计算阶段属性
		private Dictionary<string, int> GetMountFashionProperties(Config.MountFashionCfg cfg) {
			if (cfg == null) {
				return null;
			}
			Dictionary<string, int> properties = new Dictionary<string, int>();
			foreach (var attrNumb in cfg.attr.add) {
				if (properties.ContainsKey(attrNumb.propertyType)) {
					properties[attrNumb.propertyType] += attrNumb.propertyValue;
				} else {
					properties.Add(attrNumb.propertyType, attrNumb.propertyValue);
				}
			}
			return properties;
		}

		private void InitScrollViewDataLit(List<Config.MountFashionCfg> fashionList){
			// When the list already holds items, it only refreshes their configs by id and keeps
			// the selection.
			if(loopScrollView.mListData != null && loopScrollView.mListData.Count > 0){
				for (var i = 0; i < fashionList.Count; i++) {
					UpdateScrollView(fashionList[i]);
				}
				return;
			}
			List<LoopScrollViewItemData> datalist = new List<LoopScrollViewItemData>();
			Config.MountFashionCfg defCfg = null;
			for (int i = 0; i < fashionList.Count; i++) {
				defCfg = fashionList[i];
				bool ative = false;
				// With nothing selected, the worn fashion is picked, or the first item when none
				// is worn (fashion 0).
				if(infoCfg == null){
					if(ManagerTemplate<MountManager>.instance.MountInfo.fashion == defCfg.id){
						infoCfg = defCfg;
						SetSelectFashion(infoCfg);
						ative = true;
					}else if(ManagerTemplate<MountManager>.instance.MountInfo.fashion == 0 && i == 0){
						infoCfg = defCfg;
						SetSelectFashion(infoCfg);
						ative = true;
					}
				}else{
					ative = infoCfg == defCfg;
				}
				MountScrollViewViewData data = new MountScrollViewViewData();
				data.SetData(defCfg);
				data.SetActive(ative);
				datalist.Add(data);
			}
			// Keeps at least 5 item slots, the same count ShowUpDown uses for its last-page limit.
			loopScrollView.SetIsDisableSpringPanel(true);
			loopScrollView.SetItemMinNum(5);
			loopScrollView.Init(
				datalist,
				OnScrollViewItemInit
			);
			// Selects again after Init so the highlight and detail view apply to the created
			// items.
			if(infoCfg != null){
				defCfg = infoCfg;
				infoCfg = null;
				SetSelectFashion(defCfg);
			}
		}

		public void UpdateScrollView(Config.MountFashionCfg cfg){
			// Replaces the data of the item whose id matches, returning 0 for it and -1 for every
			// other item.
			loopScrollView.UpdateData((_data)=>{
				MountScrollViewViewData viewData = _data as MountScrollViewViewData;
				if(viewData.GetData().id == cfg.id){
					viewData.SetData(cfg);
					return 0;
				}
				return -1;
			}, false);
		}

		public void UpdateScrollViewSelect(Config.MountFashionCfg cfg){
			// Marks only the matching id as active and clears every other item, returning 0 for
			// each one. The callback passed updates the highlight of the shown items.
			loopScrollView.UpdateData((_data)=>{
				MountScrollViewViewData viewData = _data as MountScrollViewViewData;
				if(viewData.GetData().id == cfg.id){
					viewData.SetData(cfg);
					viewData.SetActive(true);
					return 0;
				}
				viewData.SetActive(false);
				return 0;
			}, true, OnScrollViewItemInitUpdate);
		}

		private void OnScrollViewItemInit(LoopScrollViewObject item, LoopScrollViewItemData _data){
			MountScrollViewViewData viewData = _data as MountScrollViewViewData;
			// Fills a newly shown item with its config and its selected state.
			MountScrollView view = item.mWidget.GetComponent<MountScrollView>();
			view.SetData(viewData.GetData(), viewData.GetActive());
		}

		private void OnScrollViewItemInitUpdate(LoopScrollViewObject item, LoopScrollViewItemData _data){
			MountScrollViewViewData viewData = _data as MountScrollViewViewData;
			MountScrollView view = item.mWidget.GetComponent<MountScrollView>();
			// Only updates the selected state of an item already shown, leaving the rest of its
			// display as it is.
			view.UpdateActive(viewData.GetActive());
		}
	}
