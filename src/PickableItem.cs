/*
 * Represents a dropped item on the map, from its drop animation until it flies into the hero.
 * UpdatePickItemInfo binds a server goods record, registers the item with MapItemManager, fills
 * the label and icon from the goods config and arms flying through DelayCallManager. Start and
 * Update animate the drop. FlyEffect, called back repeatedly by DelayCallManager, waits for the
 * drop and the delay, then pulls the item to the hero and destroys it. A static list shared by all
 * items records the path grid indices that items hold.
 */
using UnityEngine;
using System.Collections.Generic;
public class PickableItem : MonoBehaviour
{
    /// <summary>
    /// 掉落脚本私有状态
    /// </summary>
    enum DropStatus
    {
        None = 0,
        Droping = 1,
        End = 2
    }

    /// <summary>
    /// 飞动状态
    /// </summary>
    enum FlyStatus
    {
        None = 0,
        Wait = 1,
        Flying = 2,
    }

    public UnityEngine.Vector2 mItemPosition;
    public UILabel mLabelName;
    public GameObject mEffectParent;
    public tk2dSprite mItemIcon;

    public NetProtocol.ResourceGood mResourceGood;
    private float mDelayFly = 0;
    private float mFlySpeed = 0.01f;
    private Vector3 mDropPosition = Vector3.zero;
    private Vector3 mDropStartPosition;
    private float mDropDistance = 30;
    private float mXoffsetDistance;
    private float mCurDistance;
    private float mDropMoveX;
    private float mDropSpeed = 0.2f;
    private bool mDropIsUp = true;
    private float mDropTime;
    private DropStatus mStatusDrop = DropStatus.None;
    private FlyStatus mStatusFly = FlyStatus.None;
    /// <summary>
    /// This is created once in Awake, so the same delegate is passed to both AddDelay and
    /// RemoveDelay.
    /// </summary>
    private DelayCallManager.MsgCallbackRepeat mCallBack;
    /// <summary>
    /// Shared by every PickableItem; entries come from AddPathGridIndex and are removed per item.
    /// </summary>
    private static List<int> gListPathGridIndex = new List<int>();
    /// <summary>
    /// A value of -1 means this item holds no path grid index.
    /// </summary>
    private int mPathGridIndex = -1;

    /// <summary>
    /// The number of Update frames the item stays hidden before the drop starts.
    /// </summary>
    private int _dropDelay = 10;

    public void UpdatePickItemInfo(NetProtocol.ResourceGood item, bool isEnableFly, float delay = 0.1f)
    {
        mResourceGood = item;
        ManagerTemplate<MapItemManager>.instance.DictionAddPickableItem(this);
        mItemPosition = new UnityEngine.Vector2(item.x, item.y);
        Config.Goodscfg markData = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(item.goods_id);
        // Without a goods config, the method returns before setting the icon and arming flight.
        if (markData == null)
        {
            mLabelName.text = string.Empty;
            return;
        }
        // Items with color 0 show no name.
        if (markData.color == 0)
        {
            mLabelName.text = string.Empty;
        }
        else
        {
            mLabelName.text = markData.goodsName;
        }

        _dropDelay = 10;

        mItemIcon.SetSprite(markData.dropResId);
        // 开始掉落
        SetEnableFly(isEnableFly, delay);
    }

    public void SetEnableFly(bool isEnable, float delay)
    {
        if (isEnable == true)
        {
            // If this runs before Start, Start finds End, disables the component and skips the
            // drop animation.
            if (mStatusDrop == DropStatus.None)
            {
                mStatusDrop = DropStatus.End;
            }

            if (mStatusFly == FlyStatus.None)
            {
                mStatusFly = FlyStatus.Wait;
            }

            this.mDelayFly = delay;
            // FlyEffect is registered with DelayCallManager; RemoveDelay below unregisters the
            // same delegate.
            DelayCallManager.Instance().AddDelay(this.mCallBack, null, 1, true, false, true);
        }
        else
        {
            DelayCallManager.Instance().RemoveDelay(this.mCallBack);
        }
    }

    public void AddPathGridIndex(int iIndex)
    {
        gListPathGridIndex.Add(iIndex);
        mPathGridIndex = iIndex;
    }

    public void RemovePathGridIndex()
    {
        if (mPathGridIndex == -1)
            return;
        ListUtils.Remove<int>(ref gListPathGridIndex, (iIndex) =>
        {
            if (mPathGridIndex == iIndex)
            {
                return true;
            }
            return false;
        });
        mPathGridIndex = -1;
    }

    public static void CleanPathGridIndex()
    {
        gListPathGridIndex.Clear();
    }

    public static bool IsExistPathGridIndex(int iPathGridIndex)
    {
        bool bRet = false;
        // The predicate records a match in bRet, which is the value returned.
        ListUtils.Find<int>(ref gListPathGridIndex, (iIndex) => 
        {
            if (iPathGridIndex == iIndex)
            {
                bRet = true;
                return true;
            }
            return false;
        });
        return bRet;
    }
    void Awake()
    {
        this.mCallBack = new DelayCallManager.MsgCallbackRepeat(this.FlyEffect);
    }

