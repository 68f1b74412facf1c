/*
 * Declares an empty MonoBehaviour with no fields or methods, so attaching it adds no behavior.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class Social_NewView : MonoBehaviour
{
}
