/*
 * Shows one buff's icon with a cooldown fill, and sends its description while pressed. SetBuffUnit
 * takes a BuffData and fills the icon, cooldown sprite and label from the buff config, and
 * CheckBuffType reads key_value[0], where key 1 selects a cooldown kind from its value. Time
 * cooldowns read an expiry in milliseconds from key_value[1] and refresh the fill each second
 * through InvokeRepeating; count cooldowns set the fill once from the remaining uses.
 * ResetBuffUnit clears the data, sprites and timer so the unit can be reused.
 */
using PrireLin.Managers;
using UnityEngine;

/// <summary>
/// Plain text fields sent with the show-description notification; all stay empty when no buff is
/// set.
/// </summary>
public class BuffDes
{
    public string buffName = string.Empty;
    public string buffType = string.Empty;
    public string buffDes = string.Empty;
    public string buffLeftTime = string.Empty;
}

public class BuffUnit : MonoBehaviour
{
    public UIButton btnBuffUnit;
    public UISprite spbuffICON;
    public UISprite spbuffCD;
    private BuffData mBuffData;
    private Config.Buffcfg mBuffCfgData;
    public UILabel des;

    //时间计时
    private long expireTime;
    private long validTime;
    private long leftTime; //单位只能是秒

    //次数计时
    private long leftChance;

    /// <summary>
    /// Loads the config by cfgID on first use and caches it; null while no buff is set, and
    /// ResetBuffUnit drops the cache.
    /// </summary>
    private Config.Buffcfg mBuffcfg
    {
        get
        {
            if (mBuffData != null)
            {
                if (mBuffCfgData == null)
                {
                    mBuffCfgData = PlayerManager.instance.GetBuffCfg(mBuffData.cfgID);
                }
                return mBuffCfgData;
            }

            return null;
        }
    }

    public BuffData buffData
    {
        get
        {
            return mBuffData;
        }
    }

    private void Start()
    {
        Pool.GetComponent<UIEventListener>(btnBuffUnit).onPress = OnPressBuffUnit;
    }

    private BuffDes FormatBuffDes()
    {
        BuffDes tempDes = new BuffDes();
        if (mBuffData != null)
        {
            tempDes.buffName = mBuffcfg.name;
            // The type label comes from the text key "BUFF_TYPE_" plus the benefit value.
            tempDes.buffType = OTManager.instance.GetOT("BUFF_TYPE_" + mBuffcfg.benefit.ToString());
            tempDes.buffDes = mBuffcfg.desc;
            tempDes.buffLeftTime = PrintBuffCD();
        }
        return tempDes;
    }

    private string PrintBuffCD()
    {
        string buffLeftCD = string.Empty;
        // A negative remainder after expiry is shown as zero.
        if (leftTime < 0)
        {
            leftTime = 0;
        }
        // Time buffs show the formatted remainder and count buffs the remaining uses; any other
        // valid type gives an empty string.
        switch (mBuffcfg.validType)
        {
            case Config.ConfigGroup.BUFF_VALID_TYPE_TIME:
                {
                    string formatTime = TimeManager.TimeFormat_Full(leftTime);
                    buffLeftCD = OTManager.instance.GetOT("BUFF_LEFT_TIME", formatTime);
                }
                break;
            case Config.ConfigGroup.BUFF_VALID_TYPE_COUNT:
                buffLeftCD = OTManager.instance.GetOT("BUFF_LEFT_CHANCE", leftChance.ToString());
                break;
        }
        return buffLeftCD;
    }

    private void OnPressBuffUnit(GameObject go, bool state)
    {
        // A press shows the description for the current buff; a release always hides it, even with
        // no buff.
        if (state)
        {
            if (mBuffData != null)
            {
                PureMVC.Patterns.Facade.Instance.SendNotification("TOWN_SHOW_BUFF_DES", FormatBuffDes());
            }
        }
        else
        {
            PureMVC.Patterns.Facade.Instance.SendNotification("TOWN_HIDE_BUFF_DES");
        }
    }

