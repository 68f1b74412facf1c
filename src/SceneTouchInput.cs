using UnityEngine;
using PrireLin.Managers;

/// <summary>
/// Turns the player's touches on a map scene into the touch events the game listens for
/// (PlayerInputManager, TownMediator, UIManager, tips). A finger going down on a UI collider of a
/// UI camera sends TOUCH_UI with a TouchedObject; on an avatar, NPC or flag (PlayerVO, StoneNpc)
/// TOUCH_PLAYER with its object; on a chest (MapChestItem) TOUCH_ITEM with its object; anywhere else
/// TOUCH_GROUND. A finger moved SWIPE_MIN pixels while down sends SWIPE_START, and lifting it then
/// sends SWIPE_END with the Gesture. It sits on the map scene beside the joystick.
/// </summary>
public class SceneTouchInput : MonoBehaviour
{
    public const float SWIPE_MIN = 20f;

    private bool isDown;
    private bool isSwiping;
    private Vector2 startPos;

    void Update()
    {
        Vector2 pos = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            isDown = true;
            isSwiping = false;
            startPos = pos;
            Touch(pos);
        }
        else if (isDown && Input.GetMouseButton(0))
        {
            if (!isSwiping && (pos - startPos).magnitude >= SWIPE_MIN)
            {
                isSwiping = true;
                EventManager.instance.DispatchEvent(EventManager.instance, GameEvent.SWIPE_START, MakeGesture(pos));
            }
        }
        else if (isDown)
        {
            isDown = false;
            if (isSwiping)
            {
                isSwiping = false;
                EventManager.instance.DispatchEvent(EventManager.instance, GameEvent.SWIPE_END, MakeGesture(pos));
            }
        }
    }

    private Gesture MakeGesture(Vector2 pos)
    {
        Vector2 swipe = pos - startPos;
        EasyTouch.SwipeType type = Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y)
            ? (swipe.x > 0 ? EasyTouch.SwipeType.Right : EasyTouch.SwipeType.Left)
            : (swipe.y > 0 ? EasyTouch.SwipeType.Up : EasyTouch.SwipeType.Down);
        return new Gesture { swipe = type, swipeLength = swipe.magnitude, swipeVector = swipe, position = pos, startPosition = startPos };
    }

    private void Touch(Vector2 pos)
    {
        foreach (UICamera uiCamera in UICamera.list.ToArray())
        {
            Camera cam = uiCamera.GetComponent<Camera>();
            if (cam == null)
                continue;
            foreach (RaycastHit hit in Physics.RaycastAll(cam.ScreenPointToRay(pos)))
            {
                if (hit.collider.GetComponentInParent<UICamera>() == uiCamera)
                {
                    TouchedObject touched = new TouchedObject();
                    touched.touchTarget = hit.collider.gameObject;
                    touched.touchPosition = pos;
                    EventManager.instance.DispatchEvent(EventManager.instance, GameEvent.TOUCH_UI, touched);
                    return;
                }
            }
        }
        if (Camera.main != null)
        {
            // Down onto the map's plane through the point of the map under the finger.
            Vector3 onMap = Camera.main.ScreenToWorldPoint(pos);
            foreach (RaycastHit hit in Physics.RaycastAll(new Ray(new Vector3(onMap.x, onMap.y, onMap.z - 1000f), Vector3.forward)))
            {
                if (hit.collider.GetComponentInParent<PlayerVO>() != null)
                {
                    EventManager.instance.DispatchEvent(EventManager.instance, GameEvent.TOUCH_PLAYER, hit.collider.GetComponentInParent<PlayerVO>().gameObject);
                    return;
                }
                if (hit.collider.GetComponentInParent<StoneNpc>() != null)
                {
                    EventManager.instance.DispatchEvent(EventManager.instance, GameEvent.TOUCH_PLAYER, hit.collider.GetComponentInParent<StoneNpc>().gameObject);
                    return;
                }
                if (hit.collider.GetComponentInParent<MapChestItem>() != null)
                {
                    EventManager.instance.DispatchEvent(EventManager.instance, GameEvent.TOUCH_ITEM, hit.collider.GetComponentInParent<MapChestItem>().gameObject);
                    return;
                }
            }
        }
        EventManager.instance.DispatchEvent(EventManager.instance, GameEvent.TOUCH_GROUND);
    }
}
