/*
 * A Scene with one extra reference: the transform used as the character's entry point.
 */
using UnityEngine;

public class VipScene : Scene
{
    //角色进场地方
    public Transform birthPos;

}
