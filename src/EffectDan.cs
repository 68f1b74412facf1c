/*
 * Plays a two-stage reward effect chosen by step. Step 1 hides N and the item, moves this object
 * to N's position, and shows each nList object in turn for two frames. Any other step shows the
 * reward from path in a slot that rises in 8 steps of nTime, stays for 10 s, then hides and shows
 * N again.
 */
using UnityEngine;
using System.Collections;
using NetProtocol;
using System.Collections.Generic;

public class EffectDan : MonoBehaviour
{
    public float nTime;
    public GameObject item;
    public GameObject N;

    public List<GameObject> nList = new List<GameObject>();
    public NetProtocol.RewardCfgData path;
    public int step = 1;

    public void Play()
    {
        gameObject.SetActive(true);
        if (step == 1)
        {
            // Only step 1 stops running coroutines, so another step can start while an earlier one
            // is still running.
            StopAllCoroutines();
        }
        StartCoroutine(PlayFun());
    }

    private CommonItemSlot cis;

    void Start()
    {
        cis = ManagerTemplate<UIManager>.instance.createItemSlot(item.gameObject, UIManager.ObjectType.OT_ITEM);
    }

    void SetShow(int id)
    {
        for (int i = 0; i < nList.Count; i++)
        {
            nList[i].SetActive(id == i);
        }
    }

    IEnumerator PlayFun()
    {
        if (step == 1)
        {
            N.SetActive(false);
            item.SetActive(false);
            // -1 matches no index, so every nList object is hidden.
            SetShow(-1);
            gameObject.transform.position = N.gameObject.transform.position;
            for (int i = 0; i < nList.Count; i++)
            {
                SetShow(i);
                yield return 0;
                yield return 0;
            }
            yield break;
        }
        item.SetActive(true);
        cis.GetComponent<Transform>().localPosition = new Vector3(0, 0, 0);
        cis.UpdateCommonItemSlot(path.goodsid, path.goodsnum, true, false, CommonItemSlot.ShowLevelType.strength);
        cis.gameObject.SetActive(true);
        for (int i = 0; i < 8; i++)
        {
            cis.GetComponent<Transform>().localPosition = new Vector3(0, i * 10, 0);
            yield return new WaitForSeconds(nTime);
        }
        yield return new WaitForSeconds(10f);
        cis.gameObject.SetActive(false);
        item.SetActive(false);
        N.SetActive(true);
        yield break;
    }
}
