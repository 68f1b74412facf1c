/*
 * Notification-name holder for the reconnect module; it declares no members.
 */
using System.Text;
using PureMVC.Patterns;
using UnityEngine;
using StringBuilder = System.Text.StringBuilder;
using NetProtocol;
public class ReConnectNotes
{
}
