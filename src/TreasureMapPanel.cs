/*
 * Panel holding a reference to the treasure map view; enabling it does nothing by itself.
 */
using UnityEngine;

using NetProtocol;
using Config;
using PrireLin.Managers;

public class TreasureMapPanel : Panel {
    public TreasureMapView treasureMapView;


    private void OnEnable() {
    }
}
