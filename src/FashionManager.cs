using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;

/// <summary>
/// 时装管理器
/// </summary>
public class FashionManager : ManagerTemplate<FashionManager>
{
    /// <summary>
    /// Summed combat power, held as received; no logic here derives it.
    /// </summary>
    public int power;                                      //总战斗力
    public List<PlayerChangeInt64> attrs = new List<PlayerChangeInt64>();  //属性列表
    /// <summary>
    /// Worn item ids per slot: clothes, weapon, head, shoes.
    /// </summary>
    public int dressedClothesId;                    //已穿的衣服
    public int dressedWeaponId;                      //已穿的武器
    public int dressedHeadId;                          //头饰
    public int dressedShoesId;                           //鞋子
    public List<string> totalPropertayNames = new List<string>(); //属性名称
    public bool isShow = true;

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void OnInit()
    {
    }

    /// <summary>
    /// 清除
    /// </summary>
    protected override void OnDispose()
    {
    }
}
