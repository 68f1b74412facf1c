/*
 * Shows one tile of the current map as a tk2d sprite and places it on a grid. ShowTexture stores
 * the tile's file name, index, optional map data and optional UI grid indices. resOnComplate then
 * asks a loader for the tile's sprite collection. The async result goes through OnGetObjComp into
 * setTileMap, which sets the sprite, positions the tile and activates it. ShowTextureFromResources
 * instead builds the sprite from a pooled texture, and recycle hands the object back to the pool.
 */
using UnityEngine;

using Loader = PrireLin.Loader;
using VersionInfo = PrireLin.Managers.Helper;
using System;

public class MapTileView : MonoBehaviour
{
#region View参数
    public tk2dSprite SP;
#endregion
    #region 参数

    /// <summary>
    /// One-based, row-major tile number that GetIndexRowAndCol turns into a row and a column;
    /// recycle sets it back to 0.
    /// </summary>
    private int TileIndex = 0;
    /// <summary>
    /// If either UI index is left at -1, setTileMap places the tile by TileIndex instead of by
    /// these UI indices.
    /// </summary>
    private int _uiTileIndexX = -1;
    private int _uiTileIndexY = -1;
    private Config.MapMaskBase _mapData = null;
    public int locationCol;
    public int locationRow;

    public Loader.AssetsLoader mapLoader = null;
    VersionInfo.VersionVO versionVO = null;

    private bool isFinish = false;
    public bool IsFilish
    {
        get
        {
            return isFinish;
        }
    }

    #endregion

    
    #region private属性
    public string MapResID
    {
        get
        {
            return ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().resId.ToString();
        }
    }
    #endregion

    #region 出入口

    private string CurTileFileName;
    private string collectionSuffix = "_collection";

    #endregion

    #region 公共方法

    #region 创建Tile

    public static void StartLoad(string resId, System.Action callBack)
    {

    }

    #endregion


    /// <summary>
    /// 地图加载完成
    /// </summary>
    public void resOnComplate(int index, Loader.AssetsLoader ld)
    {
        // For resId 12 and index 3 the request is for map_12_3_collection.
        string mapid = ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().resId.ToString();
        string assetName = "map_" + mapid + "_" + index;
        // The result arrives later in OnGetObjComp, and setTileMap then picks the sprite by
        // CurTileFileName, so ShowTexture must have run first.
        ld.GetObjectAsync(assetName + collectionSuffix, OnGetObjComp);
    }

    /// <summary>
    /// 开始显示Tile
    /// </summary>
    public void ShowTexture(string TileFileName, int tileIndex, Config.MapMaskBase mapData = null, string resId = null, int uiTileIndexX = -1, int uiTileIndexY = -1)
    {
        // This only stores state; the UI indices default to -1, so a reused view drops the indices
        // of an earlier tile.
        TileIndex = tileIndex;
		_uiTileIndexX = uiTileIndexX;
		_uiTileIndexY = uiTileIndexY;
        _mapData = mapData;
        CurTileFileName = TileFileName;
    }

    //显示动态的地图块
    public bool ShowTextureFromResources(string MapResID, string CurTileFileName)
    {
        string realFileName = "UI/Map/" + MapResID + "/" + CurTileFileName; //也需要对地图分路径
        Texture texture = Pool.GetPrefab(realFileName) as Texture;
        // The name must have an integer after its first underscore, or int.Parse throws.
        int index = int.Parse(CurTileFileName.Split('_')[1]);
        if (texture != null)
        {
            tk2dSpriteFromTexture spriteTexture = gameObject.GetComponent<tk2dSpriteFromTexture>();
            if (spriteTexture == null)
                spriteTexture = gameObject.AddComponent<tk2dSpriteFromTexture>();
            spriteTexture.texture = texture;
            tk2dBaseSprite.Anchor anchor = tk2dBaseSprite.Anchor.MiddleCenter;
            tk2dSpriteCollectionSize sizeSetting = new tk2dSpriteCollectionSize();
            spriteTexture.Create(sizeSetting, texture, anchor);
            // Placement uses the TileIndex stored by ShowTexture.
            this.transform.localPosition = GetTiledLocalPosByIndex(TileIndex);
            return true;
        }
        return false;
    }

