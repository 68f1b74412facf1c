/*
 * Holds per-component lists of map entries and searches across every active MapDatabase. The
 * active set is cached and refreshed lazily. Enabling or disabling any database marks the cache
 * dirty, and the next read of list calls NGUITools.FindActive. A 32-bit map id packs the database
 * id in the upper 16 bits and the map's id in the lower 16 bits. FindByID splits such an id and
 * FindMapID builds one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Holds a list of maps and lets all active map databases be searched by ID or name.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("MapEditor/Map Database")]
public class MapDatabase : MonoBehaviour
{
	// Static collection of all open datebases
	private static MapDatabase[] mList;

	/// <summary>
	/// Forms the upper 16 bits of packed ids, so each active database needs a distinct value for
	/// FindByID to reach it.
	/// </summary>
	public int databaseID;
	public List<Config.MapBase> maps = new List<Config.MapBase>();

	// Returns all active map databases for use in look-ups
	static bool mIsDirty = true;

	public static MapDatabase[] list
	{
		get
		{
			// Only the first read after an enable or disable pays for the scene search; later
			// reads return the cached array.
			if (mIsDirty)
			{
				mIsDirty = false;
				mList = NGUITools.FindActive<MapDatabase>();
			}
			return mList;
		}
	}

	void OnEnable () { mIsDirty = true; }
    void OnDisable() { mIsDirty = true; }

	/// <summary>
	/// Linear search that returns the first entry whose id matches, or null.
	/// </summary>
	Config.MapBase Getmap (int id16)
	{
		for (int i = 0, im = maps.Count; i < im; ++i)
		{
			Config.MapBase m = maps[i];
			if (m.id == id16) return m;
		}
		return null;
	}

	static MapDatabase GetDatabase (int dbID)
	{
		for (int i = 0, im = list.Length; i < im; ++i)
		{
			MapDatabase db = list[i];
			if (db.databaseID == dbID)
			{
				return db;
			}
		}
		return null;
	}

	static public Config.MapBase FindByID (int id32)
	{
		// For example, 0x00020005 selects database 2 and map 5. An unknown database gives null.
		MapDatabase db = GetDatabase(id32 >> 16);
		return (db != null) ? db.Getmap(id32 & 0xFFFF) : null;
	}

	/// <summary>
	/// Scans databases in list order and maps in list order. It returns the first map whose name
	/// matches exactly, or null.
	/// </summary>
	static public Config.MapBase FindByName (string exact)
	{
		for (int i = 0, im = list.Length; i < im; ++i)
		{
			MapDatabase db = list[i];

			for (int b = 0, bm = db.maps.Count; b < bm; ++b)
			{
                Config.MapBase map = db.maps[b];
                if (map.name == exact) return map;
			}
		}
		return null;
	}

	static public int FindMapID (Config.MapBase map)
	{
		for (int i = 0, im = list.Length; i < im; ++i)
		{
			MapDatabase db = list[i];
			
			// For example, database 2 and map id 5 give (2 << 16) | 5 = 131077. The packing holds
			// only while map.id fits in 16 bits.
			if (db.maps.Contains(map))
                return (db.databaseID << 16) | map.id;
		}
		// -1 means the map is in no active database.
		return -1;
	}
}
