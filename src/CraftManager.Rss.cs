using System;
using System.Collections.Generic;
using PrireLin.Managers;
using Config;
using PrireLin;
using UnityEngine;
using JsonFx.Json;
using NetProtocol;

/// <summary>
/// 强化 制作 合成 继承 洗练 鉴定
/// </summary>
public partial class CraftManager : ManagerTemplate<CraftManager> {

    private T LoadResConfig<T>(string szConfig)
        where T : UnityEngine.Object {
        T asset = ManagerTemplate<DataManager>.instance.getDataSync<T>(szConfig);
        // On failure it logs, reports, and still returns null to the caller.
        if (asset == null) {
            JZLog.LogError("Can not load ResConfig " + szConfig);
            ErrorLogManager.instance.SendErrorLog("Error: Lost " + szConfig);
        }
        return asset;
    }
    /// <summary>
    /// 填充数据库(Int key)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="mDiction"></param>
    /// <param name="key"></param>
    /// <param name="value"></param>
    private void DictionAdd<T>(ref Dictionary<int, T> mDiction, int key, T value) {
        // A duplicate key is logged but overwrites, so the last config row wins.
        if (!mDiction.ContainsKey(key)) {
            mDiction[key] = value;
        } else {
            JZLog.LogError("You have already add key == " + key + " type == " + typeof(T).ToString());
            mDiction[key] = value;
        }
    }
    /// <summary>
    /// 填充数据库(string key)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="mDiction"></param>
    /// <param name="key"></param>
    /// <param name="value"></param>
    private void DictionAdd<T>(ref Dictionary<string, T> mDiction, string key, T value) {
        if (!mDiction.ContainsKey(key)) {
            mDiction[key] = value;
        } else {
            JZLog.LogError("You have already add key == " + key + " type == " + typeof(T).ToString());
            mDiction[key] = value;
        }
    }
    /// <summary>
    /// 返回数据(Int key)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="mDiction"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    private T DictionGet<T> (ref Dictionary<int, T> mDiction, int key) {
        T ret = default(T);
        // Missing key or null dictionary both give default(T), which is null for the config
        // classes, so callers must check for null.
        if (mDiction != null) {
            if(!mDiction.TryGetValue(key, out ret)) {
                return default(T);
            }
            return ret;
        }
        return default(T);
    }
    /// <summary>
    /// 返回数据(string key)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="mDiction"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    private T DictionGet<T>(ref Dictionary<string, T> mDiction, string key) {
        T ret = default(T);
        if (mDiction != null) {
            if(!mDiction.TryGetValue(key, out ret)) {
                return default(T);
            }
            return ret;
        }
        return default(T);
    }

    private int DictionKey(int subFirst, int subSecond) {
        // For example (3, 5) hashes "F3S5"; separators keep (1, 23) and (12, 3) from sharing a
        // string, though string hashes may still collide.
        return ("F" + subFirst + "S" + subSecond).GetHashCode();
    }
}
