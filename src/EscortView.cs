/*
 * Empty component type, used only as the type of EscortMediator's view field.
 */
using UnityEngine;
using Config;
using NetProtocol;
using PrireLin.Managers;


public class EscortView : MonoBehaviour
{

}
