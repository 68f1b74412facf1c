/*
 * Tracks goods dropped on the map and the auto-pickup logic built on them. Server sync messages
 * add, update and remove ResourceGood records, which are kept by id and by grid cell. Pooled
 * PickableItem views are created for them as soon as the scene is loaded, or later when the
 * scene-init event arrives. Pickup queries keep only items whose ownership window allows the local
 * player and whose category is enabled, then choose by category priority and grid distance.
 * Requests go to the server, and the pickup response makes views fly and drops them from tracking.
 * OnInit registers every listener, and OnDispose resets state before unregistering them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using NetProtocol;
using PrireLin.Managers;

public class MapItemManager : ManagerTemplate<MapItemManager>
{
    /// <summary>
    /// Live item views keyed by goods id. Most pickup queries iterate its values, and RemoveItem
    /// and OnPickUp drop entries through DictionRemovePickableItem.
    /// </summary>
    private Dictionary<long, PickableItem> mItemDict = new Dictionary<long, PickableItem>();
    /// <summary>
    /// Team drop info keyed by drop id. OP_ADD replaces it with a new dictionary, OP_SET merges
    /// into it and the delete ops prune it. ReSet leaves it untouched.
    /// </summary>
    private Dictionary<int, TeamDropInfo> mDicTeamDrop = new Dictionary<int, TeamDropInfo>();

    /// <summary>
    /// Ids that GetPickableDrop skips. In this class it is only read and cleared, by
    /// ResetPickedDict and ReSet.
    /// </summary>
    private Dictionary<long, ResourceGood> mDicHasPicked = new Dictionary<long, ResourceGood>();
    /// <summary>
    /// Goods grouped by grid cell, keyed by a Vector2 built from integer x,y so equal cells compare
    /// exactly. A cell can hold several goods, and a key stays after its list empties.
    /// </summary>
    private Dictionary<Vector2, List<ResourceGood>> mDicPickableItemPos = new Dictionary<Vector2, List<ResourceGood>>();
    /// <summary>
    /// Server records keyed by id, kept even when no view exists yet, so OnSeneEntered can build
    /// views for them after the scene loads.
    /// </summary>
    private Dictionary<long, ResourceGood> mDicResourceGood = new Dictionary<long, ResourceGood>();

    /// <summary>
    /// Recently deleted ids. RemoveItem clears it once it passes 20 entries, so it holds at most
    /// 21.
    /// </summary>
    private HashSet<long> mHashDeleteItem = new HashSet<long>();

    /// <summary>
    /// Static, so it is shared by all instances and survives ReSet. ItemCollectionData builds it
    /// once and caches it.
    /// </summary>
    private static tk2dSpriteCollectionData mTk2dSpreitePickableItemCollection;
    private GameObject mLayerMap = null;

    /// <summary>
    /// Atlas text and texture filled by the async loader callbacks. ItemCollectionData prefers them
    /// when both have arrived.
    /// </summary>
    private string mStringCollection;
    private Texture mTextureCollection;
    /// <summary>
    /// Enabled auto-pickup categories. While it is empty, GetPickableDrop returns null at once.
    /// </summary>
    private List<MapItemPickUpGoodsType> pickUpGoodsEnumList = new List<MapItemPickUpGoodsType>();
    public MapItemManager()
    {
    }
    /// <summary>
    /// Adds only when absent, so the list never holds duplicates and one Remove in
    /// DelMapItemPickUpEnum clears a category.
    /// </summary>
    public void SetMapItemPickUpEnum(MapItemPickUpGoodsType type)
    {
        if (!pickUpGoodsEnumList.Contains(type))
        {
            pickUpGoodsEnumList.Add(type);
        }

    }
    public void DelMapItemPickUpEnum(MapItemPickUpGoodsType type)
    {
        if (pickUpGoodsEnumList.Contains(type))
        {
            pickUpGoodsEnumList.Remove(type);
        }
    }
    public bool IsPickUpEnum(MapItemPickUpGoodsType type)
    {
        return pickUpGoodsEnumList.Contains(type);
    }

    /// <summary>
    /// Builds the atlas on first access. If both async pieces are present they are used. Otherwise
    /// both are reloaded synchronously from Resources, overwriting whichever single piece had
    /// already arrived.
    /// </summary>
    public tk2dSpriteCollectionData ItemCollectionData
    {
        get
        {
            if (mTk2dSpreitePickableItemCollection == null)
            {
                if (mTextureCollection != null && mStringCollection != null)
                {
                    mTk2dSpreitePickableItemCollection = tk2dSpriteCollectionData.CreateFromTexturePacker(tk2dSpriteCollectionSize.ForTk2dCamera(), mStringCollection, mTextureCollection);
                }

                else
                {
                    mStringCollection = (Resources.Load("UI/Atlas/AtlasPackICON2/2dIcon") as TextAsset).text;
                    mTextureCollection = Resources.Load("UI/Atlas/AtlasPackICON2/icon") as UnityEngine.Texture;
                    mTk2dSpreitePickableItemCollection = tk2dSpriteCollectionData.CreateFromTexturePacker(tk2dSpriteCollectionSize.ForTk2dCamera(), mStringCollection, mTextureCollection);
                }
            }

            return mTk2dSpreitePickableItemCollection;
        }
    }

    /// <summary>
    /// Public entry to ReSet, which recycles all views and clears the per-map state.
    /// </summary>
    public void reset()
    {
        ReSet();
    }
    #region  Setting Config

    /// <summary>
    /// These four setting checks treat only the value 1 as enabled, so any other value means off.
    /// </summary>
    public bool CanPickMedic()
    {
        return SettingManager.instance.autoAtkData.IsPickMedic == 1;
    }

    public bool CanPickStone()
    {
        return SettingManager.instance.autoAtkData.IsPickStone == 1;
    }

    public bool CanPickEquip()
    {
        return SettingManager.instance.autoAtkData.IsPickEquip == 1;
    }

    public bool CanPickCoin()
    {
        return SettingManager.instance.autoAtkData.IsPickCoin == 1;
    }

    #endregion

    /// <summary>
    /// Shows or hides each view depending on whether the grid node under its position lies in the
    /// hero's sight area. A null entry ends the whole pass early, so later items keep their current
    /// state.
    /// </summary>
    public void UpdateItemSight()
    {
        
        foreach (var item in mItemDict.Values)
        {
            if (item == null)
            {
                return;
            }

            var itemPos = MapSceneManager.PathGrid.GetNode(item.transform.position);
            if (PlayerManager.instance.IsInHeroSightArea(itemPos))
            {
                if (!item.gameObject.activeInHierarchy)
                {
                    item.gameObject.SetActive(true);
                }
            }
            else if (item.gameObject.activeInHierarchy)
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the list stored for that exact cell, or null if the cell never had goods. The list
    /// can be empty, because removals take goods out of the list but keep its key.
    /// </summary>
    public List<ResourceGood> GetPickableDrop(UnityEngine.Vector2 vec)
    {
        if (mDicPickableItemPos.ContainsKey(vec))
        {
            return mDicPickableItemPos[vec];
        }

        return null;
    }

    /// <summary>
    /// Only calls PickObject when the cell has a list, even an empty one. PickObject then rescans
    /// every view for a matching position.
    /// </summary>
    public void CheckPickItem(UnityEngine.Vector2 pickPos)
    {
        List<ResourceGood> itemList = GetPickableDrop(pickPos);
        if (itemList != null)
        {
            PickObject(pickPos);
            
        }
    }

    /// <summary>
    /// Clears the skip set, so GetPickableDrop can choose those ids again.
    /// </summary>
    public void ResetPickedDict()
    {
        mDicHasPicked.Clear();
    }

    /// <summary>
    /// Sorts candidates into five category buckets and picks from the first bucket with a goods
    /// within 10 cells. The order is equip, props, chip, medic, then coin. Example: an equip 12
    /// cells away and a props goods 3 cells away gives props, because the equip bucket yields null
    /// past the 10-cell cap.
    /// </summary>
    public ResourceGood GetPickableDrop(ResourceGood lastPickedItem = null)
    {
        if (pickUpGoodsEnumList.Count == 0)
        {
            return null;
        }
        ResourceGood minDistinceItem = null;
        float minDistince = 1000;

        List<ResourceGood> listEquipGoods = new List<ResourceGood>();
        List<ResourceGood> listPropsGoods = new List<ResourceGood>();
        List<ResourceGood> listChip = new List<ResourceGood>();
        List<ResourceGood> listMedic = new List<ResourceGood>();
        List<ResourceGood> listCoin = new List<ResourceGood>();

        foreach (var item in mItemDict.Values)
        {
            //防止捡到已经掉落却还未接收到销毁请求的物品
            if (mDicHasPicked.ContainsKey(item.mResourceGood.id))
            {
                continue;
            }

            if (item == null)
            {
                continue;
            }

            var goods = item.mResourceGood;
            // lastPickedItem is compared by reference, so only that same record object is skipped.
            if ((lastPickedItem != null) && (lastPickedItem == goods))
            {
                continue;
            }

            bool IsCanPickupItem = IsCanPickUpItem(goods);

            // The classification mirrors IsCanPickUpItem. Coins are matched by the COIN1 subtype
            // or the COIN1 id, and anything unmatched counts as props.
            Config.Goodscfg itemCfg = ItemManager.instance.GetGoodsCfg(goods.goods_id);
            if (IsCanPickupItem)
            {
                if (itemCfg.type == (int)Config.GODDSTYPE.GODDSTYPE_EQUIP)
                {
                    listEquipGoods.Add(goods);
                }
                else if (itemCfg.type == (int)Config.GODDSTYPE.GODDSTYPE_CHIP)
                {
                    listChip.Add(goods);
                }
                else if (itemCfg.type == (int)Config.GODDSTYPE.GODDSTYPE_MEDIC)
                {
                    listMedic.Add(goods);
                }
                else if (itemCfg.subtype == (int)Config.GOODSSUBTYPE.COIN1 || itemCfg.id == (int)Config.GOODSID.GOODSID_COIN1)
                {

                    listCoin.Add(goods);
                }
                else
                {
                    listPropsGoods.Add(goods);
                }
            }
        }

        // Each later bucket is tried only while nothing was found within range. The value 1000
        // passed in means the 10-cell cap is the real limit.
        if (listEquipGoods.Count > 0)
        {
            minDistinceItem = GetMinDistinceDropItem(listEquipGoods, minDistince);
        }

        if (minDistinceItem == null && listPropsGoods.Count > 0)
        {
            minDistinceItem = GetMinDistinceDropItem(listPropsGoods, minDistince);
        }

        if (minDistinceItem == null && listChip.Count > 0)
        {
            minDistinceItem = GetMinDistinceDropItem(listChip, minDistince);
        }

        if (minDistinceItem == null && listMedic.Count > 0)
        {
            minDistinceItem = GetMinDistinceDropItem(listMedic, minDistince);
        }

        if (minDistinceItem == null && listCoin.Count > 0)
        {
            minDistinceItem = GetMinDistinceDropItem(listCoin, minDistince);
        }

        return minDistinceItem;

    }

    /// <summary>
    /// Uses Chebyshev distance, the larger of |dx| and |dy|, from the hero's current grid cell, and
    /// keeps goods only up to 10. Example: hero (5,5) and goods (8,2) gives 3, while goods (5,16)
    /// gives 11 and is rejected. The strict &lt; keeps the earlier entry on ties.
    /// </summary>
    private ResourceGood GetMinDistinceDropItem(List<ResourceGood> equipGoods, float distance)
    {
        ResourceGood minDistinceItem = null;
        for (int i = 0; i < equipGoods.Count; i++)
        {
            ResourceGood goods = equipGoods[i];

            float tempDistance;

            var heroPos = PlayerManager.heroVO.curGridPos;
            tempDistance = Mathf.Max(Mathf.Abs(heroPos.x - goods.x), Mathf.Abs(PlayerManager.heroVO.curGridPos.y - goods.y));

            if (tempDistance <= 10f && tempDistance < distance)
            {
                minDistinceItem = goods;
                distance = tempDistance;
            }
        }

        return minDistinceItem;
    }

    /// <summary>
    /// Requires IsItemPickable and then the matching enabled category: equip→Equip, chip→Card,
    /// medic→Medicine, COIN1→Coin, others→Item. A category that is not enabled falls through to the
    /// false result.
    /// </summary>
    private bool IsCanPickUpItem(ResourceGood resourceGood)
    {
        bool pickable = false;
        Config.Goodscfg itemCfg = ItemManager.instance.GetGoodsCfg(resourceGood.goods_id);
        if (IsItemPickable(resourceGood))
        {
            if (itemCfg.type == (int)Config.GODDSTYPE.GODDSTYPE_EQUIP)
            {
                if (pickUpGoodsEnumList.Contains(MapItemPickUpGoodsType.Equip))
                {
                    return true;
                }
            }

            else if (itemCfg.type == (int)Config.GODDSTYPE.GODDSTYPE_CHIP)
            {
                if (pickUpGoodsEnumList.Contains(MapItemPickUpGoodsType.Card))
                {
                    return true;
                }
            }

            else if (itemCfg.type == (int)Config.GODDSTYPE.GODDSTYPE_MEDIC)
            {
                if (pickUpGoodsEnumList.Contains(MapItemPickUpGoodsType.Medicine))
                {
                    return true;
                }
            }

            else if ((itemCfg.subtype == (int)Config.GOODSSUBTYPE.COIN1) || (itemCfg.id == (int)Config.GOODSID.GOODSID_COIN1))
            {
                if (pickUpGoodsEnumList.Contains(MapItemPickUpGoodsType.Coin))
                {
                    return true;
                }
            }

            else
            {
                if (pickUpGoodsEnumList.Contains(MapItemPickUpGoodsType.Item))
                {
                    return true;
                }
            }
        }
        return pickable;
    }
    #region 自动拾取

    /// <summary>
    /// True whenever any view is tracked, whether or not it can be picked.
    /// </summary>
    public bool HasPickableItemOnGround()
    {
        return mItemDict.Count > 0;
    }

    /// <summary>
    /// Returns the first GOLD-type goods in dictionary order that the player may pick, and only
    /// while the coin setting is on. This coin test is the GOLD type, not the COIN1 test used by
    /// GetPickableDrop.
    /// </summary>
    public ResourceGood GetPickableMoney()
    {
        foreach (var item in mItemDict.Values)
        {
            if (item == null)
            {
                continue;
            }

            var goods = item.mResourceGood;
            Config.Goodscfg itemCfg = ItemManager.instance.GetGoodsCfg(goods.goods_id);
            if (IsCoin(itemCfg.type) && IsItemPickable(goods) && CanPickCoin())
            {
                return goods;
            }
        }
        return null;
    }

    /// <summary>
    /// Filters by IsCanPickUpItem, so it respects the enabled categories. GetPickableGoodsList
    /// instead ignores categories and only excludes GOLD-type goods.
    /// </summary>
    public List<ResourceGood> GetAutoPickableGoodsList()
    {
        var list = new List<ResourceGood>();
        foreach (var item in mItemDict.Values)
        {
            if (item == null)
            {
                continue;
            }

            var goods = item.mResourceGood;
            if (IsCanPickUpItem(goods))
            {
                list.Add(goods);
            }
        }

        return list;
    }

    /// <summary>
    /// Lists non-GOLD goods the player may pick. PickItems uses its count to test whether the
    /// backpack has room.
    /// </summary>
    public List<ResourceGood> GetPickableGoodsList()
    {
        var list = new List<ResourceGood>();
        foreach (var item in mItemDict.Values)
        {
            if (item == null)
            {
                continue;
            }

            var goods = item.mResourceGood;
            Config.Goodscfg itemCfg = ItemManager.instance.GetGoodsCfg(goods.goods_id);
            if (!IsCoin(itemCfg.type) && IsItemPickable(goods))
            {
                list.Add(goods);
            }
        }

        return list;
    }

    /// <summary>
    /// Local seconds at the last PickItems send. Zero means never sent, which forces the first call
    /// through.
    /// </summary>
    private long mLastDungeonPickTime = 0;

    /// <summary>
    /// Throttled to one request per 5 seconds unless forced. Example: a send at 100, then an
    /// unforced call at 103 returns, while one at 105 sends. The backpack-full tip does not stop
    /// the request. Any exception is logged instead of thrown.
    /// </summary>
    public void PickItems(bool bIsFroce = false)
    {
        try
        {
            if (!HasPickableItemOnGround())
            {
                return;
            }

            if (mLastDungeonPickTime == 0)
            {
                bIsFroce = true;
                mLastDungeonPickTime = TimeManager.instance.CurLocalTimeSec();
            }

            if (!bIsFroce)
            {
                if ((TimeManager.instance.CurLocalTimeSec() - mLastDungeonPickTime < 5))
                {
                    return;
                }
            }

            mLastDungeonPickTime = TimeManager.instance.CurLocalTimeSec();

            var goodsList = MapItemManager.instance.GetPickableGoodsList();
            if (ItemManager.instance.isBackpackFull() || ((goodsList.Count > 0) && ItemManager.instance.isBackpackFullEx(goodsList.Count)))
            {
                TipsManager.ShowTip(201); //战利品栏位满了！
            }
            if (mItemDict.Count > 0)
            {
                // Caps the request at 100 ids. Array.Copy takes the first num keys in dictionary
                // order, whatever their pickability, and the server answer decides what is
                // actually picked.
                int num = Math.Min(100, mItemDict.Count);

                long[] assignArray = new long[num];
                Array.Copy(mItemDict.Keys.ToArray(), assignArray, num);

                MapPickupGoodsReq req = new MapPickupGoodsReq();
                req.auto_ids = assignArray;
                ProtocolManager.instance.SendMessage(CommandCode.MAP_PICKUP_GOODS_REQ, req);
                EventManager.instance.DispatchEvent(MapItemManager.instance, "TOWN_AUTOPICK_TRIGGER");
            }
        }
        catch (Exception e)
        {
            JZLog.LogError("Pick Drop Items Exception, Exception Detail : " + e.ToString(), string.Empty);
        }
    }
    #endregion

    /// <summary>
    /// Collects pickable goods whose view sits at the given position. An unpickable goods shows tip
    /// 312. When the backpack is full, tip 201 shows for each goods and only GODDSTYPE_CARDCRYSTAL
    /// goods are still requested. No request is sent if nothing was collected.
    /// </summary>
    public void PickObject(UnityEngine.Vector2 pickPos)
    {
        List<long> ids = new List<long>();

        foreach (var item in mItemDict.Values)
        {
            if (item.mItemPosition != pickPos)
            {
                continue;
            }

            if (IsItemPickable(item.mResourceGood))
            {
                if (ItemManager.instance.isBackpackFull())
                {
                    TipsManager.ShowTip(201); //战利品栏位满了！
                    Config.Goodscfg itemCfg = ItemManager.instance.GetGoodsCfg(item.mResourceGood.goods_id);
                    if (itemCfg.type == (int)Config.GODDSTYPE.GODDSTYPE_CARDCRYSTAL)
                    {
                        ids.Add(item.mResourceGood.id);//卡片碎片不受背包满限制
                    }
                }
                else
                {
                    ids.Add(item.mResourceGood.id);
                }
            }
            else
            {
                TipsManager.ShowTip(312);
                continue;
            }
        }
        if (ids.Count > 0)
        {
            MapPickupGoodsReq req = new MapPickupGoodsReq();
            req.auto_ids = ids.ToArray();
            ProtocolManager.instance.SendMessage(CommandCode.MAP_PICKUP_GOODS_REQ, req);
        }
    }

    /// <summary>
    /// Ids at or below zero are invalid. Fake drops built with id 0 therefore never pass
    /// DictionAddPickableItem or DictionRemovePickableItem.
    /// </summary>
    public bool IsVaildResourceGood(ResourceGood info)
    {
        if (info == null || info.id <= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// A duplicate id overwrites the stored reference without recycling the previous view.
    /// </summary>
    public void DictionAddPickableItem(PickableItem item)
    {
        if (item == null || !IsVaildResourceGood(item.mResourceGood))
        {
            return;
        }

        if (mItemDict.ContainsKey(item.mResourceGood.id))
        {
            mItemDict[item.mResourceGood.id] = item;
        }
        else
        {
            mItemDict.Add(item.mResourceGood.id, item);
        }
    }

    /// <summary>
    /// Also drops the server record, but only when the view was tracked. The per-cell list is left
    /// alone, and RemoveItem(PickableItem, bool) handles that.
    /// </summary>
    public void DictionRemovePickableItem(PickableItem item)
    {
        if (item == null || !IsVaildResourceGood(item.mResourceGood))
        {
            return;
        }
        if (!mItemDict.ContainsKey(item.mResourceGood.id))
        {
            return;
        }
        mItemDict.Remove(item.mResourceGood.id);
        if (!mDicResourceGood.ContainsKey(item.mResourceGood.id))
        {
            return;
        }
        mDicResourceGood.Remove(item.mResourceGood.id);
    }

    /// <summary>
    /// Registers protocol and event handlers. When the item loader has a version config, it also
    /// starts async loads of the atlas text and texture, whose callbacks fill the fields
    /// ItemCollectionData reads.
    /// </summary>
    protected override void OnInit()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.TEAM_DROPS_RESP, OnTeamDrops);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_GOOD_SYN_RESP, OnMapResSyn);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_PICKUP_GOODS_RESP, OnPickUp);

        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_GET_HONOR_RESP, _OnGetMapHonor);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_CHEST_BOX_SYN_RESP, _OnGetMapChest);
        ProtocolManager.instance.AddProtocolListent(CommandCode.FAKE_DROPS_RESP, _OnGetMapFakeDrops);

        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_INITED", OnSeneEntered);
        EventManager.instance.AddEventListener(EventManager.instance, "HERO_ACTION_CHANGE", OnHeroActionChange);

        if (VersionManager.instance.GetVersionConfig(ResConfig.ITEM_LOADER_NAME) != null)
        {
            AniResManager.instance.GetTextAsset(ResConfig.ITEM_LOADER_NAME, "UI/Atlas/AtlasPackICON2/2dIcon", OnGetCollectionData);
            AniResManager.instance.GetTexture(ResConfig.ITEM_LOADER_NAME, "UI/Atlas/AtlasPackICON2/icon", OnGetCollectionTex);

        }
    }

    /// <summary>
    /// Resets first, so pooled views are returned while the manager is still wired, then removes
    /// every listener added in OnInit.
    /// </summary>
    protected override void OnDispose()
    {
        ReSet();

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TEAM_DROPS_RESP, OnTeamDrops);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_GOOD_SYN_RESP, OnMapResSyn);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_PICKUP_GOODS_RESP, OnPickUp);

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_GET_HONOR_RESP, _OnGetMapHonor);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_CHEST_BOX_SYN_RESP, _OnGetMapChest);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FAKE_DROPS_RESP, _OnGetMapFakeDrops);

        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_INITED", OnSeneEntered);
        EventManager.instance.RemoveEventListener(EventManager.instance, "HERO_ACTION_CHANGE", OnHeroActionChange);
    }

    /// <summary>
    /// Recycles each view to the pool and clears all per-map dictionaries, plus the path-grid
    /// occupancy that PickableItem keeps. Team drops, enabled categories, the pick timer and the
    /// static atlas survive.
    /// </summary>
    private void ReSet()
    {
        foreach (var item in mItemDict.Values)
        {
            if (item == null)
            {
                continue;
            }

            Pool.Recycle(item.gameObject);
        }

        mDicHasPicked.Clear();
        mItemDict.Clear();
        mDicResourceGood.Clear();
        mDicPickableItemPos.Clear();
        mHashDeleteItem.Clear();

        PickableItem.CleanPathGridIndex();
    }

    /// <summary>
    /// Fetches the texture from AniResManager again with no callback and stores the result.
    /// </summary>
    private void OnGetCollectionTex()
    {
        mTextureCollection = AniResManager.instance.GetTexture(ResConfig.ITEM_LOADER_NAME, "UI/Atlas/AtlasPackICON2/icon", null);
    }

    /// <summary>
    /// Stores the atlas text only when the asset is non-null, so a failed load leaves the field as
    /// it was.
    /// </summary>
    private void OnGetCollectionData()
    {
        TextAsset resTex = AniResManager.instance.GetTextAsset(ResConfig.ITEM_LOADER_NAME, "UI/Atlas/AtlasPackICON2/2dIcon", null);
        if (resTex != null)
        {
            mStringCollection = resTex.text;
        }
    }

    //开箱子
    private void _OnGetMapChest(params object[] args)
    {
    }
    //迷雾发物
    private void TraversePathGrid(int iIndex, int iCell, Action<int, int, int> callBack)
    {
        // Visits the square of side 2*iCell+1 centred on iIndex, clipped to the map and skipping
        // blocked nodes, and passes row, column and index to the callback. Example: iCell 2 covers
        // up to 25 cells.
        int iMaxRow = MapSceneManager.MapData.row;
        int iMaxColumn = MapSceneManager.MapData.column;

        int iCenterRow = MapSceneManager.PathGrid.GetRow(iIndex);
        int iCenterColumn = MapSceneManager.PathGrid.GetColumn(iIndex);

        int curRow = 0;
        int curColumn = 0;
        int curIndex = 0;

        for (int row = -iCell; row <= iCell; ++row)
        {
            curRow = iCenterRow + row;

            if (curRow < 0 || curRow >= iMaxRow)
            {
                continue;
            }

            for (int col = -iCell; col <= iCell; ++col)
            {
                curColumn = iCenterColumn + col;

                if (curColumn < 0 || curColumn >= iMaxColumn)
                {
                    continue;
                }

                // GetIndex takes the column first, then the row.
                curIndex = MapSceneManager.PathGrid.GetIndex(curColumn, curRow);
                if (MapSceneManager.PathGrid.IsNodeBlocked(curIndex))
                {
                    continue;
                }

                callBack(curRow, curColumn, curIndex);
            }
        }
    }

    //找到指定范围的不重复的点集(不考虑效率)
    private List<int> GetDropItemPathNode(int x, int y, int iCount)
    {
        // Radius grows by 2 per round, and a round is only traversed when its square could hold
        // iCount nodes or the cap is reached. Example: iCount 30 skips radius 2 (25 cells) and
        // scans radius 4 (81). The bound is checked before the increment, so a final round can
        // reach radius 12.
        var mListNotExist = new List<int>();
        var mListExist = new List<int>();
        int iIndex = MapSceneManager.PathGrid.GetIndex(x, y);
        //开始选取四周3x3的区域
        int iCurCell = 0;
        int iCellMax = 10;
        while (mListNotExist.Count < iCount && iCurCell <= iCellMax)
        {
            iCurCell += 2;
            //最后一轮 或者 没有吗必要这样搜索！
            if (iCurCell >= iCellMax || (iCurCell * 2 + 1) * (iCurCell * 2 + 1) >= iCount)
            {
                mListExist.Clear();
                mListNotExist.Clear();
                //遍历
                TraversePathGrid(iIndex, iCurCell, (curRow, curCol, curIndex) =>
                {
                    if (PickableItem.IsExistPathGridIndex(curIndex))
                    {
                        mListExist.Add(iIndex);
                    }
                    else
                    {
                        mListNotExist.Add(curIndex);
                    }
                });
            }
        }
        // With no free node, the centre is used, which keeps the list non-empty so the doubling
        // loop below ends.
        if (mListNotExist.Count == 0)
        {
            mListNotExist.Add(iIndex);
        }
        //少了就重复组合
        if (mListNotExist.Count < iCount)
        {
            // Occupied entries are added only when the free nodes fall short of iCount.
            mListNotExist.AddRange(mListExist);
        }
        // Doubles the list until it is long enough. Example: 3 nodes and iCount 10 gives 3, 6,
        // then 12.
        while (mListNotExist.Count < iCount)
        {
            mListNotExist.AddRange(mListNotExist);
        }
        //打乱
        mListExist.Clear();
        // Fisher-Yates style draw into mListExist; every pooled entry is moved, so the result
        // holds as many nodes as the pooled list, at least iCount. Callers index it by goods
        // position.
        while (mListNotExist.Count > 0)
        {
            // The integer Random.Range excludes its upper bound, so the index is always valid.
            var iRandIndex = UnityEngine.Random.Range(0, mListNotExist.Count);
            mListExist.Add(mListNotExist[iRandIndex]);
            mListNotExist.RemoveAt(iRandIndex);
        }
        return mListExist;
    }

    private void _OnGetMapFakeDrops(params object[] args)
    {
        // Any non-OK result is ignored and no fake items appear.
        if ((int)args[0] != (int)ErrorCodeEnum.OK)
        {
            return;
        }
        float fTime = (2f);         //飞行两秒
        var data = args[1] as FakeDropsResp;

        // The returned list has at least goods.Length entries, so mList[i] below is always in
        // range.
        var mList = GetDropItemPathNode(data.fake_drop.x, data.fake_drop.y, data.fake_drop.goods.Length);

        ArrayUtils.ForEach(ref data.fake_drop.goods, (info, i) =>
        {
            // Temporary record: id 0 keeps it out of mItemDict, and valid_time 0 makes it pickable
            // by anyone. The -1 position is never used because the index overload places the view.
            var mapitem = new ResourceGood();
            mapitem.id = 0;
            mapitem.goods_id = info.type;
            mapitem.x = -1;
            mapitem.y = -1;
            mapitem.valid_time = 0;
            mapitem.owner_type = 0;
            mapitem.owner_id = null; //如果是有主的物资，这里的链表里存的是多个人的ID，谁在前面就像谁先抢占 这里只考虑不同阵营，不考虑团队归属的情况

            var mItem = CreateItem(mList[i], mapitem, true);       //创建一个临时的掉物品
            mItem.SetEnableFly(true, fTime);
        });
        //延迟发服务器物品
        DelayPickFakeDrop.SetDelay(data.fake_drop, fTime * 2.3f);
    }

    private void _OnGetMapHonor(params object[] args)
    {
        // The result code is not checked. The honor label is spawned next to the honor button. The
        // cell centre is projected to screen space with the main camera, then back into world
        // space with the UI camera at zero depth, and the tween runs from there to the button.
        var data = args[1] as MapGetHonorResp;
        GameObject go = Pool.Get(ResConfig.HONOR_ITEM, ManagerTemplate<UIManager>.instance.MainMenuUI.actionButtonGroup.btnHonor.transform.parent);
        go.GetComponent<PickUpFlyItem>().txtInfo.text = data.honor.ToString();
        go.transform.localScale = new Vector3(1, 1, 0);
        Vector3 pos = Camera.main.WorldToScreenPoint(MapSceneManager.PathGrid.GetCellCenter(data.x, data.y));

        pos.z = 0f;
        go.transform.position = Scene.Instance.uiCamera2D.ScreenToWorldPoint(pos);
        go.GetComponent<TweenPosition>().from = go.transform.localPosition;
        go.GetComponent<TweenPosition>().to = ManagerTemplate<UIManager>.instance.MainMenuUI.actionButtonGroup.btnHonor.transform.localPosition;

    }
    private void OnHeroActionChange(params object[] args)
    {

    }

    #region 服务器
    /// <summary>
    /// Builds views for every stored record that has none, then applies sight visibility to all
    /// views.
    /// </summary>
    private void OnSeneEntered(params object[] args)
    {
        foreach (var mapItem in mDicResourceGood.Values)
        {
            var mUnityPos = new UnityEngine.Vector2(mapItem.x, mapItem.y);
            var item = GetPickableItem(mapItem.id);
            if (item == null)
            {
                CreateItem(mUnityPos, mapItem);
            }
        }
        UpdateItemSight();
    }

    private void OnPickUp(params object[] args)
    {
        // On success, each returned id that has a local view flies and leaves tracking. The fly
        // delay is 0 for a single goods and 1 for several. The pickup sound plays once, even if no
        // id matched. PICK_ITEM is dispatched whatever the result.
        var data = args[1] as MapPickupGoodsResp;

        if ((int)args[0] == (int)ErrorCodeEnum.OK)
        {
            if (ItemManager.instance.isBackpackFull())
            {
                TipsManager.ShowTip(201);//战利品栏位满了！
            }

            float fDelay = (data.goods_ids.Length <= 1) ? 0 : 1;
            foreach (var item in data.goods_ids)
            {
                var trans = GetPickableItem(item);
                if (null == trans)
                {
                    // Ids with no local item are skipped; the rest of the list still flies and
                    // is removed.
                    continue;
                }

                trans.SetEnableFly(true, fDelay);
                DictionRemovePickableItem(trans);

            }
            MusicManager.instance.pickMoneyMusic();
        }
        else
        {
            ErrorLogManager.instance.SendErrorLog("pick item error!   " + data.status);
        }

        EventManager.instance.DispatchEvent(EventManager.instance, "PICK_ITEM");
    }

    /// <summary>
    /// Non-OK results are ignored. The panel is refreshed after add and set, and told to remove
    /// entries after delete.
    /// </summary>
    private void OnTeamDrops(params object[] args)
    {
        if ((int)args[0] != (int)ErrorCodeEnum.OK)
        {
            return;
        }

        var data = args[1] as TeamDropsResp;

        switch (data.op)
        {
            case ProtocolDef.OP_ADD:
                {
                    // OP_ADD starts from a fresh dictionary. A repeated id within one message
                    // makes Dictionary.Add throw.
                    mDicTeamDrop = new Dictionary<int, TeamDropInfo>();
                    foreach (var item in data.drops)
                    {
                        mDicTeamDrop.Add(item.id, item);
                    }

                    if (mDicTeamDrop.Count > 0)
                    {
                        GameObject drops = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Map/DropsPanel", false);
                        if (drops != null)
                            drops.GetComponent<DropsPanel>().SetData(mDicTeamDrop);
                    }
                }
                break;
            case ProtocolDef.OP_SET:
                {
                    // OP_SET overwrites existing ids and adds new ones, keeping the entries it
                    // does not mention.
                    for (int i = 0; i < data.drops.Length; i++)
                    {
                        var drop = data.drops[i];
                        if (mDicTeamDrop.ContainsKey(drop.id))
                        {
                            mDicTeamDrop[drop.id] = drop;
                        }
                        else
                        {
                            mDicTeamDrop.Add(drop.id, drop);
                        }
                    }
                }
                if (mDicTeamDrop.Count > 0)
                {
                    GameObject drops = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Map/DropsPanel", false);
                    if (drops != null)
                        drops.GetComponent<DropsPanel>().SetData(mDicTeamDrop);
                }
                break;
            case ProtocolDef.OP_DEL:
            case ProtocolDef.OP_DELALL:
                // OP_DELALL behaves like OP_DEL and removes only the listed ids.
                for (int i = 0; i < data.drops.Length; i++)
                {
                    mDicTeamDrop.Remove(data.drops[i].id);
                }
                GameObject dropsGo = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Map/DropsPanel", false);
                if (dropsGo != null)
                    dropsGo.GetComponent<DropsPanel>().Remove(data.drops);
                break;
        }
    }

    /// <summary>
    /// Processes adds and updates first, then deletes, so an id both added and deleted in one
    /// message ends up removed.
    /// </summary>
    private void MapResSyn(MapGoodSynResp resp)
    {
        bool isGreatItemEnter = false;
        for (int i = 0; i < resp.add_goods.Length; i++)
        {
            var item = resp.add_goods[i];
            var mUnityPos = new UnityEngine.Vector2(item.x, item.y);

            var mItem = GetPickableItem(item.id);
            //原来没有这个物资
            if (mItem == null)
            {
                // The id may already be in mDicResourceGood without a live item (for example,
                // before the scene has loaded); the newer record replaces it.
                mDicResourceGood[item.id] = item;
                // New goods join the list for their cell. A view is created now only if the scene
                // is loaded, otherwise OnSeneEntered creates it.
                if (mDicPickableItemPos.ContainsKey(mUnityPos))
                {
                    mDicPickableItemPos[mUnityPos].Add(item);
                }
                else
                {
                    mDicPickableItemPos.Add(mUnityPos, new List<ResourceGood>() { item });
                }
                if (MapSceneManager.IsSceneLoaded)
                {
                    CreateItem(mUnityPos, item);
                }

                if (ItemManager.instance.isGreatGoods(item.goods_id))
                {
                    isGreatItemEnter = true;
                }
            }
            //原来有这个物资
            else
            {
                if (mItemDict.ContainsKey(item.id))
                {
                    // Existing views get their data refreshed with flying enabled and a 0.1
                    // duration.
                    mItemDict[item.id].UpdatePickItemInfo(item, true, 0.1f);
                }
                if (mDicPickableItemPos.ContainsKey(mUnityPos))
                {
                    // Removing by id first keeps one entry per id in this cell's list.
                    mDicPickableItemPos[mUnityPos].RemoveAll((e) => { return e.id == item.id; });//先删除列表中的旧数据
                    mDicPickableItemPos[mUnityPos].Add(item);
                }
                else
                {
                    mDicPickableItemPos.Add(mUnityPos, new List<ResourceGood>() { item });
                }
            }
        }//end for

        //播放音效
        if (isGreatItemEnter)
        {
            MusicManager.instance.dropGreatItemMusic();
        }
        else if (resp.add_goods.Length > 0)
        {
            MusicManager.instance.dropBadItemMusic();
        }

        foreach (var item in resp.del_good_ids)
        {
            RemoveItem(item);
        }
        if (MapSceneManager.instance.CurPickUpType == Config.ConfigGroup.PICK_UP_TYPE_KEY)      //自动拾取才延迟捡东西：遗物不捡
        {
            // The delay passed is 3 / Time.deltaTime, for example 150 at 0.02 s per frame. The
            // forced PickItems skips the 5-second throttle, and the instance check covers a
            // manager disposed in the meantime.
            DelayCallManager.Instance().AddDelay(msgArg =>
            {
                if (ManagerTemplate<MapItemManager>.instance == null)
                {
                    return;
                }
                MapItemManager.instance.PickItems(true);          //捡垃圾，解决堵到角落的物品
            }, null, (int)((3 / Time.deltaTime)));
        }
    }

    private void OnMapResSyn(params object[] args)
    {
        if ((int)args[0] != (int)ErrorCodeEnum.OK)
        {
            return;
        }

        // Exceptions from the sync are logged here, so one bad message does not escape the
        // protocol handler.
        var data = args[1] as MapGoodSynResp;

        try
        {
            MapResSyn(data);
        }
        catch (Exception e)
        {
            JZLog.LogError("Map Drop Item Sync Exception, Exception Detail : " + e.ToString(), string.Empty);
        }
    }


    /// <summary>
    /// Removes the view (if any) and the record, and remembers the id. Example: with 21 remembered
    /// ids, the next removal clears the set and leaves just the new id.
    /// </summary>
    private void RemoveItem(long id)
    {
        var mItem = GetPickableItem(id);
        RemoveItem(mItem, true);
        mDicResourceGood.Remove(id);
        if (mHashDeleteItem.Count > 20)
        {
            mHashDeleteItem.Clear();
        }
        mHashDeleteItem.Add(id);

    }

    private void RemoveItem(PickableItem item, bool IsRemoveView)
    {
        // A null view is skipped, which is why RemoveItem(long) still removes the record itself
        // afterwards.
        if (item == null)
        {
            return;
        }
        DictionRemovePickableItem(item);
        // The cell is taken from the record's x,y, matching how MapResSyn keyed the list.
        var mUnityPos = new UnityEngine.Vector2(item.mResourceGood.x, item.mResourceGood.y);
        if (mDicPickableItemPos.ContainsKey(mUnityPos))
        {
            mDicPickableItemPos[mUnityPos].Remove(item.mResourceGood);
        }

        if (IsRemoveView)
        {
            Pool.Recycle(item.gameObject);
            // Setting item to null only clears the local parameter.
            item = null;
        }
    }
    #endregion

    #region
    //判断是否可以拾取
    private bool IsItemPickable(ResourceGood itemData)
    {
        // Goods past valid_time are open to everyone. Before then, the local player needs an owner
        // entry whose time has passed and whose ids contain them. Example: valid_time 200 at
        // server time 150, with an entry time of 120 listing the player, gives true, while an
        // entry time of 180 gives false.
        long ServerTime = TimeManager.instance.CurServerTimeSec();
        if (itemData.valid_time < ServerTime)
        {
            return true;
        }

        var ownerId = ArrayUtils.Find(ref itemData.owner_id, (ownerItem) =>
        {
            if (ownerItem.time < ServerTime && ownerItem.ids.Contains(PlayerManager.me.id))
            {
                return true;
            }
            return false;
        });

        return ownerId != null;
    }

    #endregion

    #region 判断物资类型
    private bool IsMedic(int itemType)
    {
        return (itemType == (int)Config.GODDSTYPE.GODDSTYPE_MEDIC);
    }

    /// <summary>
    /// GOLD type only, unlike the COIN1 subtype and id test used for the coin bucket.
    /// </summary>
    private bool IsCoin(int itemType)
    {
        return (itemType == (int)Config.GODDSTYPE.GODDSTYPE_GOLD);
    }

    private bool IsStone(int itemType)
    {
        return (itemType == (int)Config.GODDSTYPE.GODDSTYPE_STONE);
    }


    private bool CanPickAllItem()
    {
        return SettingManager.instance.autoAtkData.IsPickAllItem == 1;
    }

    #endregion

    #region 创建物资
    /// <summary>
    /// Looks up live views only. A record without a view returns null.
    /// </summary>
    private PickableItem GetPickableItem(long ID)
    {
        if (mItemDict.ContainsKey(ID))
        {
            return mItemDict[ID];
        }
        return null;
    }

    private PickableItem CreateItem(UnityEngine.Vector2 pos, ResourceGood mapitem, bool isEnableFly = false)
    {
        // Casts the Vector2 back to integer grid coordinates to get the node index, and the view
        // is placed at that cell's centre.
        int index = MapSceneManager.PathGrid.GetIndex((int)pos.x, (int)pos.y);
        Vector3 position = MapSceneManager.PathGrid.GetCellCenter(index);

        return CreateItemPriveate(position, mapitem, index, isEnableFly);
    }
    private PickableItem CreateItem(int iIndex, ResourceGood mapitem, bool isEnableFly = false)
    {
        var position = MapSceneManager.PathGrid.GetCellCenter(iIndex);

        return CreateItemPriveate(position, mapitem, iIndex, isEnableFly);
    }


    /// <summary>
    /// Finds the ground layer once and caches it. It takes a pooled view, places and activates it,
    /// sets its data with a 2-second fly duration, and marks the node as occupied for
    /// GetDropItemPathNode. The view is not added to mItemDict here.
    /// </summary>
    private PickableItem CreateItemPriveate(Vector3 position, ResourceGood mapitem, int iIndex, bool isEnableFly = false)
    {

        if (mLayerMap == null)
        {
            mLayerMap = GameObject.Find("GroundItemLayer");
        }
        GameObject goPickableItem = Pool.Get("UI/Prefab/Map/Item", mLayerMap.transform);
        goPickableItem.transform.position = position;
        goPickableItem.SetActive(true);
        var item = goPickableItem.GetComponentInChildren<PickableItem>();
        item.UpdatePickItemInfo(mapitem, isEnableFly, 2f);

        item.AddPathGridIndex(iIndex);
        return item;
    }
    #endregion
}
