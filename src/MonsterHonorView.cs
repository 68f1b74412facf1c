/*
 * Holds inspector references for a monster honor count label and its view.
 */
using UnityEngine;

public class MonsterHonorView : MonoBehaviour {
    public UILabel TxtHonorCount;
    public GameObject HonorView;
}
