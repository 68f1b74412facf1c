/*
 * Shows one team drop: its goods name and icon, a pick button that sends a TeamDropRandomReq for
 * the drop id, and a slider that runs down to the drop's expiry. When the drop expires the row
 * hides itself and asks its DropsPanel to close if no row is left.
 */
using UnityEngine;
using Config;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// 掉落的物品的信息
/// </summary>
public class DropsItem : MonoBehaviour {
    public DropsPanel dropsPanel;//父容器
    public UIButton randomBtn; //拾取按钮
    public UILabel goodName;//物品名字
    public UISlider timeSlider;//收取物品的时间
    
    public CommonItemSlot goodsItem;
    /// <summary>
    /// Key that DropsPanel.Remove uses to find this row; it is copied from the drop info in
    /// SetInfo.
    /// </summary>
    public int dropId;
    NetProtocol.TeamDropInfo _info;

    private int curTime;//当前消失的时长
    private int maxTime;//物品掉落的总时间

    public void Awake()
    {
        Pool.GetComponent<UIEventListener>(randomBtn).onClick = OnClickRandomBtn;        
    }

    /// <summary>
    /// 拾取按钮的点击事件
    /// </summary>
    /// <param name="go"></param>
    private void OnClickRandomBtn(GameObject go)
    {
        TeamDropRandomReq req = new TeamDropRandomReq();
        req.id = dropId;
        ProtocolManager.instance.SendMessage((int)ProtoId.TeamDropRandomReq, req);
    }
    /// <summary>
    /// 设置掉落项信息
    /// </summary>
    /// <param name="info"></param>
    public void SetInfo(NetProtocol.TeamDropInfo info)
    {
        _info = info;
        dropId = info.id;

        Goodscfg goodsCfg = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(info.goods_id);
        goodName.text = goodsCfg.goodsName;
        goodsItem.UpdateCommonItemSlot(info.goods_id, -1, false, false, CommonItemSlot.ShowLevelType.strength);
        timeSlider.value = 1.0f;

        // Seconds left until expiry, computed as the drop time minus server seconds. The slider
        // animates from 1 to 0 over that span, with TimeOut passed as the completion callback.
        int time = (int)(info.time - ManagerTemplate<TimeManager>.instance.CurServerTimeSec());
        timeSlider.MoveToByTime(0, false,time, false, new EventDelegate(TimeOut), null);
    }

    /// <summary>
    /// 时间到了
    /// </summary>
    public void TimeOut()
    {
        // Hiding first matters because CheckItems counts only active rows.
        gameObject.SetActive(false);
        //这个dropsPanel要去掉这一项
        dropsPanel.CheckItems();
    }

    /// <summary>
    /// 设置时间滚动轴
    /// </summary>
    public void SetTime()
    {

        curTime--;
        // The slider shows curTime / maxTime. Once curTime drops below 0 the row hides and cancels
        // the repeating SetTime invoke.
        if (curTime >= 0)
        {
            timeSlider.value = (curTime * 1.0f / maxTime) * 1f;
        }
        else
        {
           
            curTime = 0;
            timeSlider.value = 0;
            gameObject.SetActive(false);
            CancelInvoke("SetTime");
        }
    }

}
