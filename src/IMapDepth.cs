using UnityEngine;

/// <summary>
/// Something drawn on the map whose depth follows its height on screen: YPositionSort orders
/// these by transform y and hands the running DepthData through setDepth.
/// </summary>
public interface IMapDepth
{
    Transform getTransform();
    DepthData setDepth(DepthData data);
}
