/*
 * Empty component whose Start method does nothing.
 */
using UnityEngine;

public class ResourceFindComfirmView : MonoBehaviour
{
    void Start()
    {
    }
}
