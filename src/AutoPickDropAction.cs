/*
 * Walks the hero to ground drops and picks them up one at a time. When it finishes, it either
 * clears the auto attack state or queues a ReAttackAction to resume fighting. The constructor
 * subscribes to "PICK_ITEM" and "USER_INPUT". A pick event clears the current target so that the
 * next DelayUpdate chooses another drop, and any user input ends the action. DelayUpdate does work
 * only while the hero is neither attacking nor disabled. Destroy unregisters the tick object and
 * removes both listeners, and every exit path goes through it.
 */
using Config;
using PrireLin;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class AutoPickDropAction : DelayTickOBJ
{
    /// <summary>
    /// Minimum number of seconds between drop searches after the first search, checked against
    /// pickUpInteverTime.
    /// </summary>
    private float pickUpTime = 0.5f;
    /// <summary>
    /// When item is given, it is picked first. When item is null, targets come from
    /// MapItemManager.GetPickableDrop. The base delay is 0 seconds.
    /// </summary>
    public AutoPickDropAction(ResourceGood item = null) : base(0.0f)
    {
        this.pickableItem = item;
        this.id = ManagerTemplate<TimeManager>.instance.CurServerTime();
        EventManager.instance.AddEventListener(EventManager.instance, "PICK_ITEM", new EventListener(this.OnPickItem), false, false);
        EventManager.instance.AddEventListener(EventManager.instance, "USER_INPUT", new EventListener(this.OnUserInput), false, false);
    }

    private void OnUserInput(params object[] args)
    {
        this.Destroy();
    }

    private void OnPickItem(params object[] args)
    {
        // Clearing the move flag and both targets makes the next DelayUpdate search again.
        // Clearing pickableItem means an item given to the constructor is used only once. The item
        // just picked is kept in LastPickItem and passed to GetPickableDrop.
        this.moveTime = 0f;
        this.HasMoveToPosition = false;
        this.LastPickItem = this.curPickItem;
        this.curPickItem = null;
        this.pickableItem = null;
    }

    public override void DelayUpdate()
    {
        // && binds tighter than ||, so the action ends when the hero is dead, or when auto attack
        // is off and ActiveTaskID is 0 or less.
        if (!FightManager.ENABLE_AUTO_ATK && ManagerTemplate<TaskManager>.instance.ActiveTaskID <= 0L || ManagerTemplate<PlayerManager>.instance.isDeaded())
        {
            this.Destroy();
        }
        else if (!ManagerTemplate<PlayerManager>.instance.isAttaking() && !ManagerTemplate<PlayerManager>.instance.isPlayerDisabled())
        {
            // While moving, the action waits for a PICK_ITEM event. It adds frame time and gives
            // up after more than 10 seconds (about 600 frames at 60 fps), then resumes attacking.
            if (this.HasMoveToPosition)
            {
                this.moveTime += Time.deltaTime;
                if (this.moveTime <= 10.0)
                {
                    return;
                }
                this.Destroy();
                ZALMERIOBaseEngine.AddTickObject(new ReAttackAction());
            }
            else if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().isSingle != 1)
            {
                // The first search runs immediately. Later searches wait until pickUpInteverTime
                // reaches pickUpTime (0.5 s), and then the accumulator starts over from 0.
                if (!this.isFirst)
                {
                    this.pickUpInteverTime += Time.deltaTime;
                    if ((double)this.pickUpInteverTime < this.pickUpTime)
                    {
                        return;
                    }
                    this.pickUpInteverTime = 0f;
                }
                else
                {
                    this.isFirst = false;
                }
                if (this.curPickItem == null)
                {
                    // An item given to the constructor takes priority. Otherwise the manager
                    // supplies a drop, told which item was picked last.
                    this.curPickItem = this.pickableItem == null ? ManagerTemplate<MapItemManager>.instance.GetPickableDrop(this.LastPickItem) : this.pickableItem;
                    if (this.curPickItem != null)
                    {
                        this.HasMoveToPosition = true;
                        Vector2 curGridPos = PlayerManager.heroVO.curGridPos;
                        // If the hero already stands on the drop's grid cell, the item is picked
                        // at once. Otherwise the hero moves there and HasMoveToPosition keeps the
                        // action waiting for the pick event.
                        if ((double)curGridPos.x != (double)this.curPickItem.x || (double)PlayerManager.heroVO.curGridPos.y != (double)this.curPickItem.y)
                        {
                            ManagerTemplate<PlayerManager>.instance.MoveToPosition(this.curPickItem.x, this.curPickItem.y);
                        }
                        else
                        {
                            ManagerTemplate<MapItemManager>.instance.PickObject(PlayerManager.heroVO.curGridPos);
                        }
                    }
                    else
                    {
                        // With nothing left to pick, the action ends. It then either clears the
                        // auto attack state or queues ReAttackAction, depending on the map and
                        // dungeon state.
                        this.Destroy();
                        if (ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().isSingle == 1 && ManagerTemplate<DungeonsManager>.instance.IsDungeonOver)
                        {
                            FightManager.CleanAutoATKState();
                        }
                        else
                        {
                            ZALMERIOBaseEngine.AddTickObject(new ReAttackAction());
                        }
                    }
                }
            }
            else
            {
                this.Destroy();
                ZALMERIOBaseEngine.AddTickObject(new ReAttackAction());
            }
        }
    }

    /// <summary>
    /// Stops ticks and event callbacks for this object.
    /// </summary>
    private void Destroy()
    {
        ZALMERIOBaseEngine.RemoveTickObject(this);
        EventManager.instance.RemoveEventListener(EventManager.instance, "PICK_ITEM", new EventListener(this.OnPickItem));
        EventManager.instance.RemoveEventListener(EventManager.instance, "USER_INPUT", new EventListener(this.OnUserInput));
    }

    private long id;
    private ResourceGood pickableItem;
    private ResourceGood curPickItem;
    private ResourceGood LastPickItem;
    private bool isFirst = true;
    /// <summary>
    /// Set when a target is chosen; OnPickItem clears it.
    /// </summary>
    private bool HasMoveToPosition;
    /// <summary>
    /// Seconds accumulated since the current move began.
    /// </summary>
    private float moveTime;
    private static long lastDungeonPickTime;
    /// <summary>
    /// Seconds accumulated since the last drop search, compared with pickUpTime.
    /// </summary>
    private float pickUpInteverTime;
}
