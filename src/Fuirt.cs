/*
 * Shows one fruit on the guild tree: a once-per-second countdown to its ripe time, button sprites
 * taken from the fruit config, and a click that dispatches the guild collect event once the fruit
 * is ripe. SetInfo is the entry point. For a new fruit it flies the fruit in from the first stored
 * seed position, and the tween's finish reveals the fruit with the landing effect. Disappear is
 * the rise-and-fade exit played on collection.
 */
using UnityEngine;
using PrireLin.Managers;

public class Fuirt : MonoBehaviour
{
    public UIButton btnGet;
    public UILabel txtTimeLeft;
    public GameObject effect;
    public GameObject FlyingEffect;
    public GameObject canGetEffect;
    public TweenPosition tp;
    public GameObject fruitGo; 
    public TweenPosition disappearTp;
    public TweenAlpha ta;

    public NetProtocol.GuildTreeFruitsInfo info;

    private float timeTick = 1f;
    private float dealTime = 1f;
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnGet).onClick = OnClickBtnGet;
        EventDelegate stratEventDelegate = new EventDelegate(_OnFlyingOver);
        // When the flight tween finishes, _OnFlyingOver reveals the fruit and swaps the trail for
        // the landing effect.
        tp.onFinished.Add(stratEventDelegate);
    }

    void OnEnable()
    {
        // Every activation starts with all effects off. SetInfo, which the creator calls after
        // activating, turns on the ones it needs.
        effect.SetActive(false);
        canGetEffect.SetActive(false);
        FlyingEffect.SetActive(false);
    }

    void OnClickBtnGet(GameObject go)
    { 
        if(IsCanGet())
            EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_COLLECT_FRUITS", null);
        else
            TipsManager.ShowTip(501);

        // The sound plays whether or not the fruit was ready.
        MusicManager.instance.unionTreeSeed();
    }

    public void Disappear()
    {
        // The rise starts from the fruit's current position and ends 70 local units higher while
        // ta fades it. The countdown label is hidden so it does not rise with the fruit.
        disappearTp.from = transform.localPosition;
        disappearTp.to = transform.localPosition + new Vector3(0, 70, 0);

        txtTimeLeft.gameObject.SetActive(false);
        disappearTp.PlayForward();
        ta.PlayForward();
    }

    public bool IsCanGet()
    {
        // Here CurServerTime runs 1000 times finer than info.time, matching the division in
        // GetLeftTime, so both checks compare in info.time's unit.
        bool isCan = ManagerTemplate<TimeManager>.instance.CurServerTime() >= info.time * 1000;
        return isCan;
    }
    /// <summary>
    /// 显示出来的
    /// </summary>
    public void SetInfo(NetProtocol.GuildTreeFruitsInfo info, bool isNew = false)
    {
        this.info = info;
        SetFruitSprite();
        if (isNew)
        {
            // A new fruit flies in when a seed position exists; otherwise it appears in place with
            // the effect already on.
            if (!_PlayEffect())
            { 
                effect.SetActive(true);
                fruitGo.SetActive(true);
            }
            
        }
        else
        {
            fruitGo.SetActive(true);
        }
    }

    private bool _PlayEffect()
    {
        if (ManagerTemplate<GuildManager>.instance.fruitSeedLocalPositions.Count <= 0)
        {
            return false;
        }

        fruitGo.SetActive(false);
        //安置出初始位置
        Vector3 worldPos = ManagerTemplate<GuildManager>.instance.fruitSeedLocalPositions[0];
        // The first seed position is treated as a world point and converted into this object's
        // local space as the tween start, while the end stays as set on the component.
        // ResetToBeginning before PlayForward restarts a tween that already ran.
        tp.from = this.transform.InverseTransformPoint(worldPos);
        tp.ResetToBeginning();
        tp.PlayForward();
        FlyingEffect.SetActive(true);    

        return true;
    }

    private void _OnFlyingOver()
    {
        fruitGo.SetActive(true);
        FlyingEffect.SetActive(false);
        effect.SetActive(true);
    }

    private void SetFruitSprite()
    {
        string res = GetRes();
        // An unknown fruit_id yields an empty string, which leaves the button's current sprites
        // unchanged.
        if (!string.IsNullOrEmpty(res))
        {
            btnGet.normalSprite = res;
            btnGet.hoverSprite = res;
            btnGet.pressedSprite = res;
        }
    }

    private string GetRes()
    { 
        Config.GuildTreeFruitCfg cfg = ManagerTemplate<GuildManager>.instance._GuildTreeFruitTbl.data.Find(e => e.id == info.fruit_id);
        if (cfg != null)
        {
            return cfg.res;
        }
        return string.Empty;
    }

    void Update()
    {
        dealTime -= Time.deltaTime;
        if (dealTime <= 0)
        {
            dealTime = timeTick;
            long leftTime = GetLeftTime();
            // A remainder of zero counts as waiting and shows 00:00. Only a negative remainder
            // shows the collectible text and glow.
            if (leftTime >= 0)
            {
                canGetEffect.SetActive(false);
                txtTimeLeft.text = TimeFormat(leftTime);
            }
            else
            {
                canGetEffect.SetActive(true);
                txtTimeLeft.text = "可领取";
            }
        }
    }

    string TimeFormat(long time)
    {
        string str = string.Empty;
        // Minutes are not capped at 60: 125 gives 02:05 and 3725 gives 62:05.
        long min = time / 60;
        long sec = time % 60;
        str = min >= 10 ? min.ToString() : "0" + min;
        str += ":";
        if (sec < 10)
            str += "0" + sec;
        else
            str += sec;
        return str;
    }

    long GetLeftTime()
    {
        if (info != null)
        {            
            long offtime = info.time - (ManagerTemplate<TimeManager>.instance.CurServerTime() / 1000);
            return offtime;
        }
        return 0;
    }
}
