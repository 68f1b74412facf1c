using UnityEngine;

/// <summary>
/// The material tip area of the evolution page; the page only holds it.
/// </summary>
public class MeterialTips : MonoBehaviour
{
}
