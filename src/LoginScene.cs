/*
 * Login scene that drops its birthPos reference before running the base Scene Clear.
 */
using UnityEngine;

public class LoginScene : Scene {
    public Transform birthPos;

    public void ClearScene()
    {   
        this.birthPos = null;

        Clear();
    }
}
