/*
 * Shows a shortcut with the experience that can be recovered from find-back entry 0 and a timer.
 * Clicking it opens the daily activity panel.
 */
using UnityEngine;
using Config;
using NetProtocol;

public class ExpFindShortcut : MonoBehaviour 
{
    public UILabel txtTime;
    public UILabel txtExp;
    public UIButton btnGetExp;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnGetExp).onClick = OnClickGetFindExp;
        UpdateData();
    }

    void OnClickGetFindExp(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/DailyActivityPanel", true, "3", 0);
    }

    IdReward resp;
    int lastTime = 0;
    public void UpdateData()
    {
        resp = ManagerTemplate<NewActivityManager>.instance.GetFindBackInfoById(0);

        if (resp != null)
        {
            lastTime = resp.times;
            UpdateTime(resp.times);
            txtExp.text = resp.goods == null || resp.goods.Length <= 0 ? "0":resp.goods[0].num.ToString();
        }
        else
        {
            gameObject.SetActive(false);
        }

        // Visible only while hanging is on, entry 0 exists, its first reward is above 1000, and
        // auto attack is off.
        bool show = ManagerTemplate<NewActivityManager>.instance.playerStartHangResp !=null && ManagerTemplate<NewActivityManager>.instance.playerStartHangResp.is_hang == 1
                    && resp != null && resp.goods != null && resp.goods.Length > 0 && resp.goods[0].num > 1000 && !FightManager.ENABLE_AUTO_ATK;
        gameObject.SetActive(show);
    }

    void UpdateTime(int times = 0)
    {
        // The timer stops advancing once it passes 43200 seconds, which is 12 hours.
        if (lastTime > 43200) return;
        if (resp == null) return;
        // The count is written back into the shared entry, so other readers of it see the advanced
        // time.
        resp.times = lastTime;
        txtTime.text = TimeManager.TimeFormatFullShow(lastTime);
        ++lastTime;
    }

    int index = 0;
    void Update()
    {
        // The timer steps once every 30 frames. One step matches one second only near 30 frames
        // per second.
        if ((++index) % 30 == 0)
        {
            UpdateTime();
        }
    }
}
