// Stand-in for the EasyTouch plugin: the game's dynamic virtual joystick. It reads the engine's
// Input (mouse/first touch, fed by the host or a test): a press starts a touch and fixes the
// joystick's centre at the press point; while held, the offset from that centre divided by
// ZoneRadius (clamped to length 1) is JoystickAxis; the release ends the touch. It raises the
// static events as EasyJoystick does: TouchStart/TouchUp with the touch, MoveStart/Move/MoveEnd
// as the axis leaves zero, stays off zero, and returns to zero. Nothing is drawn.
using System;
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
    public static event Action<MovingJoystick> On_JoystickTouchStart;
    public static event Action<MovingJoystick> On_JoystickMoveStart;
    public static event Action<MovingJoystick> On_JoystickMove;
    public static event Action<MovingJoystick> On_JoystickMoveEnd;
    public static event Action<MovingJoystick> On_JoystickTouchUp;

    public float ZoneRadius = 100f;
    public Texture areaTexture;
    public GameObject deadZoneMask;
    public bool isActivated = true;
    /// <summary>Switches the joystick off entirely (as EasyJoystick.enable); off ends a touch and ignores presses.</summary>
    public bool enable = true;

    private bool manualActive = true;
    private bool touching;
    private Vector2 touchOrigin;
    private Vector2 joystickAxis;

    public Vector2 JoystickAxis
    {
        get { return joystickAxis; }
    }

    /// <summary>Allows (true) or stops (false) touches on the joystick; stopping ends a touch in progress.</summary>
    public void ManualActiveJoystick(bool active)
    {
        manualActive = active;
        if (!active) DisableVirtualJoystick();
    }

    /// <summary>Ends the touch in progress, if any: the axis goes back to zero and the end events are raised.</summary>
    public void DisableVirtualJoystick()
    {
        if (!touching) return;
        touching = false;
        SetAxis(Vector2.zero);
        Raise(On_JoystickTouchUp);
    }

    private void Update()
    {
        if (!touching)
        {
            if (enable && isActivated && manualActive && Input.GetMouseButtonDown(0))
            {
                touching = true;
                touchOrigin = Input.mousePosition;
                Raise(On_JoystickTouchStart);
            }
            return;
        }
        if (!enable || !isActivated || !manualActive || !Input.GetMouseButton(0))
        {
            DisableVirtualJoystick();
            return;
        }
        Vector2 offset = (Vector2)Input.mousePosition - touchOrigin;
        Vector2 axis = ZoneRadius > 0f ? offset / ZoneRadius : Vector2.zero;
        if (axis.sqrMagnitude > 1f) axis = axis.normalized;
        SetAxis(axis);
    }

    private void SetAxis(Vector2 axis)
    {
        bool wasMoving = joystickAxis != Vector2.zero;
        bool moving = axis != Vector2.zero;
        joystickAxis = axis;
        if (moving && !wasMoving) Raise(On_JoystickMoveStart);
        if (moving) Raise(On_JoystickMove);
        if (!moving && wasMoving) Raise(On_JoystickMoveEnd);
    }

    private void Raise(Action<MovingJoystick> handler)
    {
        if (handler != null) handler(new MovingJoystick { joystickAxis = joystickAxis });
    }
}
