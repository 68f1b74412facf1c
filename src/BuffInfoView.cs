/*
 * Shows up to twelve visible buffs in a grid of pre-made BuffUnit slots. A button toggles the list
 * and announces it, a close button hides it, and a detail panel describes one buff. UpdateBuffInfo
 * refills the slots from the given list, and ShowBuffDes fills or hides the detail panel.
 */
using System.Collections.Generic;
using PrireLin.Managers;
using UnityEngine;

public class BuffInfoView : MonoBehaviour
{
    public List<BuffUnit> buffUnitList;
    public UIGrid buffGrid;
    public GameObject Buffdescribe;
    public UILabel txtBuffName;
    public UILabel txtBuffType;
    public UILabel txtBuffDes;
    public UILabel txtBuffLeftTime;
    public UISprite spBG;
    public GameObject objBuffListView;
    public UIButton btnClose;
    public UIButton btnShowBuff;
    UILabel btnBuffName;
    public UIScrollView scrollView;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickedClose;
        Pool.GetComponent<UIEventListener>(btnShowBuff).onClick = OnClickedShowBuff;
        // The label is found in Start, so an UpdateBuffInfo call before Start leaves the button
        // text untouched.
        btnBuffName = btnShowBuff.GetComponentInChildren<UILabel>();

    }


    void OnClickedShowBuff(GameObject go)
    {
        // Toggles the list, but always sends true with SHOW_BY_BUFFCLICK whichever way it turned.
        objBuffListView.gameObject.SetActive(!objBuffListView.activeInHierarchy);
        EventManager.instance.DispatchEvent(EventManager.instance, "SHOW_BY_BUFFCLICK", true);

    }


    void OnClickedClose(GameObject go)
    {
        objBuffListView.gameObject.SetActive(false);
        Buffdescribe.gameObject.SetActive(false);
        EventManager.instance.DispatchEvent(EventManager.instance, "HIDE_BY_BUFFCLICK", false);
    }

    /// <summary>
    /// Hidden buffs are removed from the caller's own list, so the caller sees the filtered list
    /// afterwards.
    /// </summary>
    public void UpdateBuffInfo(List<BuffData> buffdatalist)
    {
        // 移除非show的buff
        buffdatalist.RemoveAll(e => { return e.infoCfg.isShow == 0; });

        // Unity's bool conversion is false for a null or destroyed label. The count covers every
        // shown buff, even beyond twelve.
        if ((bool)btnBuffName)
        {
            btnBuffName.text = "BUFFX" + buffdatalist.Count.ToString();
        }

        foreach (var item in buffUnitList)
        {
            item.ResetBuffUnit();
            item.gameObject.SetActive(false);
        }
        Buffdescribe.SetActive(false);
        int needShowCount = buffdatalist.Count;
        // Caps the visible slots at twelve and at the number of slots: 15 buffs light up 12.
        if (needShowCount > 12)
        {
            needShowCount = 12;
        }

        for (int i = 0; i < needShowCount; i++)
        {
            if (buffUnitList.Count > i)
            {
                buffUnitList[i].gameObject.SetActive(true);
            }
        }

        buffGrid.Reposition();

        // Data is assigned up to the slot count, so with more than twelve slots, slots past twelve
        // get data but stay hidden.
        for (int i = 0; i < buffdatalist.Count && i < buffUnitList.Count; i++)
        {
            buffUnitList[i].SetBuffUnit(buffdatalist[i]);
        }

        // A second layout pass runs once five or more slots are shown, after the units have been
        // filled.
        if (needShowCount >= 5)
        {
            buffGrid.Reposition();
        }
        scrollView.Press(true);
    }


    public void ShowBuffDes(bool isShow, BuffDes des=null)
    {
        // A null des hides the panel even when isShow is true.
        if (isShow && des!=null)
        {
            Buffdescribe.SetActive(true);
            txtBuffName.text = des.buffName;
            txtBuffType.text = OTManager.instance.GetOT("TITLE_TYPE") + des.buffType;
            txtBuffDes.text = des.buffDes;
            txtBuffLeftTime.text = des.buffLeftTime;
        }
        else
        {
            Buffdescribe.SetActive(false);
        }
    }
}
