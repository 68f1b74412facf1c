/*
 * Fills one reward row with the stage number at which a reward is guaranteed, and the item name
 * with its count.
 */
using UnityEngine;
using Config;

/// <summary>
/// 通关奖励说明物体
/// </summary>
public class JiangLiItem : MonoBehaviour
{
    public UILabel nGuanLab;
    public UILabel nItemName;

    public void setInfo(int Guang, string itemName,int ItemNum)
    {
        nGuanLab.text = "[b18202]" + Guang.ToString() + "[-]关必然获得";
        nItemName.text = itemName +"[b18202]*"+ItemNum.ToString()+"[-]";
    }
}
