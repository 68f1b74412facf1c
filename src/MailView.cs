/*
 * Mail component with no fields or methods, only a marker.
 */
using UnityEngine;
using PureMVC.Patterns;

public class MailView : MonoBehaviour {
	
}
