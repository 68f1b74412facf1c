/*
 * Drives a gem inlay screen: a list of equipment columns, the stone slots of the selected column,
 * and a scrollable list of backpack stones that could be inlaid there. RefreshAll pulls the cached
 * gemstone response from PlayerManager into gsir. It then builds the part rows (spread over frames
 * by coroutines), the five slots and the candidate list, and every builder reuses pooled clones of
 * a hidden template object. Events raised elsewhere change the selected column or ask to put a
 * stone on or take one off, and those requests go to the server. The view only redraws when a
 * refresh event or a re-enable arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class StoneView : UIViewBase
{
	private const int stoneCount = 5;

	/// <summary>
	/// Display names for the part rows, taken by position: column N uses entry N-1, so at most ten
	/// columns can be shown.
	/// </summary>
	private List<string> equipPartName;

	/// <summary>
	/// Last gemstone response read by CreateEquipParts; _PutOnStone and the slot and candidate
	/// builders read it without reloading it.
	/// </summary>
	private GemstoneInfoResp gsir;

	public GameObject equipItem;

	/// <summary>
	/// Pooled clones of equipItem, indexed by column minus one; later refreshes reuse these rows
	/// instead of creating new ones.
	/// </summary>
	private List<StoneEquipItem> equipItemList;

	public UIPanel equipPanel;

	/// <summary>
	/// Panel position and clip offset are captured in Awake so OnEnable can put the scroll back to
	/// its first view.
	/// </summary>
	private Vector3 panel_locationPos;

	private Vector3 panel_offset;

	public GameObject equippedStoneItem;

	private List<EquipedStoneItem> equippedStoneList;

	public GameObject canEquipStoneItem;

	private List<EquipedStoneItem> canEquipStoneItemList;

	public UIGrid canEquipStoneGrid;

	public UIScrollView ItemScrollView;

	private List<InvGameItem> canEquipStone;

	/// <summary>
	/// Stone types accepted by the selected column, taken from columnTypeDict.
	/// </summary>
	private List<StoneGoodsSubtype> canEquipTyep;

	/// <summary>
	/// Selected column, 1-based; it starts at 1 and is reset to 1 each time the view is enabled.
	/// </summary>
	private short equipColumn;

	/// <summary>
	/// Maps each column to its accepted stone types; built once from the mosaic config table on
	/// first use and kept for the life of the view.
	/// </summary>
	private Dictionary<int, List<StoneGoodsSubtype>> columnTypeDict;

	public UIButton btnHelp;

	public Transform btnHelpContextTrans;

	public StoneView()
	{
		List<string> list = new List<string>();
		list.Add("武器");
		list.Add("头盔");
		list.Add("衣服");
		list.Add("项链");
		list.Add("手镯");
		list.Add("戒指");
		list.Add("裤子");
		list.Add("护腕");
		list.Add("鞋子");
		list.Add("腰带");
		this.equipPartName = list;
		this.equipItemList = new List<StoneEquipItem>();
		this.equippedStoneList = new List<EquipedStoneItem>();
		this.canEquipStoneItemList = new List<EquipedStoneItem>();
		this.canEquipStone = new List<InvGameItem>();
		this.equipColumn = 1;
		this.columnTypeDict = new Dictionary<int, List<StoneGoodsSubtype>>();
	}

	private void Awake()
	{
		this.panel_locationPos = this.equipPanel.gameObject.transform.localPosition;
		this.panel_offset = this.equipPanel.clipOffset;
		Pool.GetComponent<UIEventListener>(this.btnHelp).onClick = new UIEventListener.VoidDelegate(this.OnClickbtnHelp);
	}

	private void OnClickbtnHelp(GameObject go)
	{
		TextTip.show(1);
	}

	private void OnEnable()
	{
		EventManager.instance.AddEventListener(EventManager.instance, "REFRESH_CHOOSED_PART_STONE_INFOS", new EventListener(this._OnRefresh), false, false);
		EventManager.instance.AddEventListener(EventManager.instance, "PUTON_STONE", new EventListener(this._PutOnStone), false, false);
		EventManager.instance.AddEventListener(EventManager.instance, "PUTOFF_STONE", new EventListener(this._PutOFFStone), false, false);
		this.equipColumn = 1;
		this.RefreshAll();
		this.equipPanel.gameObject.transform.localPosition = this.panel_locationPos;
		this.equipPanel.clipOffset = this.panel_offset;
	}

	private void OnDisable()
	{
		EventManager.instance.RemoveEventListener(EventManager.instance, "REFRESH_CHOOSED_PART_STONE_INFOS", new EventListener(this._OnRefresh));
		EventManager.instance.RemoveEventListener(EventManager.instance, "PUTON_STONE", new EventListener(this._PutOnStone));
		EventManager.instance.RemoveEventListener(EventManager.instance, "PUTOFF_STONE", new EventListener(this._PutOFFStone));
		// Stops any pending YieldCreateEquipParts coroutines so rows are not built while the view
		// is hidden.
		base.StopAllCoroutines();
	}

	private void _PutOFFStone(params object[] args)
	{
		// A removed stone goes back to the backpack, so nothing is sent when the backpack is full;
		// args[0] must be a boxed short cell id.
		if (ManagerTemplate<ItemManager>.instance.isBackpackFull())
		{
			TipsManager.ShowOTTip("BackpackFullTips", new string[0]);
		}
		else
		{
			short cell = (short)args[0];
			ProtocolManager.instance.SendMessage(CommandCode.TEAR_DOWN_GEMSTONE_REQ, new TearDownGemstoneReq
			{
				cell = cell,
				column = this.equipColumn
			});
		}
	}

	/// <summary>
	/// Picks the first open, empty cell of the selected column whose mosaic config accepts the
	/// stone's type (args[1], boxed int) and asks the server to inlay args[0] (boxed long goods id)
	/// there; if no cell fits, nothing is sent. For example, if cell 1 holds a stone, cell 2 is
	/// open but accepts only type 3, and cell 3 accepts type 5, a type-5 stone goes to cell 3.
	/// </summary>
	private void _PutOnStone(params object[] args)
	{
		GemstoneCellInfo[] cells = null;
		for (int i = 0; i < this.gsir.gemstone_column_info.Length; i++)
		{
			if (this.gsir.gemstone_column_info[i].column == this.equipColumn)
			{
				cells = this.gsir.gemstone_column_info[i].cells;
				break;
			}
		}
		if (cells != null)
		{
			int gemType = (int)args[1];
			int cellId = -1;
			for (int j = 0; j < cells.Length; j++)
			{
				if (cells[j].is_open == 1 && cells[j].goods_id == 0)
				{
					GemstoneCellMosaicCfg genStoneCfg = ManagerTemplate<PlayerManager>.instance.GetGenStoneCfg(this.equipColumn, cells[j].cell);
					if (genStoneCfg != null && genStoneCfg.gemstoneType != null)
					{
						for (int k = 0; k < genStoneCfg.gemstoneType.Count; k++)
						{
							if (genStoneCfg.gemstoneType[k].type == gemType)
							{
								cellId = cells[j].cell;
								break;
							}
						}
					}
					if (cellId != -1)
					{
						break;
					}
				}
			}
			if (cellId != -1)
			{
				long goodsid = (long)args[0];
				ProtocolManager.instance.SendMessage(CommandCode.MOSAIC_GEMSTONE_REQ, new MosaicGemstoneReq
				{
					cell = (short)cellId,
					column = this.equipColumn,
					goodsid = goodsid
				});
			}
		}
	}

	public void RefreshAll()
	{
		// Order matters: CreateEquipParts reloads gsir, which the other two builders read.
		this.CreateEquipParts();
		this.CreateChoosedEquipColumns();
		this.CreateCanEquipStones(this.equipColumn);
	}

	private void _OnRefresh(params object[] args)
	{
		// args[0] must be a boxed short column number; gsir is not reloaded here, so the slots
		// show the last response that was read.
		this.equipColumn = (short)args[0];
		this.CreateCanEquipStones(this.equipColumn);
		this.CreateChoosedEquipColumns();
	}

	private void CreateEquipParts()
	{
		this.gsir = ManagerTemplate<PlayerManager>.instance.nGemstoneInfoResp;
		// With no response yet, the existing rows are left as they are.
		if (this.gsir == null)
		{
			return;
		}
		// The template stays hidden; only its clones are shown.
		this.equipItem.SetActive(false);
		for (int i = 0; i < this.gsir.gemstone_column_info.Length; i++)
		{
			base.StartCoroutine(this.YieldCreateEquipParts(i));
		}
	}

	private IEnumerator YieldCreateEquipParts(int index)
	{
		// Waits index frames, so row 0 is built at once, row 1 one frame later, and so on.
		for (int count = 0; index > count; count++)
		{
			yield return null;
		}
		StoneEquipItem equipItemCell = null;
		GameObject go;
		// A new clone goes under the template's parent and takes the template's scale and
		// position.
		if (index >= this.equipItemList.Count)
		{
			Vector3 tempPos = this.equipItem.transform.localPosition;
			go = UnityEngine.Object.Instantiate(this.equipItem);
			equipItemCell = go.GetComponent<StoneEquipItem>();
			go.transform.parent = this.equipItem.transform.parent;
			go.transform.localScale = this.equipItem.transform.localScale;
			go.transform.localPosition = tempPos;
			this.equipItemList.Add(equipItemCell);
		}
		else
		{
			go = this.equipItemList[index].gameObject;
			equipItemCell = this.equipItemList[index];
		}
		go.SetActive(true);
		// Rows carry a 1-based column number, matching equipColumn.
		equipItemCell.CachedColumn = index + 1;
		equipItemCell.SetInfo(this.gsir.gemstone_column_info[index], this.equipPartName[index]);
	}

	private void CreateChoosedEquipColumns()
	{
		this.equippedStoneItem.SetActive(false);
		// Always five slots. Cells are read from gemstone_column_info at equipColumn-1, so the
		// array must be ordered by column and each column must hold at least five cells.
		for (int i = 0; i < 5; i++)
		{
			GameObject gameObject;
			EquipedStoneItem equipedStoneItem;
			if (i >= this.equippedStoneList.Count)
			{
				Vector3 localPosition = this.equippedStoneItem.transform.localPosition;
				gameObject = UnityEngine.Object.Instantiate(this.equippedStoneItem);
				equipedStoneItem = gameObject.GetComponent<EquipedStoneItem>();
				gameObject.transform.parent = this.equippedStoneItem.transform.parent;
				gameObject.transform.localScale = this.equippedStoneItem.transform.localScale;
				gameObject.transform.localPosition = localPosition;
				this.equippedStoneList.Add(equipedStoneItem);
			}
			else
			{
				gameObject = this.equippedStoneList[i].gameObject;
				equipedStoneItem = this.equippedStoneList[i];
			}
			gameObject.SetActive(true);
			// Without a response the slots are shown but keep their previous contents.
			if (this.gsir != null)
			{
				equipedStoneItem.SetInfo(this.equipColumn, this.gsir.gemstone_column_info[this.equipColumn - 1].cells[i], i, false);
			}
		}
		this.ItemScrollView.ResetPosition();
		this.canEquipStoneGrid.Reposition();
	}

	private void CreateCanEquipStones(int colume)
	{
		this.canEquipStoneItem.SetActive(false);
		List<GemstoneCellMosaicCfg> data = ManagerTemplate<PlayerManager>.instance.nCfgGemstoneCellMosaicTbl.data;
		// Built on the first call only: each config row adds its accepted types to its column's
		// list, so a column's list gathers the types of all its cells.
		if (this.columnTypeDict.Count == 0)
		{
			for (int i = 0; i < data.Count; i++)
			{
				if (!this.columnTypeDict.ContainsKey(data[i].column))
				{
					List<StoneGoodsSubtype> value = new List<StoneGoodsSubtype>(data[i].gemstoneType);
					this.columnTypeDict.Add(data[i].column, value);
				}
				else
				{
					this.columnTypeDict[data[i].column].AddRange(data[i].gemstoneType);
				}
			}
		}
		// colume must be a column present in the config table, or the lookup throws.
		this.canEquipTyep = this.columnTypeDict[colume];
		// Maps subtype to level for each stone already inlaid in the selected column; Add throws
		// if two inlaid stones share a subtype.
		Dictionary<int, int> dictionary = new Dictionary<int, int>();
		for (int j = 0; this.gsir != null && j < this.gsir.gemstone_column_info.Length; j++)
		{
			if (this.gsir.gemstone_column_info[j].column == this.equipColumn)
			{
				GemstoneCellInfo[] cells = this.gsir.gemstone_column_info[j].cells;
				for (int k = 0; k < cells.Length; k++)
				{
					if (cells[k].goods_id != 0)
					{
						Goodscfg goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(cells[k].goods_id);
						if (goodsCfg != null)
						{
							dictionary.Add(goodsCfg.subtype, goodsCfg.level);
						}
					}
				}
				break;
			}
		}
		this.canEquipStone.Clear();
		for (int l = 0; l < this.canEquipTyep.Count; l++)
		{
			List<InvGameItem> itemListBySubtype = ManagerTemplate<ItemManager>.instance.GetItemListBySubtype(this.canEquipTyep[l].type);
			for (int m = 0; m < itemListBySubtype.Count; m++)
			{
				// A backpack stone is listed only if it outranks the inlaid stone of the same
				// subtype, or has any level above 0 when none is inlaid. With a level-3 stone of
				// subtype 7 inlaid, subtype-7 stones of levels 2, 3 and 4 yield only the level-4
				// one.
				int setLevel = 0;
				if (dictionary.ContainsKey(itemListBySubtype[m].itemcfg.subtype))
				{
					setLevel = dictionary[itemListBySubtype[m].itemcfg.subtype];
				}
				if (itemListBySubtype[m].itemcfg.level > setLevel)
				{
					this.canEquipStone.Add(itemListBySubtype[m]);
				}
			}
		}
		this.canEquipStone.Sort(new ItemManager.SortGemItemByTypeAndId());
		for (int n = 0; n < this.canEquipStone.Count; n++)
		{
			GameObject gameObject;
			EquipedStoneItem equipedStoneItem;
			if (n >= this.canEquipStoneItemList.Count)
			{
				Vector3 localPosition = this.canEquipStoneItem.transform.localPosition;
				gameObject = UnityEngine.Object.Instantiate(this.canEquipStoneItem);
				equipedStoneItem = gameObject.GetComponent<EquipedStoneItem>();
				gameObject.transform.parent = this.canEquipStoneItem.transform.parent;
				gameObject.transform.localScale = this.canEquipStoneItem.transform.localScale;
				gameObject.transform.localPosition = localPosition;
				this.canEquipStoneItemList.Add(equipedStoneItem);
			}
			else
			{
				gameObject = this.canEquipStoneItemList[n].gameObject;
				equipedStoneItem = this.canEquipStoneItemList[n];
			}
			gameObject.SetActive(true);
			equipedStoneItem.SetInfo(this.equipColumn, this.canEquipStone[n].miteminfo.goods_id, true);
			equipedStoneItem.sb.SetInfo(this.canEquipStone[n].miteminfo.goods_id, this.canEquipStone[n], false, false, this.canEquipStone[n].miteminfo.total);
		}
		// Pooled rows beyond the current count are hidden rather than destroyed.
		for (int num2 = this.canEquipStone.Count; num2 < this.canEquipStoneItemList.Count; num2++)
		{
			this.canEquipStoneItemList[num2].gameObject.SetActive(false);
		}
		this.ItemScrollView.ResetPosition();
		this.canEquipStoneGrid.Reposition();
	}
}
