/*
 * Map chest object: UpdateChestInfo stores the server record and picks the icon from its config,
 * checkInCover fades the chest when its grid cell is covered, and OpenChest destroys it two
 * seconds later.
 */
using UnityEngine;
using Config;

public class MapChestItem : MonoBehaviour, IMapDepth
{
    public tk2dSprite spIcon;

    public NetProtocol.ChestInfo mapChestInfo = null;
    Config.SceneChestInfo cfgInfo = null;
	
    public Transform getTransform()
    {
        return gameObject.transform;
    }

    public GameObject parentObj()
    {
        return gameObject;
    }

    public DepthData setDepth(DepthData data)
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, data.AddPosz());
        return data;
    }

    public void checkInCover()
    {
        if (MapSceneManager.PathGrid != null)
        {
            // The cell index comes from the chest's x and y; when no path grid is loaded the alpha
            // is left unchanged.
            int index = MapSceneManager.PathGrid.GetIndex(mapChestInfo.x, mapChestInfo.y);
            if (MapSceneManager.PathGrid.IsNodeCovered(index))
            {
                gameObject.GetComponent<UISprite>().alpha = 0.5f;
            }
            else
            {
                gameObject.GetComponent<UISprite>().alpha = 1;
            }
        }
    }

    public void UpdateChestInfo(NetProtocol.ChestInfo mapitem)
    {
        mapChestInfo = mapitem;
        // With no config for this id the record is still stored, but the icon keeps its current
        // sprite.
        cfgInfo = ManagerTemplate<MapChestManager>.instance.GetChestCfgInfo((int)mapitem.cid);
        if (cfgInfo != null)
        {
            spIcon.SetSprite(ManagerTemplate<MapItemManager>.instance.ItemCollectionData, cfgInfo.resID);
        }
    }

    public void OpenChest()
    {
        Invoke("OpenDestory", 2.0f);
    }
    void OpenDestory()
    {
        Destroy(gameObject);
    }
}
