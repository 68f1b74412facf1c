/*
 * Keeps the tree's fruit objects in step with the server's fruit array and gives each fruit a
 * fixed slot from fruitsPosList. A fruit's slot index is saved in PlayerPrefs under its id, so the
 * fruit reappears in the same place later. Create removes objects for vanished fruits, reserves
 * stored slots, then places new fruits in free slots. Only fruits that arrive on a later Create
 * call get the fly-in effect. When a fruit raises the collect event, ripe fruits play their exit
 * and the collect request follows half a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;

public class FuirtCreater : MonoBehaviour
{
    public GameObject tempFuirt;

    private bool isNeedEffect;
    private List<GameObject> fruitItemList = new List<GameObject>();
    public List<Vector3> fruitsPosList = new List<Vector3>();

    private List<GameObject> removeList = new List<GameObject>();

    private List<int> hasUsePos = new List<int>();

    void Start()
    {
        isNeedEffect = false; 
        EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance, "GUILD_COLLECT_FRUITS", _OnCollectingFruits);
    }

    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<GuildManager>.instance, "GUILD_COLLECT_FRUITS", _OnCollectingFruits);    
    }

    private void RemoveFruitObj(NetProtocol.GuildTreeFruitsInfo[] fruits)
    {
        //删除PlayerPref
        if (fruits.Length == 0)
        {
            // An empty array deletes the saved keys "1" through the slot count.
            for (int s = 1; s <= fruitsPosList.Count; s++)
            {
                PlayerPrefs.DeleteKey(s.ToString());
            }
            
        }

        for (int i = 0; i < fruitItemList.Count; i++)
        {
            GameObject obj = fruitItemList[i];
            NetProtocol.GuildTreeFruitsInfo temp = System.Array.Find(fruits, e => e.id == obj.GetComponent<Fuirt>().info.id);
            if (temp == null)
            {
                removeList.Add(obj);
            }
        }

        // Objects are gathered first and removed after the scan, so fruitItemList is not changed
        // while it is being iterated.
        foreach (GameObject obj in removeList)
        {
            fruitItemList.Remove(obj);
            DestroyImmediate(obj);
        }

        removeList.Clear();
    }

    public void Create(NetProtocol.GuildTreeFruitsInfo[] fruits)
    {        
        RemoveFruitObj(fruits);
        hasUsePos.Clear();
        // Stored slots are reserved before any placement so a new fruit cannot take a slot another
        // fruit already owns. For example, with 3 slots, fruit A saved at 1 and a new fruit B, B
        // gets slot 0.
        for (int i = 0; i < fruits.Length && i < fruitsPosList.Count; i++)
        {
            int storedPos = PlayerPrefs.GetInt(fruits[i].id.ToString(), -1);
            if (storedPos != -1)
            {
                hasUsePos.Add(storedPos);
            }
        }
        for (int i = 0; i < fruits.Length; i++)
        {
            GameObject fuirtGo = fruitItemList.Find(e => e.GetComponent<Fuirt>().info.id == fruits[i].id);
            if (fuirtGo == null)
            {
                fuirtGo = NGUITools.AddChild(gameObject, tempFuirt);
                fruitItemList.Add(fuirtGo);
            }
            fuirtGo.SetActive(true);
            // Fruits beyond the slot count are activated but never placed or given info.
            if (i < fruitsPosList.Count)
            {
                //位置是否可用
                if (PlayerPrefs.GetInt(fruits[i].id.ToString(), -1) == -1)
                {
                    //寻找可用位置
                    int pos = FindCanUsePos();
                    hasUsePos.Add(pos);
                    // 应该摆放的位置
                    fuirtGo.transform.localPosition = fruitsPosList[pos];

                    PlayerPrefs.SetInt(fruits[i].id.ToString(), pos);
                    fuirtGo.GetComponent<Fuirt>().SetInfo(fruits[i], isNeedEffect ? true : false);
                }
                else
                {
                    int usePos = PlayerPrefs.GetInt(fruits[i].id.ToString());
                    hasUsePos.Add(usePos);
                    // 应该摆放的位置
                    fuirtGo.transform.localPosition = fruitsPosList[usePos];
                    fuirtGo.GetComponent<Fuirt>().SetInfo(fruits[i], false);
                }
            } 
        }

        // This call uses up the seed positions. Fruits added in a later call without fresh seeds
        // appear in place.
        ManagerTemplate<GuildManager>.instance.fruitSeedLocalPositions.Clear();
        isNeedEffect = true;
    }

    public int FindCanUsePos()
    {
        for (int s = 0;s < fruitsPosList.Count; s++)
        {
            if(!hasUsePos.Contains(s))
            {
                return s;
            }
        }
        // When every slot is taken, slot 0 is shared.
        return 0;
    }

    public void _OnCollectingFruits(params object[] data)
    {
        Fuirt item = null;
        for(int i = 0; i < fruitItemList.Count; i ++)
        {
            item = fruitItemList[i].GetComponent<Fuirt>();
            if (null != item && item.IsCanGet())
            {
                item.Disappear();
            }
        }        
        // The request is sent 0.5 seconds after the exits start, whether or not any fruit was
        // ripe. Objects are removed by the next Create call whose array no longer lists them.
        StartCoroutine(CollectFruits());
    }

    IEnumerator CollectFruits()
    {
        yield return new WaitForSeconds(0.5f);
        NetProtocol.GuildTreeCollectReq req = new NetProtocol.GuildTreeCollectReq();
        ProtocolManager.instance.SendMessage(CommandCode.GUILD_TREE_COLLECT_REQ, req);
    }
}
