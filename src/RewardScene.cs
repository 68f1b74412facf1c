/*
 * Scene that only exposes a birthPos transform for assignment in the editor.
 */
using UnityEngine;

public class RewardScene : Scene
{
    public Transform birthPos;
}
