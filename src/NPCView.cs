/*
 * MonoBehaviour with no behaviour of its own.
 */
using UnityEngine;

public class NPCView : MonoBehaviour {
}