    public void SetBuffUnit(BuffData buff)
    {
        
        // A new buff object refreshes sprites and cooldown; the same object refreshes only for a
        // count cooldown, since time cooldowns already tick on their own.
        if (mBuffData != buff)
        {
            mBuffData = buff;
            if (mBuffData != null)
            {
                if (spbuffICON != null)
                {
                    Config.Buffcfg buffcfg = PlayerManager.instance.GetBuffCfg(mBuffData.cfgID);
                    spbuffICON.spriteName = buffcfg.icon;
                    spbuffCD.spriteName = buffcfg.icon;
                    spbuffCD.fillAmount = 0;
                    des.text = buffcfg.desc;
                }

                if (spbuffCD != null)
                {
                    CheckBuffType();
                }
            }
        }
        else if (spbuffCD != null && mBuffData != null && mBuffData.info.key_value[0].key == 1 && mBuffData.info.key_value[0].value == (int)EJZWLBuffValidType.CHANCE_CD)
        {
            CheckBuffType();
        }
    }

    public void ResetBuffUnit()
    {
        mBuffData = null;
        mBuffCfgData = null;
        spbuffCD.spriteName = string.Empty;
        spbuffICON.spriteName = string.Empty;
        spbuffCD.fillAmount = 0;
        expireTime = 0;
        validTime = 0;
        leftTime = 0;
        leftChance = 0;
        // Stops the per-second countdown so a reused unit does not keep updating.
        CancelInvoke();
        des.text = string.Empty;
    }



    public void CheckBuffType()
    {
        if (mBuffData != null)
        {
            // Key 1 carries the cooldown kind in its value; key 2 and other keys set nothing.
            byte type = mBuffData.info.key_value[0].key;
            long value = mBuffData.info.key_value[0].value;

            switch (type)
            {
                case 1:
                    SetBuffCD(value);
                    break;
                case 2:
                    break;
            }
        }
    }

    /// <summary>
    /// buff类型区分 时间 次数等
    /// </summary>
    /// <param name="bufftype"></param>
    public void SetBuffCD(long bufftype)
    {
        switch (bufftype)
        {
            case (long)EJZWLBuffValidType.TIME_CD:
                SetTimeCD();
                break;
            case (long)EJZWLBuffValidType.CHANCE_CD:
                SetChanceCD();
                break;
            case (long)EJZWLBuffValidType.UN_KNOWN:
                CancelInvoke();
                spbuffCD.fillAmount = 0;
                break;
        }
    }

    /// <summary>
    /// 设定时间cd
    /// </summary>
    private void SetTimeCD()
    {
        if (mBuffData != null)
        {
            // The expiry is in milliseconds and is divided by 1000 to compare with server seconds;
            // delay 0 and rate 1 refresh the fill now and then every second.
            expireTime = mBuffData.info.key_value[1].value/1000;
            long nowTime = TimeManager.instance.CurServerTimeSec();
            validTime = expireTime - nowTime;
            InvokeRepeating("CountDownBuffCD", 0, 1);  //强制刷新cd
        }
    }

    /// <summary>
    /// 设定次数cd
    /// </summary>
    private void SetChanceCD()
    {
        if (mBuffData != null)
        {
            // Cancels any running time countdown so it cannot overwrite this fill.
            CancelInvoke();
            leftChance = mBuffData.info.key_value[1].value;
            // Example: validValue 5 with 2 uses left gives a fill of 1 - 2/5 = 0.6.
            spbuffCD.fillAmount = 1 - (float)leftChance / (float)mBuffcfg.validValue;
        }
    }

    private void CountDownBuffCD()
    {
        if (mBuffcfg != null)
        {
            long nowTime = TimeManager.instance.CurServerTimeSec();
            leftTime = expireTime - nowTime;
            int totleCD = mBuffcfg.validValue / 1000;
            // validValue is taken in milliseconds here: 60000 gives 60 s, and 15 s left gives a
            // fill of 1 - 15/60 = 0.75.
            spbuffCD.fillAmount = 1 - (float)leftTime / (float)totleCD;
        }
    }
}
