/*
 * Empty MonoBehaviour for the ranking board view.
 */
using UnityEngine;

public class BillboardView : MonoBehaviour {
}
