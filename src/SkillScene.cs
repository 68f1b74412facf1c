/*
 * A scene with one inspector-set transform, birthPos.
 */
using UnityEngine;
using PrireLin.Managers;

public class SkillScene : Scene 
{

    public Transform birthPos;
}
