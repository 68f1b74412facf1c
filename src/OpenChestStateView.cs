/*
 * Shows chest-opening progress against a fixed 20-unit window. StartCountTime stores the finish
 * second in server time and polls UpdateTime every 0.1 s until that second is reached. Disabling
 * the view before then cancels the chest opening.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class OpenChestStateView : Panel
{
    public UILabel TxtTime;
    public UISlider SliderTime;
    private long FinishTime;

    void Start()
    {
    }

    void UpdateTime()
    {
        if (FinishTime > ManagerTemplate<TimeManager>.instance.CurServerTimeSec())
        {
            // Remaining seconds are capped at 20, so the bar starts at 0 even for longer waits;
            // e.g. 5 left gives remainTime 5, text "15:00/20:00" and slider 0.75.
            float remainTime = Mathf.Min((FinishTime - ManagerTemplate<TimeManager>.instance.CurServerTimeSec()),
                20f);
            TxtTime.text = (20f - remainTime).ToString() + ":00/20:00";
            SliderTime.value = 1f - remainTime*1f/(20f)*1f;
        }
        else
        {
            TxtTime.text = "20:00/20:00";
            SliderTime.value = 1f;
            CancelInvoke();
        }
    }

    public void StartCountTime(long finishTime)
    {
        FinishTime = finishTime;
        SliderTime.value = 0;
        TxtTime.text = "00:00/20:00";
        InvokeRepeating("UpdateTime", 0.1f, 0.1f);
    }

    public void StopCountTime()
    {
        CancelInvoke();
    }

    protected override void _OnDisable()
    {
        // Only an unfinished opening is cancelled; once server time passes FinishTime, hiding the
        // panel leaves the chest alone.
        if (FinishTime > ManagerTemplate<TimeManager>.instance.CurServerTimeSec())
        {
            ManagerTemplate<MapChestManager>.instance.CancelOpenChest();
        }
    }
}
