using UnityEngine;

/// <summary>
/// Scene holding a birth position transform and a map camera.
/// </summary>
public class TownScene : Scene {
    public Transform birthPos;
    public Camera mapCam;
   
}