    // Use this for initialization
    void Start()
    {
        if (mStatusDrop != DropStatus.None)
        {
            this.enabled = false;
            return;
        }

        ShowColorFx();

        // Subtracting Vector3.down raises the item by one unit, and that spot becomes the landing
        // point.
        this.gameObject.transform.localPosition -= Vector3.down;
        this.mDropPosition = this.gameObject.transform.localPosition;
        // The drop starts 2 * mDropDistance above the landing point (60 units with the default of
        // 30), offset sideways by mDropMoveX * mXoffsetDistance * 2.
        this.mDropStartPosition = new Vector3(mDropPosition.x + mDropMoveX * mXoffsetDistance * 2, mDropPosition.y + 2 * mDropDistance, mDropPosition.z);
        this.transform.localPosition = this.mDropStartPosition;
        mStatusDrop = DropStatus.Droping;
    }

    // Update is called once per frame
    void Update()
    {
        if (mStatusDrop != DropStatus.Droping)
        {
            this.enabled = false;
            return;
        }

        // Because of the post-decrement, a value of 10 keeps the item hidden for 10 frames.
        if (_dropDelay-- > 0)
        {
            mLabelName.gameObject.SetActive(false);
            mItemIcon.gameObject.SetActive(false);
            mEffectParent.SetActive(false);
            return;
        }
        
        if (!mItemIcon.gameObject.activeSelf)
        {
            mItemIcon.gameObject.SetActive(true);
        }

        if (!mEffectParent.activeSelf)
        {
            mEffectParent.SetActive(true);
        }

        if (!mLabelName.gameObject.activeSelf)
        {
            mLabelName.gameObject.SetActive(true);
        }

        // This is the height above the landing point; below 0.5 the drop counts as landed.
        mCurDistance = this.transform.localPosition.y - this.mDropPosition.y;
        if (mCurDistance < 0.5)
        {
            mStatusDrop = DropStatus.End;
        }

        // Rising continues until the height passes 3 * mDropDistance (90 by default). mDropTime is
        // then restarted, so the fall begins slowly.
        if (mCurDistance > mDropDistance * 3)
        {
            mDropIsUp = false;
            mDropTime = Time.deltaTime;
        }
        if (mDropIsUp == true)
        {
            // Each step is twice the smaller of mDropSpeed * mDropTime and the remaining height.
            this.transform.Translate(new Vector3(0, 2, 0) * Mathf.Min(mDropSpeed * mDropTime, mCurDistance));
        }
        else
        {
            this.transform.Translate(new Vector3(-mDropMoveX, -2, 0) * Mathf.Min(mDropSpeed * mDropTime, mCurDistance));
        }
        mDropTime += Time.deltaTime;
        if (mStatusDrop == DropStatus.End)
        {
            this.enabled = false;
            // The final snap puts the item exactly on the landing point, whatever position the
            // last step left.
            this.transform.localPosition = mDropPosition;
        }
    }

    void OnDestroy()
    {
        // This is skipped while the application quits, but the callback reference is still cleared
        // and the item unregistered.
        if (!PrireLin.ZALMERIOBaseEngine.isQuitting)
        {
            SetEnableFly(false, 0);
        }
        this.mCallBack = null;
        ManagerTemplate<MapItemManager>.instance.DictionRemovePickableItem(this);
        RemovePathGridIndex();
    }

    private DelayCallManager.Repeat FlyEffect(object msgArg)
    {
        // Flight waits until the drop animation ends.
        if (mStatusDrop == DropStatus.Droping)
        {
            return DelayCallManager.Repeat.Continue;
        }

        if (this.mDelayFly > 0)
        {
            mDelayFly -= Time.deltaTime;
            return DelayCallManager.Repeat.Continue;
        }

        // On the first flying pass only, the item frees its path grid index and leaves
        // MapItemManager.
        if (mStatusFly == FlyStatus.Wait)
        {
            this.RemovePathGridIndex();
            ManagerTemplate<MapItemManager>.instance.DictionRemovePickableItem(this);
            mStatusFly = FlyStatus.Flying;
        }

        // The speed starts at 0.01 and grows by 10 per second of ticks, so the item accelerates
        // toward the hero.
        this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, PlayerManager.heroVO.transform.position, this.mFlySpeed * Time.deltaTime);
        this.mFlySpeed += Time.deltaTime * 10.0f;

        // Within 0.1 units of the hero, the item is destroyed.
        if (Vector3.Distance(this.gameObject.transform.position, PlayerManager.heroVO.transform.position) < 0.1f)
        {
            GameObject.Destroy(this.gameObject);
            return DelayCallManager.Repeat.Exit;
        }

        return DelayCallManager.Repeat.Continue;
    }

    private void ShowColorFx()
    {
        Config.Goodscfg config = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(mResourceGood.goods_id);
        // Only colors 4, 5 and 6 have an effect; any other color returns null, and no effect is
        // added.
        string effFileName = GetDropGoodColor(config.color);
        if(string.IsNullOrEmpty( effFileName) == true)
        {
            return;
        }

        mEffectParent.gameObject.SetActive(true);
        NGUITools.AddChild(mEffectParent, Pool.GetPrefab(effFileName) as GameObject);
    }

    /// <summary>
    /// 获取掉落的目标物品颜色
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    private string GetDropGoodColor(int color)
    {
        string effFileName = "UI/UIEffect/DropItem_effects/";

        switch (color)
        {
            case 5://绿色高品质
                effFileName += "GreenLight"; break;       
            case 4://橙色高品质
                effFileName += "OrangeLight"; break;       
            case 6://金色高品质
                effFileName += "GoldLight"; break;
            default:
                {
                    return null;
                }
        };
        return effFileName;
    }
}
