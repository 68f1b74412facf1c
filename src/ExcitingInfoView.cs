/*
 * Component that declares a list of item slots and no behaviour.
 */
using System.Collections.Generic;
using Config;
using UnityEngine;
public class ExcitingInfoView : MonoBehaviour {

    private List<CommonItemSlot> mlis = new List<CommonItemSlot>();
}
