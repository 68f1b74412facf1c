/*
 * Declares joystick, show-counter and position fields but defines no methods.
 */
using UnityEngine;
using PrireLin.Managers;

public class JoyStickShowControl : MonoBehaviour
{
    public GameObject JoyStick;
    private int mShow = 0;

    private Vector3 originalPos = Vector3.zero;
}
