/*
 * Plain data shapes for compose recipes and conditions, with ScriptableObject tables holding lists
 * of them as assets. A Composecfg nests ComposeGoodsPackage lists, each listing
 * ComposePackageGoodsList entries, plus ComposeGoodsType cost entries; the Serializable attribute
 * lets Unity store these nested objects inside a table's data list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Config
{
[System.Serializable]
public class CompatibilityProcess
{
	public string key;
	public string value;


}
[System.Serializable]
public class ComposeGoodsPackage
{
	public  int type;
	public  List<ComposePackageGoodsList> goodsList;
}
[System.Serializable]
public class ComposeGoodsType
{
	public  int cfgId;
	public  int num;
}
[System.Serializable]
public class ComposePackageGoodsList
{
	public  int id;
	public  int num;
	public  int bind;
	public  int chance;
}
[System.Serializable]
public class Composecfg
{
	public int id;
	public int career;
	public int lv;
	public int innerLevel;
	public List<ComposeGoodsPackage> composeGoods;
	public MoneyType costMoney;
	public List<ComposeGoodsType> costGoods;
	public ArrayDescType costGoodsDesc;
	public int preview;
	public RecipeType recipetype;
	public RecipeSubtype recipesubtype;
	public int sex;
}
/// <summary>
/// Tables derive from ScriptableObject, so each is a standalone asset whose public data list Unity
/// serializes, which needs the element types to carry Serializable.
/// </summary>
public class ComposecfgTbl : ScriptableObject
{
	public List<Composecfg> data;
}
[System.Serializable]
public class Cond
{
	public  int type;
	public  int value;
}
[System.Serializable]
public class Condition
{
	public  int conditionType;
	public  int conditionParam;


}
[System.Serializable]
public class ConditionType
{
	public  int mountId;
	public  int star;
	public  int point;
}
public class ConfigEquipInsureTbl : ScriptableObject
{
	public List<EquipInsureConfig> data;
}
public class ConfigEquipRepurchaseTbl : ScriptableObject
{
	public List<EquipEquipRepurchaseConfig> data;
}
}