    public void OnGetObjComp(object obj)
    {
        // A null result leaves the tile inactive and IsFilish false.
        if (obj == null) return;
        GameObject tempTile = obj as GameObject;
        tk2dSpriteCollectionData collection = tempTile.GetComponent<tk2dSpriteCollectionData>();
        setTileMap(collection);
    }

    //设置为地图块
    public void setTileMap(tk2dSpriteCollectionData collection)
    {
        // This is set first, so a failing SetSprite still leaves the tile marked finished, placed
        // and shown.
        isFinish = true;
        try
        {
            if (collection != null)
            {
                SP.SetSprite(collection, CurTileFileName);
            }
        }
        catch (Exception e)
        {
            JZLog.LogError("MapTileView setTileMap:SP.SetSprite Exception : " + e, string.Empty);
            JZLog.LogError("tk2dCollectionDataName : " + collection.name + "assetName : " + collection.assetName + " spriteCollectionName : " + collection.spriteCollectionName + " CurTileFileName : " + CurTileFileName, string.Empty);
        }
        // A negative order draws the tile beneath sprites that have higher sorting orders.
        SP.SortingOrder = -3;
        if (_uiTileIndexX != -1 && _uiTileIndexY != -1)
        {
            this.transform.localPosition = GetTiledLoacalPosByUiIndex(_uiTileIndexX, _uiTileIndexY);
        }
        else
        {
            this.transform.localPosition = GetTiledLocalPosByIndex(TileIndex);
        }


        this.gameObject.SetActive(true);
    }

    #region 获取地图上当前块的位置

    Vector3 GetTiledLocalPosByIndex(int indexNum)
    {
        Vector3 posVec = Vector3.zero;
        MapCreator.rowAndCol indexRC = new MapCreator.rowAndCol();
        #region 根据切片的位置获取切片行列位置

        // Map data passed to ShowTexture takes precedence over the scene's shared map data.
        Config.MapMaskBase mapData = _mapData != null ? _mapData : MapSceneManager.MapData;
        indexRC = this.GetIndexRowAndCol(indexNum, mapData.imgRowNum, mapData.imgColumnNum);

        // As a side effect, the computed cell is kept in the public location fields.
        locationCol = indexRC.col;
        locationRow = indexRC.row;

        #endregion

        #region 根据切片的行列位置获取切片的局部位置

        // The x step works out to 166, while y uses 167; index 5 in a 3-column grid gives row 2,
        // column 2 and position (166, -167).
        posVec.x = (indexRC.col - 1) * 167 - (indexRC.col - 1) * 1;
        posVec.y = -(indexRC.row - 1) * 167;

        #region 地图切片对应关系

        //     1       2      3


        //     4       5      6


        //     7       8      9

        #endregion



        #endregion

        return posVec;
    }

    //通过UI索引直接获取位置
    public Vector3 GetTiledLoacalPosByUiIndex(int uiIndexX, int uiIndexY)
    {
        Vector3 posVec = Vector3.zero;
        // UI indices are one-based, so (3, 2) gives (332, -166).
        posVec.x = (uiIndexX - 1) * 166;
        posVec.y = -(uiIndexY - 1) * 166;
        return posVec;
    }

    private MapCreator.rowAndCol GetIndexRowAndCol(int indexNum, int totalRow, int totalCol)
    {
        MapCreator.rowAndCol indexRC = new MapCreator.rowAndCol();
        int row = 0;
        // The quotient is rounded up: with 3 columns, index 5 gives row 2 and column 5 - 3 = 2,
        // and index 6 gives row 2 and column 3. Index 0 yields row 0 and column totalCol, and
        // totalCol must not be 0.
        if ((indexNum % totalCol) != 0)
        {
            row = (indexNum / totalCol) + 1;
        }
        else
        {
            row = indexNum / totalCol;
        }

        int col = 0;
        col = indexNum - ((row - 1) * totalCol);
        indexRC.row = row;
        indexRC.col = col;
        return indexRC;
    }

    #endregion

    #region 重置View回池中

    public void recycle()
    {
        // Only the index and the finished flag are reset; ShowTexture overwrites the remaining
        // tile fields on reuse.
        TileIndex = 0;
        isFinish = false;
        this.gameObject.name = ResConfig.MAP_TILE_VIEW;
        Pool.Recycle(this.gameObject, false);
    }

    #endregion

    /// <summary>
    /// 获取地图加载进度
    /// </summary>
    public float process()
    {
        return mapLoader == null ? 0 : mapLoader.GetProgress();
    }
    #endregion

}
