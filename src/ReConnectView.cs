/*
 * Unity component for the reconnect view; it declares no members.
 */
using UnityEngine;

public class ReConnectView :MonoBehaviour
{
}
