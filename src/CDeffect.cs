/*
 * Shows a countdown. From Start, a call repeating every second writes the remaining time to the
 * label and shrinks the sprite's fill by 1/nextSlotOpenTime. Meanwhile a coroutine deactivates the
 * object once nextSlotOpenTime seconds have passed.
 */
using UnityEngine;
using System.Collections;

public class CDeffect : MonoBehaviour
{
    private UISprite sprite;
    private UILabel label;
    public float nextSlotOpenTime; //获取下一格子的开启时间，服务器传过来的

    private float delta;
    private float counttime;

    GameObject parent;
    UIStorageSlot StorageSlot;
    UIItemStorage Storage;


    void Start()
    {
        InvokeRepeating("LaunchProjectile", 1f, 1f);

        sprite = GetComponentInChildren<UISprite>();
        label = GetComponentInChildren<UILabel>();

        // nextSlotOpenTime is read here, so it must be set before Start runs.
        delta = 1f / nextSlotOpenTime;
        label.text = TimeFormat(nextSlotOpenTime);
        counttime = nextSlotOpenTime;

        StartCoroutine(Countdown());

    }

    IEnumerator Countdown()
    {
        yield return new WaitForSeconds(nextSlotOpenTime);
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Shows only the two largest units. For example, 90061 seconds gives 1d1h, 3725 gives 1h2m,
    /// 125 gives 2m5s and 42 gives 42s.
    /// </summary>
    private string TimeFormat(float time)
    {
        int hours = (int)(time / 3600);
        int minute = (int)((time - hours * 3600) / 60);
        int second = (int)((time - hours * 3600) % 60);
        int day = hours / 24;
        string show;

        if (day > 0)
        {
            show = day.ToString() + "d" + (hours % 24).ToString() + "h";
        }
        else if (hours > 0)
        {
            show = hours.ToString() + "h" + minute.ToString() + "m";
        }
        else if (minute > 0)
        {
            show = minute.ToString() + "m" + second.ToString() + "s";
        }
        else
            show = second.ToString() + "s";

        return show;
    }


    /// <summary>
    /// The label is written before counttime is decremented, so the first tick, one second after
    /// Start, still shows the full time.
    /// </summary>
    private void LaunchProjectile()
    {
        label.text = "[00e4ff]" + TimeFormat(counttime);
        sprite.fillAmount -= delta;
        counttime--;
    }


}
