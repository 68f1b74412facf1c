/*
 * Displays one drawn item: it fills a pooled item slot and the name label, then starts the scale
 * tween after the given delay.
 */
using UnityEngine;
using Config;
using NetProtocol;

public class LuckyRewardItem : MonoBehaviour
{
    public GameObject effect;
    public ClonePrefab itemCP;
    public UIPlayTween playTween;
    public UILabel itemNameTxt;
    public TweenTransform tweenTransform;
    public TweenScale tweenScale;

    /// <summary>
    /// Fetched from the clone holder on every access rather than cached.
    /// </summary>
    private CommonItemSlot item { get { return itemCP.GetObject<CommonItemSlot>(true); } }

    internal void Show (int goodsID, float delay, float duration, int num)
    {
        var commonItem = new CommonItem(goodsID, (short)num);
        itemNameTxt.text = commonItem.item.itemcfg.goodsName;
        commonItem.isPopup = true;
        commonItem.popOutTime = 0.3f;
        item.UpdateCommonItemSlot(commonItem, CommonItemSlot.ShowLevelType.strength);
        item.txtItemName.gameObject.SetActive(true);

        // LuckyRewardView raises the delay for each item in turn, so the items appear one after
        // another.
        tweenScale.delay = delay;
        tweenScale.duration = duration;
        playTween.Play(true);
        tweenTransform.enabled = true;
    }
}
