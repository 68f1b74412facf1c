// Stand-in for the NGUI plugin: UIWidgetContainer, the base of NGUI's controls and layouts.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
