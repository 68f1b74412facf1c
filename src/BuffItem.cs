/*
 * Map object for a buff pickup that holds the server's MapBuff record, given through setData and
 * read back through buffData, and sorts itself by depth through IMapDepth.
 */
using UnityEngine;
using Config;
using PrireLin.Managers;
using PrireLin;
using NetProtocol;

public class BuffItem : MonoBehaviour,IMapDepth {
    NetProtocol.MapBuff itemData = null;
	void Start () {
	
	}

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
        // Only z changes, set to the value data.AddPosz() returns; x and y stay where they were
        // placed.
        transform.position = new Vector3(transform.position.x, transform.position.y, data.AddPosz());
        return data;
    }

    public void setData(MapBuff rs)
    {
        this.itemData = rs;
    }

    public MapBuff buffData
    {
        get { return this.itemData; }
    }
}
