/*
 * Stores per-player guide progress in PlayerPrefs under keys prefixed with the current player's ID
 * and caches each value in a field. -100 in a field means the value is not loaded yet, and a
 * missing key reads as -1. PotionID uses a single unprefixed key and is read on each access.
 */
using UnityEngine;
using PrireLin.Managers;

public class UISettingData
{
    /// <summary>
    /// -100 marks the cache as not loaded, so a stored value of -100 would be reloaded from
    /// PlayerPrefs on every read.
    /// </summary>
    private int _selectTargetHintShowingId = -100;
    private int _performanceUpShowingId = -100;
    private int _changeToFightModeShowingId = -100;
    #region UI Define

    public int PotionID
    {
        get
        {
            return PlayerPrefs.GetInt("PotionID");
        }
        set
        {
            PlayerPrefs.SetInt("PotionID", value);
        }
    }


    /// <summary>
    /// 记录 选目标指引的当前已显示等级id，确保只显示一次, 比此id低世界等级被下次升级覆盖，比此id高跨升级
    /// </summary>
    public int SelectTargetHintShowingId
    {
        get
        {
            if (_selectTargetHintShowingId == -100)
            {
                // Key example: player ID 1001 gives "1001SelectTargetHintShowingId".
                // PlayerManager.me must be set before the first read.
                _selectTargetHintShowingId = PlayerPrefs.GetInt(PlayerManager.me.id + "SelectTargetHintShowingId", -1);
            }
            return _selectTargetHintShowingId;
        }
        set
        {
            // Updates the cache and storage together, so later reads skip PlayerPrefs.
            _selectTargetHintShowingId = value;
            PlayerPrefs.SetInt(PlayerManager.me.id + "SelectTargetHintShowingId", value);
        }
    }

    public int PerformanceUpShowingId
    {
        get
        {
            if (_performanceUpShowingId == -100)
            {
                // Loads once per instance from this player's key, with -1 when the key is absent.
                _performanceUpShowingId = PlayerPrefs.GetInt(PlayerManager.me.id + "PerformanceUpShowingId", -1);
            }
            return _performanceUpShowingId;
        }
        set
        {
            _performanceUpShowingId = value;
            PlayerPrefs.SetInt(PlayerManager.me.id + "PerformanceUpShowingId", value);
        }
    }
    /// <summary>
    /// 记录 更改战斗模式引导的当前已显示等级id，确保只显示一次, 比此id低世界等级被下次升级覆盖，比此id高跨升级
    /// </summary>
    public int ChangeToFightModeShowingId
    {
        get
        {
            if (_changeToFightModeShowingId == -100)
            {
                _changeToFightModeShowingId = PlayerPrefs.GetInt(PlayerManager.me.id + "ChangeToFightModeShowingId", -1);
            }
            return _changeToFightModeShowingId;
        }
        set
        {
            // Writes under the current player's ID, so each character keeps its own guide
            // progress.
            _changeToFightModeShowingId = value;
            PlayerPrefs.SetInt(PlayerManager.me.id + "ChangeToFightModeShowingId", value);
        }
    }
}
    #endregion
