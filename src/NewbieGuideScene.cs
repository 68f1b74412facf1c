/*
 * A Scene subclass that only adds a birthPos Transform assigned in the inspector.
 */
using UnityEngine;
using PrireLin.Managers;

public class NewbieGuideScene : Scene {
    public Transform birthPos;
}
