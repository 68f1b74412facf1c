/*
 * A scene type that exposes a transform marking the birth position.
 */
using UnityEngine;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using PrireLin;


public class PartyScene : Scene {
    public Transform birthPos;
}
