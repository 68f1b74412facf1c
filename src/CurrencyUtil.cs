/*
 * Gives two-way lookups between currency keys, numeric value types and goods IDs, built once by
 * reflection. The static constructor goes through the ten names in currencyNameList. For each name
 * it reads the public static ConfigGroup fields PLAYER_CURRENCY_, VALUE_TYPE_ and, if present,
 * CURRENCY_GOODS_ID_ followed by that name, and fills the four dictionaries. The lookups give an
 * empty string or 0 for unknown keys. GetCurrencyNum shortens large amounts using the Chinese
 * units 万 (ten thousand) and 亿 (hundred million).
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Config;
using PrireLin.Managers;

public class CurrencyUtil
{
	public static Dictionary<string, int> p2vDict = new Dictionary<string, int>();

	private static Dictionary<int, string> v2pDict = new Dictionary<int, string>();

	private static Dictionary<int, string> g2pDict = new Dictionary<int, string>();

	private static Dictionary<string, int> p2gDict = new Dictionary<string, int>();

	private static List<string> currencyNameList = new List<string>(new string[10]
	{
		"BIND_GOLD",
		"COIN",
		"CURSE_VALUE",
		"DONATE",
		"EXP",
		"GOLD",
		"HONOR",
		"PK_VALUE",
		"GOD_ARMOR",
		"CROSS_FIGHT_POINT"
	});

	static CurrencyUtil()
	{
		Type configGroupType = typeof(ConfigGroup);
		BindingFlags flag = BindingFlags.Static | BindingFlags.Public;
		// The fields are static, so GetValue ignores this instance; it only fills the call's
		// target argument.
		ConfigGroup instance = new ConfigGroup();
		currencyNameList.ForEach(delegate(string e)
		{
			FieldInfo currencyField = configGroupType.GetField("PLAYER_CURRENCY_" + e, flag);
			FieldInfo valueTypeField = configGroupType.GetField("VALUE_TYPE_" + e, flag);
			FieldInfo goodsIdField = configGroupType.GetField("CURRENCY_GOODS_ID_" + e, flag);
			if (currencyField == null)
			{
				JZLog.LogError("no p field:" + e);
			}
			if (valueTypeField == null)
			{
				JZLog.LogError("no v field:" + e);
			}
			string currency = (string)currencyField.GetValue(instance);
			int valueType = (int)valueTypeField.GetValue(instance);
			// Dictionary.Add throws on a duplicate key, so two names with the same currency string
			// or value type would make the type initializer fail.
			p2vDict.Add(currency, valueType);
			v2pDict.Add(valueType, currency);
			// The goods field is optional, so currencies without it are absent from g2pDict and
			// p2gDict.
			if (goodsIdField != null)
			{
				int goodsId = (int)goodsIdField.GetValue(instance);
				g2pDict.Add(goodsId, currency);
				p2gDict.Add(currency, goodsId);
			}
		});
	}

	public static bool isValidV(int v)
	{
		return v2pDict.ContainsKey(v);
	}

	public static bool isValidP(string p)
	{
		// This null guard is needed because Dictionary.ContainsKey throws on a null key.
		if (p == null)
		{
			return false;
		}
		return p2vDict.ContainsKey(p);
	}

	public static bool isValidG(int g)
	{
		return g2pDict.ContainsKey(g);
	}

	public static string G2P(int g)
	{
		if (isValidG(g))
		{
			return g2pDict[g];
		}
		return string.Empty;
	}

	public static int P2G(string p)
	{
		if (isValidP(p))
		{
			return p2gDict[p];
		}
		return 0;
	}

	public static int P2V(string p)
	{
		if (isValidP(p))
		{
			return p2vDict[p];
		}
		return 0;
	}

	public static string V2P(int v)
	{
		if (isValidV(v))
		{
			return v2pDict[v];
		}
		return string.Empty;
	}

	public static string GetCurrencyText(string currencyType)
	{
		return OTManager.Get(currencyType + "_origin");
	}

	/// <summary>
	/// The checks go in order: under 10000 plain digits, then 亿 if useHM and at least 100000000,
	/// then one decimal, then omit, then two decimals. For example, 123456 gives 12.35万 by default
	/// and 12.3万 with omit.
	/// </summary>
	public static string GetCurrencyNum(int value, bool useHM = false, bool omit = false, bool justShowADecimalPoint = false)
	{
		if (value < 10000)
		{
			return value.ToString();
		}
		if (useHM && value >= 100000000)
		{
			return GetHM(value);
		}
		if (justShowADecimalPoint)
		{
			return GetTTJustADecimalPoint(value);
		}
		if (omit)
		{
			return GetTTByOmit(value);
		}
		return GetTT(value);
	}

	private static string GetHM(int value)
	{
		// For example, 250000000 becomes 2.50亿.
		return (value / 100000000f).ToString("0.00") + "亿";
	}

	private static string GetTTJustADecimalPoint(int value)
	{
		return (value / 10000f).ToString("0.0") + "万";
	}

	private static string GetTTByOmit(int value)
	{
		// Uses two decimals below 100000, one decimal below 10000000, and none from there up. For
		// example, 56789 gives 5.68万 and 12345678 gives 1235万.
		return (value / 10000f).ToString((value < 10000000) ? ((value < 100000) ? "0.00" : "0.0") : "0") + "万";
	}

	private static string GetTT(int value)
	{
		return (value / 10000f).ToString("0.00") + "万";
	}
}
