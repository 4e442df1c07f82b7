/*
 * Drives the oil gauge from OilAdder every frame. FreshData reads the oil percentage, fills the
 * bar list and image, and sets the button's visibility to the opposite of canDecreaseOil. At 5 or
 * below, it spawns an OilTip prefab and vibrates at most once per interval. Above 5, it destroys
 * the tip and clears the field so the tip can be created again. On the OnBuyOil registration, it
 * opens the OilAddCanvas prefab after a short delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using DarkTonic.MasterAudio;
using UnityEngine.EventSystems;

public class OiShowlPanel : MonoBehaviour {
    public Text pesentText;
    public Image pesentImage;
    public ModeTypes _nowtype;
    public Text remainText;

    public GameObject button;

    public float waitTime = 2.00f;

    float lastVibrateTime = -1;

    //震动间隔下限
    public float vibrateIntervalTimeLimit = 2f;

    //当少于多少油量是开始震动（暂时无用）
    public float oilWarningPercent = 5f;

    public string warningSoundName = string.Empty;

    void Start()
    {
        time = waitTime;
        NotificationCenter.DefaultCenter.AddObserver(this, "OnBuyOil");
        _nowtype = ModeInfo.GetSington().nowModeType;
    }

    float time;
    float oilPesentNum;
    AudioSource warningSoundEffect;

    //油量展示的进度
    public List<PropertyDisplayer> oilPropertys = new List<PropertyDisplayer>();
    public GameObject oilTipObj;


    void Update()
    {
        FreshData();
    }

    public void FreshData()
    {
        oilPesentNum = OilAdder.GetSington().OilPesent();

        // Turns the 0–100 percentage into a 0–1 fraction. For example, 37.5 fills 0.375.
        PropertyDisplayer.Fill(oilPropertys, oilPesentNum / 100);

        pesentImage.fillAmount = oilPesentNum / 100;
        UnlockTypePanel.ToggleOjectActive(button, !OilAdder.GetSington().canDecreaseOil());


        // At 5 or less, for example 5.0, the tip and vibration apply; 5.1 removes the tip.
        if (oilPesentNum <= 5)
        {
            // The tip is created once and kept until oil rises above 5, so it is not instantiated
            // again every frame.
            if (oilTipObj == null)
            {
                GameObject og = Resources.Load("OilTip") as GameObject;
                oilTipObj = Instantiate(og);

                if (button != null)
                {
                    oilTipObj.transform.SetParent(button.transform);
                }
                else
                {
                    oilTipObj.transform.SetParent(this.transform);
                }
                // SetParent keeps the world transform, so the prefab's local scale, anchored
                // position and rotation are copied back. This makes the tip sit where it was laid
                // out, relative to its new parent.
                oilTipObj.transform.localScale = og.transform.localScale;
                oilTipObj.transform.GetComponent<RectTransform>().anchoredPosition3D = og.transform.GetComponent<RectTransform>().anchoredPosition3D;
                oilTipObj.transform.localRotation = og.transform.localRotation;
            }

            // Because lastVibrateTime starts at -1, vibration is first allowed once Time.time
            // passes 1 s with the default 2 s limit. After that, vibrations come no sooner than 2
            // s apart.
            if (Time.time - lastVibrateTime > vibrateIntervalTimeLimit)
            {
                Handheld.Vibrate();
                lastVibrateTime = Time.time;
            }

            ToggleWarning(false);
        }
        else
        {

            ToggleWarning(false);
            if (oilTipObj != null)
            {

                Destroy(oilTipObj);
                oilTipObj = null;
            }
        }
    }

    public void OnBuyOil()
    {
        // DOVirtual runs the instantiation 0.1 s later instead of during the notification.
        DOVirtual.DelayedCall(0.1f, delegate
        {
            Instantiate(Resources.Load("OilAddCanvas"));
        });

    }

    /// <summary>
    /// Starting needs a non-empty sound name and reuses the returned source while it plays, so
    /// playbacks don't overlap. Stopping acts only on a source that is playing.
    /// </summary>
    public void ToggleWarning(bool flag)
    {
        if (flag)
        {
            if (string.IsNullOrEmpty(warningSoundName))
            {
                return;
            }

            if (warningSoundEffect == null || !warningSoundEffect.isPlaying)
            {
                warningSoundEffect = SoundSetting.PlaySoundWithReturn(warningSoundName);
            }
        }
        else
        {
            if (warningSoundEffect != null && warningSoundEffect.isPlaying)
            {
                warningSoundEffect.Stop();
            }
        }
    }
}
