// Stand-in for the EasyTouch plugin: what a joystick event carries (the joystick's current axis).
using UnityEngine;

public class MovingJoystick
{
    public Vector2 joystickAxis;
}
