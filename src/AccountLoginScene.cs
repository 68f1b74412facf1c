/*
 * Scene holding a birth-position transform; ClearScene drops it before the base Clear runs.
 */
using UnityEngine;
using PureMVC.Patterns;


public class AccountLoginScene : Scene
{

    public Transform birthPos;
    
    public AccountLoginScene()
    {
    }


    public void ClearScene()
    {
        //clear UI 数据 
        this.birthPos = null;

        Clear();
    }
}
