/*
 * Animates one slot of a rolling digit strip in the seven-day coin draw and sends the draw request
 * when the animation ends. SetInfo reads the slot's open state: 0 hides it, 1 arms the roll
 * button, and 2 shows the final digit. A click starts a one-second free spin in Update, then
 * RollToNum tweens to the server-chosen digit. The tween's finish callback, RollFinished, sends
 * the request. isRolling and isTweenFinish stop SetInfo from resetting a slot while it is still
 * moving.
 */
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;

public class CoinSevenDayItem : MonoBehaviour
{
    /// <summary>
    /// Height of one digit on the strip; the strip holds ten digits, so resetHeight is 1340.
    /// </summary>
    private const int numHeight = 134;
    private const int resetHeight = 134 * 10;

    public GameObject closedBg; //关闭的时候的背景图片
    public UIButton btnChoose;
    public GameObject nums;

    public TweenPosition tweener;

    private LuckDrawActivityType cachedLuckDrawActivityType;

    private bool isRolling = false;
    private bool canRoll = false;
    private float startTime;
    private float rollCostTime = 1f;
    private bool isTweenFinish = true;

    /// <summary>
    /// Free-spin speed as a fraction of the strip per second: 0.7 * 1340 gives 938 units per
    /// second.
    /// </summary>
    private float test1 = 0.7f;
    /// <summary>
    /// Seconds of tween per digit step; with the default 0.1, digit 5 takes 0.5 seconds.
    /// </summary>
    public float test2 = 0.1f;  

    void OnEnable()
    {
        // Enabling or disabling the object stops any roll and marks the tween done, so the next
        // SetInfo can rearm the slot.
        isRolling = false;
        tweener.enabled = false;
        isTweenFinish = true;
    }

    void OnDisable()
    {
        isRolling = false;
        tweener.enabled = false;
        isTweenFinish = true;
    }

    // Use this for initialization
    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnChoose).onClick = OnCliclChoose;

        EventDelegate.Add(tweener.onFinished, RollFinished);
    }

    //动画播放完成
    void RollFinished()
    {
        if (cachedLuckDrawActivityType != null)
        {
            LuckDrawActivityReq req = new LuckDrawActivityReq();
            // The draw id comes from the type 7 config, and Type carries the id of this slot.
            req.id = (byte)ManagerTemplate<RewardManager>.instance.GetLuckDrawActivityDataByType(7).id;
            req.Type = cachedLuckDrawActivityType.id;
            ProtocolManager.instance.SendMessage(CommandCode.LUCK_DRAW_ACTIVITY_REQ, req);
        }

        isTweenFinish = true;
    }

    private void OnCliclChoose(GameObject go)
    {
        if (canRoll)
        {
            // Clearing canRoll makes a second click during the spin do nothing.
            canRoll = false;
            closedBg.SetActive(false);
            isRolling = true;
            // The spin starts from the top of the strip so it can scroll down through every digit.
            nums.transform.localPosition = Vector3.up * resetHeight;

            btnChoose.gameObject.SetActive(false);

            startTime = Time.realtimeSinceStartup;

            isTweenFinish = false;
        }
    }

    void Update()
    {
        if (isRolling)
        {
            // Spin time is measured in real time, while the step size uses deltaTime.
            if (Time.realtimeSinceStartup - startTime < rollCostTime)
            {
                nums.transform.localPosition -= Time.deltaTime * Vector3.up * resetHeight * test1;
                // Wrapping by one full strip height keeps the digits looping without the strip
                // running out.
                if (nums.transform.localPosition.y < 0)
                {
                    nums.transform.localPosition += Vector3.up * resetHeight;
                }
            }
            else
            {
                isRolling = false;

                if (cachedLuckDrawActivityType != null)
                {
                    RollToNum(cachedLuckDrawActivityType.data);
                }
            }
        }

    }

    /// <summary>
    /// 滚动到指定数字
    /// </summary>
    /// <param name="num"></param>
    void RollToNum(int num)
    {
        // Every tween starts from the top of the strip, whatever position the free spin ended on.
        nums.transform.localPosition = Vector3.up * resetHeight;
        tweener.from = nums.transform.localPosition;
       
        int toPos = 0;
        // Digit 0 goes to the full strip height instead of y = 0. For example, 3 goes to y = 402,
        // and 0 goes to y = 1340.
        if (num == 0)
        {
            toPos = resetHeight;
        }
        else
        {
            toPos = num * numHeight;
        }
        tweener.to = new Vector3(0, toPos, 0);

        // The duration grows with the digit, so digit 0 gets a zero-length tween.
        tweener.duration = test2 * num;

        tweener.PlayForward();
    }

    public void SetInfo(LuckDrawActivityType data)
    {
        cachedLuckDrawActivityType = data;
        // Reset first, so only the open state with no animation in progress leaves the slot armed.
        canRoll = false;
        switch (cachedLuckDrawActivityType.isopen)
        {
            case 0:
                {
                    //closed status
                    closedBg.SetActive(true);
                    // Moving the strip to y = 10000 puts the digits far out of the slot, hiding
                    // them.
                    nums.transform.localPosition = Vector3.up * 10000;
                    btnChoose.gameObject.SetActive(false);
                }
                break;
            case 1:
                {
                    //rolling status
                    if (!isRolling && isTweenFinish)
                    {
                        closedBg.SetActive(true);
                        nums.transform.localPosition = Vector3.up * 10000;
                        btnChoose.gameObject.SetActive(true);
                        btnChoose.gameObject.GetComponent<TweenScale>().PlayForward();
                        canRoll = true;
                    }
                }
                break;
            case 2:
                {
                    //can get status
                    closedBg.SetActive(false);
                    nums.transform.localPosition = Vector3.zero;
                    btnChoose.gameObject.SetActive(false);
                    SetNums(cachedLuckDrawActivityType.data);
                }
                break;
        }
    }

    void SetNums(int numValue)
    {
        Vector3 pos = nums.transform.localPosition;
        // Places the strip directly on the digit with no animation, using the same 134-per-digit
        // spacing.
        pos.y = numValue * numHeight;
        nums.transform.localPosition = pos;
    }


}
