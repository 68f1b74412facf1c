/*
 * Loads ScriptableObject assets from Resources with a per-key cache and defines the dialogue
 * entries StoryPanel walks through by key.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyAssetData
{

	public static T CreateInstance<T>()where T :ScriptableObject
	{
		return ScriptableObject.CreateInstance<T>();
	}

	static List<ScriptableObject> mAssetDatas =new List<ScriptableObject>();
	static Dictionary<string,ScriptableObject>mAssetDataDic = new Dictionary<string, ScriptableObject>();
	public static T LoadAssetData<T>(string keyName)where T :ScriptableObject
	{
		if( !mAssetDataDic.ContainsKey(keyName) )
		{
			// Only the first request for a key hits Resources; later calls return the cached
			// object, and the cast throws if it is a different type.
			mAssetDataDic[keyName] = Resources.Load( keyName )as ScriptableObject;
		}

		return (T)mAssetDataDic[keyName];
	}
}

public class MyTestData :ScriptableObject
{
	public List<MyData> nDataList;
	
	public MyData getMyData( string id )
	{
		// Linear search returning the first entry whose curKey matches, or null.
		for( int i=0;i<nDataList.Count;i++ )
		{
			if( nDataList[i].curKey ==id )
			{
				return nDataList[i];
			}
		}

		return null;
	}

}

[System.Serializable]
public class MyData
{
	/** 数据类型 */
	public string dataType;
	/** 当前对话键 */
	public string curKey;
	/** 下一个键 */
	public string nextKey;
	/** 角色头像 */
	public string nRoleIcon;
	/** 文字 */
	public string saidLab;
	/** 角色名 */
	public string nRoleName;
	/** 方向 */
	public int dir = 0;
	/** 额外数据 */
	public string nDataEx;
}
