/*
 * Mail scene type exposing one inspector-assigned spawn transform.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class MailScene : Scene {
		
		public Transform birthPos;
}
