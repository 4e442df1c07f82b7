/*
 * Holds per-mode settings in a ScriptableObject, while player progress lives in PlayerPrefs rather
 * than in the asset. ModeItem and OilData mix serialized fields, such as names, prices and limits,
 * with properties that read and write PlayerPrefs keys built from modeName or oilName plus a
 * suffix. CopyData goes down through ModeData, each ModeItem and its OilData, copying member by
 * member. For a saved property, copying means reading the source's saved value and writing it
 * under this object's key.
 */
using UnityEngine;

public class ModeData : ScriptableObject
{
    public ModeItem[] modes;


    /// <summary>
    /// Pairs items by array index, not by ModeTye. The source therefore needs at least as many
    /// entries as this asset, in the same order.
    /// </summary>
    public void CopyData(ModeData _modeData)
    {
        for (int i = 0; i < modes.Length; i++)
        {
            modes[i].CopyData(_modeData.modes[i]);
        }
    }
}

[System.Serializable]
public class ModeItem
{
    [Header("模式种类")]
    public ModeTypes ModeTye;

    [Header("是否使用油量")]
    public bool useOil;

    [Header("----油量数据----")]
    public OilData oilData;


    [Header("----模式名称----")]
    public string modeName = "FreeMode1";

    //当前的模式有没有解锁
    public bool unlock
    {
        get
        {
            // A missing key reads as 0, so a fresh install starts locked.
            return PlayerPrefs.GetInt(modeName + "unlock", 0) == 1 ? true : false;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt(modeName + "unlock", 1);
            else
                PlayerPrefs.SetInt(modeName + "unlock", 0);
        }
    }

    [Header("解锁所需的星星数量")]
    public int unlockStar = 36;

    /// <summary>
    /// Stored as three floats because PlayerPrefs has no vector type. When nothing has been saved,
    /// it reads as (0, 0, 0).
    /// </summary>
    public Vector3 oldPosition
    {
        get
        {
            return new Vector3(PlayerPrefs.GetFloat(modeName + "oldPositionX", 0f),
                PlayerPrefs.GetFloat(modeName + "oldPositionY", 0f),
                PlayerPrefs.GetFloat(modeName + "oldPositionZ", 0f));

        }
        set
        {
            PlayerPrefs.SetFloat(modeName + "oldPositionX", value.x);
            PlayerPrefs.SetFloat(modeName + "oldPositionY", value.y);
            PlayerPrefs.SetFloat(modeName + "oldPositionZ", value.z);
        }
    }

    public Vector3 oldAngle
    {
        get
        {
            return new Vector3(PlayerPrefs.GetFloat(modeName + "oldAngleX", 0f),
              PlayerPrefs.GetFloat(modeName + "oldAngleY", 0f),
              PlayerPrefs.GetFloat(modeName + "oldAngleZ", 0f));
        }
        set
        {
            PlayerPrefs.SetFloat(modeName + "oldAngleX", value.x);
            PlayerPrefs.SetFloat(modeName + "oldAngleY", value.y);
            PlayerPrefs.SetFloat(modeName + "oldAngleZ", value.z);
        }
    }

    public bool haveEnteredFreeMode
    {
        get
        {
            return PlayerPrefs.GetInt(modeName + "haveEnteredFreeMode", 0) == 1 ? true : false;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt(modeName + "haveEnteredFreeMode", 1);
            else
                PlayerPrefs.SetInt(modeName + "haveEnteredFreeMode", 0);
        }
    }

    [Header("美金购买模式的价格")]
    public float usdPrice = 0.99f;
    [Header("美金购买模式的Key")]
    public string usdBuyKey = "freeflight_0.99";

    public void CopyData(ModeItem _ModeItem)
    {
        this.ModeTye = _ModeItem.ModeTye;
        // modeName is copied before the saved properties, so they are written under the copied
        // name. That is the source's own key, so the saved values stay as they were.
        this.modeName = _ModeItem.modeName;
        this.unlock = _ModeItem.unlock;

        this.useOil = _ModeItem.useOil;
        this.oilData.CopyData(_ModeItem.oilData);

        this.unlockStar = _ModeItem.unlockStar;
        this.oldPosition = _ModeItem.oldPosition;
        this.oldAngle = _ModeItem.oldAngle;
        this.haveEnteredFreeMode = _ModeItem.haveEnteredFreeMode;

        this.usdPrice = _ModeItem.usdPrice;
        this.usdBuyKey = _ModeItem.usdBuyKey;
    }
}

[System.Serializable]
public class OilData
{
    [Header("油量名字-作为油量唯一的ID")]
    public string oilName = "Oil_1";

    public float nowOil
    {
        get
        {
            // An unsaved tank reads as 100, which equals the default maxOil.
            return PlayerPrefs.GetFloat(oilName + "_nowOil", 100f);
        }
        set
        {
            PlayerPrefs.SetFloat(oilName + "_nowOil", value);
        }
    }

    [Header("最大油量")]
    public float maxOil = 100f;

    [Header("自然恢复油量所需要的时间")]
    public float waitFullOilTime = 1800f;

    [Header("满油可以使用的时间")]
    public float oilUseTime = 300f;//单位是秒，5*60秒，

    [Header("美金购买价格")]
    public float usdBuyPrice = 0.99f;

    [Header("美金购买Key")]
    public string usdBuyKey = "gas_0.99";

    public bool usdBought
    {
        get
        {
            return PlayerPrefs.GetInt(oilName + "usdBought", 0) == 1 ? true : false;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt(oilName + "usdBought", 1);
            else
                PlayerPrefs.SetInt(oilName + "usdBought", 0);
        }
    }

    [Header("当在此场景是不自动恢复油量")]
    public string dontUpdataOilScene = "ingame";


    public void CopyData(OilData _OilData)
    {
        this.oilName = _OilData.oilName;
        // As in ModeItem, oilName is copied first, so nowOil and usdBought are rewritten under the
        // source's keys.
        this.nowOil = _OilData.nowOil;
        this.maxOil = _OilData.maxOil;
        this.waitFullOilTime = _OilData.waitFullOilTime;
        this.oilUseTime = _OilData.oilUseTime;
        this.usdBuyPrice = _OilData.usdBuyPrice;
        this.usdBuyKey = _OilData.usdBuyKey;
        this.usdBought = _OilData.usdBought;
        this.dontUpdataOilScene = _OilData.dontUpdataOilScene;
    }
}
