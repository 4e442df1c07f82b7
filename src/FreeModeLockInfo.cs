/*
 * Shows how many stars are needed to unlock a mode and chooses which of two panels is visible.
 * Start first writes the mode's required star count and the player's career star total into every
 * assigned Text. Then SetTipShow picks the panels: unlocked but never entered shows the unlock
 * tip, unlocked and entered shows neither, and locked shows the star count. ModeBuyPanel calls
 * SetTipShow again after an unlock, so the panels update without a reload.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using System.Collections.Generic;


/// <summary>
/// 显示模式解锁信息
/// </summary>
public class FreeModeLockInfo : MonoBehaviour
{
    public ModeTypes modeType = ModeTypes.FreeMode1;

    public Text[] destStarNumber;//解锁自由模式所需要的星星数量
    public Text[] nowStarNumber;//当前拥有的星星数量
    public Text[] nowAndDestStarNumber;//当前拥有的相瓦数量/解锁自由模式所需要的星星数量

    public GameObject StarNumberShowObj;
    public GameObject UnlockTipObj;

    public void Start()
    {
        SetStarNumberShow();
        SetTipShow();
    }

    public void SetTipShow()
    {
        if (ModeInfo.GetSington().UnlockFreeMode(modeType))
        {
            if (!ModeInfo.GetSington().GetModeData(modeType).haveEnteredFreeMode)
            {
                SetObjActive(UnlockTipObj);
                SetObjActive(StarNumberShowObj, false);
            }
            else
            {
                SetObjActive(UnlockTipObj, false);
                SetObjActive(StarNumberShowObj, false);
            }
        }
        else
        {
            SetObjActive(UnlockTipObj, false);
            SetObjActive(StarNumberShowObj, true);
        }
    }

    /// <summary>
    /// Skips an unassigned object, so either panel may be left empty in the inspector without
    /// errors.
    /// </summary>
    public void SetObjActive(GameObject _obj, bool _active = true)
    {
        if (_obj)
        {
            _obj.SetActive(_active);
        }
    }

    /// <summary>
    /// Sums nowStars over every key listed for GDELevelDataData, reading each record from the game
    /// data by that key.
    /// </summary>
    public int GetCareerModeStarNumber()
    {
        int _number = 0;
        List<string> KeysIdList = GDEDataExtensions.GetKeysList<GDELevelDataData>();

        for (int i = 0; i < KeysIdList.Count; i++)
        {
            GDELevelDataData _mData = null;
            Main.Sington().GetGameDate().TryGetCustom(KeysIdList[i], out _mData);
            _number = _number + _mData.nowStars;
        }

        return _number;
    }

    public void SetStarNumberShow()
    {
        // The mode type chosen in the inspector selects which ModeItem supplies the required
        // count.
        int _desStarNumber = ModeInfo.GetSington().GetModeData(modeType).unlockStar;
        int _nowStarNumber = GetCareerModeStarNumber();

        for (int i = 0; i < destStarNumber.Length; i++)
        {
            destStarNumber[i].text = _desStarNumber.ToString();
        }

        for (int i = 0; i < nowStarNumber.Length; i++)
        {
            nowStarNumber[i].text = _nowStarNumber.ToString();
        }

        for (int i = 0; i < nowAndDestStarNumber.Length; i++)
        {
            // Wraps the current count in a yellow rich-text tag. For example, 20 stars of 36
            // renders as "<color=yellow>20</color>/36".
            nowAndDestStarNumber[i].text = "<color=yellow>" + _nowStarNumber.ToString() + "</color>" + "/" + _desStarNumber.ToString();
        }
    }

}
