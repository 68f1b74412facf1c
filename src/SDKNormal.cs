/*
 * SDKNormal adds nothing to SDK, so every hook keeps its default.
 */
using PureMVC.Interfaces;
using PrireLin.Managers;
using NetProtocol;
using JsonFx.Json;
using UnityEngine;

public class SDKNormal : SDK
{
}
