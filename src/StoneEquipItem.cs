/*
 * Shows one equipment column in the gem view. It holds five StoneBt2 sockets, the part name and
 * icon of the item equipped there, a bind lock and a red point. Awake clones the sockets from a
 * hidden template. SetInfo fills the header at once and the sockets one per frame through
 * coroutines. When the toggle turns on, the column number is broadcast so other views can show its
 * gems. On enable, column 1 selects itself after the frame ends. OnDisable cancels pending fills.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using PrireLin.Managers;
using Config;

public class StoneEquipItem : MonoBehaviour
{

    /// <summary>
    /// YieldSetInfo reads info.cells[index] for each socket, so every column's cells array needs at
    /// least this many entries.
    /// </summary>
    private const int stoneCount = 5;
    public UILabel partName;
    public UnityEngine.GameObject nTempSteonBt;
    public UIToggle toggle;
    /// <summary>
    /// Column number used for the red point lookup and the toggle event. It must be set through
    /// CachedColumn before SetInfo or any toggle.
    /// </summary>
    private short cachedColumn;
    /// <summary>
    /// 部件开锁情况
    /// </summary>
    public UISprite locks;
    /// <summary>
    /// 部件图标
    /// </summary>
    public UISprite icon;
    public UISprite icon_color;
    public ButtonHint hint;
    public UIGrid grid;
    List<StoneBt2> mMyStoneList = new List<StoneBt2>();
    public int CachedColumn
    {
        // The value is truncated to short.
        set { cachedColumn = (short)value; }
    }
    void Awake()
    {
        //注意！Toggle绑定的UIEventListener无法跟踪！所以这里换成事件绑定！
        EventDelegate.Add(toggle.onChange, onToggleChange);
        nTempSteonBt.gameObject.SetActive(false);

        for (int i = 0; i < stoneCount; i++)
        {
            GameObject clone = null;
            var tempTf = nTempSteonBt.transform.localPosition;
            // Each clone starts at the template's position under the same parent. grid.Reposition
            // in SetInfo lays them out later.
            clone = UnityEngine.Object.Instantiate(nTempSteonBt);
            clone.transform.parent = nTempSteonBt.transform.parent;
            clone.transform.localScale = nTempSteonBt.transform.localScale;
            clone.transform.localPosition = tempTf;
            clone.SetActive(true);
            StoneBt2 tmpSBT = null;

            tmpSBT = clone.GetComponent<StoneBt2>();

            mMyStoneList.Add(tmpSBT);
        }
    }
    void OnEnable()
    {
        // Waits until the end of the frame, then turns on the toggle for column 1 only. Column 1
        // is selected by default, and its change event fires.
        StartCoroutine(EnableFristColumn());
    }
    public void SetRedPoint()
    {
        if (hint)
        {
            hint.gameObject.SetActive(PlayerManager.instance.IsStoneRedPointShowByIndex(cachedColumn));
        }
    }

    IEnumerator EnableFristColumn()
    {
        yield return new WaitForEndOfFrame();
        if (cachedColumn == 1 && toggle != null)
        {
            this.toggle.value = true;
        }
    }

    void onToggleChange()
    {
        if (toggle.value == true)
        {
            // Broadcasts only when the toggle turns on, so a deselect sends nothing.
            EventManager.instance.DispatchEvent(EventManager.instance, "REFRESH_CHOOSED_PART_STONE_INFOS", cachedColumn);
        }
    }

    void OnDestroy()
    {
        EventDelegate.Remove(toggle.onChange, onToggleChange);
    }

    public void SetInfo(NetProtocol.GemstoneColumnInfo columnInfo, string _partName)
    {
        SetRedPoint();
        partName.text = _partName;

        // Finds the equipped item whose slot equals the column. If none is found, the lock is
        // hidden and both icons are cleared.
        InvGameItem igi = ManagerTemplate<ItemManager>.instance.EquipList.Find(e => (int)e.slot == columnInfo.column);
        if (igi == null)
        {
            locks.gameObject.SetActive(false);
            icon.spriteName = string.Empty;
            icon_color.spriteName = string.Empty;
        }
        else
        {
            this.icon.spriteName = igi.mitemcfg.icon;
            // The lock shows for any bind state other than unbound.
            this.locks.gameObject.SetActive(igi.miteminfo.bind != ConfigGroup.GOOD_BIND_TYPE_UNBIND);
            icon_color.spriteName = igi.colorsprite;
        }
        for (int i = 0; i < mMyStoneList.Count; i++)
        {
            // Socket i is filled i frames later. YieldSetInfo breaks at once for index 0, so
            // socket 0 fills synchronously.
            StartCoroutine(YieldSetInfo(columnInfo, i));
        }
        this.grid.Reposition();
    }

    IEnumerator YieldSetInfo(NetProtocol.GemstoneColumnInfo info, int index)
    {
        // Yields once per count below index. For example, index 2 yields twice before filling.
        for (int count = 0; true; count++)
        {
            if(index <= count)
                break;
            yield return null;
        }
        mMyStoneList[index].SetInfoEx(info.cells[index]);
        this.grid.Reposition();
    }

    void OnDisable()
    {
        // Stops unfinished socket fills and the default selection, so sockets not yet filled keep
        // their old content.
        StopAllCoroutines();
    }
}
