/*
 * Manages one oil meter per game mode: it refills oil one unit at a time on a timer, drains it
 * while the player is in a chosen scene, and pauses draining while oil is bought or a full-oil
 * period runs. GetSington keeps one persistent instance for the current mode's oilName and
 * prefixes each PlayerPrefs key with that name. Start seeds the stored timestamps and starts the
 * drain loop, then Update turns elapsed time into added units. Timestamps are seconds counted from
 * the start of the year, as DayOfYear*86400 plus time of day.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class OilAdder : SDKComponent
{
    /// <summary>
    /// Gates the drain loop; DelayPost clears it once oil runs out.
    /// </summary>
    public bool decreaseOil;

    public float remainAddoilTime;

    /// <summary>
    /// Stored time at which the next oil unit is due, on the same day-of-year seconds scale.
    /// </summary>
    private double lastLifeTime;

    /// <summary>
    /// Seconds per refilled unit, 540 / maxOil, so a maxOil of 100 gives 5.4 s.
    /// </summary>
    private float oneLifeWaitTime;



    /// <summary>
    /// 1000 days in seconds, the length of the full-oil period set on first start.
    /// </summary>
    private float waitTime_someTime = 1000 * 24 * 3600;
    public double remainTime_someTime;

    private static OilAdder sington;
    public bool waitToAddOne=true;
    public string oilName = ModeInfo.GetSington().nowModeData.oilData.oilName;
    public bool postOnBuyOil = true;
    public bool showADsFlag = true;//控制购买油量弹窗只弹一次
    public ModeTypes modeType = ModeTypes.FreeMode1;
    private float waitTimeToCheckDecreaseOil = 0.1f;//扣油频率
    public float DecreaseOilPerSecond = 20;//扣油速度
    public string dontUpdataOilScene { get { return ModeInfo.GetSington().nowModeData.oilData.dontUpdataOilScene; } }//!!!设置联网加油界面不加油
    public OilData oilData { get { return ModeInfo.GetSington().nowModeData.oilData; } }
    public string lastRemainTime_Oil { get { return oilName + "lastRemainTime_Oil"; } }

    public string fullOilForSomeTimeFlag     { get { return oilName + "fullOilForSomeTimeFlag"; } }
    public string fullOil_SomeTime           { get { return oilName + "fullOil_SomeTime"; } }


  
    public static OilAdder GetSington()
    {
        if (sington == null)
        {
            GameObject go = new GameObject();
			go.name = "OilAdderSington";
			DontDestroyOnLoad(go);
			sington = go.AddComponent<OilAdder>();
			sington.modeType = ModeInfo.GetSington().nowModeData.ModeTye;
			sington.oilName = ModeInfo.GetSington().nowModeData.oilData.oilName;

        }
        // When the mode's oil name changes, the old instance is destroyed and replaced, so the new
        // one reads its own PlayerPrefs keys.
        if (sington.oilName != ModeInfo.GetSington().nowModeData.oilData.oilName) {
            Destroy(sington.gameObject);
			GameObject go = new GameObject();
			go.name = "OilAdderSington";
			DontDestroyOnLoad(go);
			sington = go.AddComponent<OilAdder>();
			sington.modeType = ModeInfo.GetSington().nowModeData.ModeTye;
			sington.oilName = ModeInfo.GetSington().nowModeData.oilData.oilName;
        }
        return sington;
    }



	void Start()
    {
 
		
        oneLifeWaitTime = 360*1.5f / oilData.maxOil;


        Debug.Log("waitFullOilTime-->>"+oilData.waitFullOilTime);
        // Amount drained per 0.1 s tick, so full oil empties in oilEmptyTime seconds; a MaxOil of
        // 100 with oilEmptyTime 50 gives 0.2 per tick.
        DecreaseOilPerSecond = waitTimeToCheckDecreaseOil * (Main.Sington().GetUserData().MaxOil / Main.Sington().GetUserData().oilEmptyTime);
        // Only the first run for this oilName seeds the refill target at now plus one interval,
        // the full-oil end at 1000 days ahead and the flag at 0.
        if (PlayerPrefs.GetInt(oilName+ "fristStart_Oil", 0) == 0)
        {
            PlayerPrefs.SetInt(oilName + "fristStart_Oil", 1);
            PlayerPrefs.SetInt(lastRemainTime_Oil, (int)(DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime));
            PlayerPrefs.SetInt(fullOil_SomeTime, (int)(DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds+waitTime_someTime));
            PlayerPrefs.SetInt(fullOilForSomeTimeFlag, 0);
        }
        lastLifeTime = PlayerPrefs.GetInt(lastRemainTime_Oil);
        StartCoroutine( DecreaseOil());
		showADsFlag = true;
    }



    void Update()
    {

        if (CanUpdateOil() )
        {
            float lastLife = (float)((lastLifeTime - DateTime.Now.DayOfYear * 86400 - DateTime.Now.TimeOfDay.TotalSeconds));

            // A target well beyond one interval ahead is read as set before the day count
            // restarted, and is shifted back by 364 days.
            if (lastLife > oneLifeWaitTime + 10)
            {
                lastLife = (float)(lastLifeTime - DateTime.Now.DayOfYear * 86400 - DateTime.Now.TimeOfDay.TotalSeconds - 364 * 24 * 3600);

            }


            // More than one interval has passed, for example while the game was closed. Add the
            // unit due at the target and one for each whole interval since (lastLife -12 with
            // interval 5 adds 3), and restart the timer from now, dropping the leftover fraction.
            if (lastLife < -oneLifeWaitTime)
            {
				int Total = (int)Mathf.Abs(lastLife / oneLifeWaitTime) + 1;
                AddPlayerLife(Total);
                PlayerPrefs.SetInt(lastRemainTime_Oil, (int)(DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime));
                lastLifeTime = PlayerPrefs.GetInt(lastRemainTime_Oil);

			}
			else
			{
				// Exactly one unit is due, so the timer restarts from now.
				if (lastLife <= 0.0f)
				{
					AddPlayerLife(1);
					PlayerPrefs.SetInt(lastRemainTime_Oil, (int)(DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime));
					lastLifeTime = PlayerPrefs.GetInt(lastRemainTime_Oil);
				}
				// Time left on the current unit, plus the interval for each missing unit after it.
				// For example, 3 missing, interval 5.4 and 2 s left give 12.8 s.
				remainAddoilTime = (Mathf.Ceil(oilData.maxOil - oilData.nowOil) - 1) * oneLifeWaitTime + lastLife;
			}
        }
        else
        {

            // While full or in the blocked scene, the due time keeps rolling forward from now, so
            // no backlog builds up to be added later.
            remainAddoilTime = (oilData.maxOil - oilData.nowOil) * oneLifeWaitTime;

            double diffTime =
             lastLifeTime - (DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds);
            if (diffTime <= 0)
            {
                PlayerPrefs.SetInt(lastRemainTime_Oil, (int)(DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds + oneLifeWaitTime));
                lastLifeTime = PlayerPrefs.GetInt(lastRemainTime_Oil);
            }
        }
        // While the full-oil period runs, its remaining seconds are shown; when it ends the flag
        // is cleared, and canDecreaseOil allows draining again.
        if (PlayerPrefs.GetInt(fullOilForSomeTimeFlag, 0) == 1)
        {


            double diffTime =

             double.Parse(PlayerPrefs.GetString(fullOil_SomeTime))
             - (DateTime.Now.DayOfYear * 86400 + DateTime.Now.TimeOfDay.TotalSeconds);
            remainTime_someTime = diffTime;
            if (diffTime <= 0)
            {
                PlayerPrefs.SetInt(fullOilForSomeTimeFlag, 0);
            }
        }

    }



    public float OilPesent()
    {
        return oilData.nowOil;
    }

    public bool OilIsFull()
    {
        if (oilData.nowOil >= oilData.maxOil)
        {
            return true;
        }
        return false;

    }

    /// <summary>
    /// A purchase overrides the scene block.
    /// </summary>
    public bool CanAddOil()
    {
        if (oilData.usdBought) return true;
        if (Application.loadedLevelName == dontUpdataOilScene)
        {
            return false;
        }
        return true;
    }

    public bool CanUpdateOil()
    {
        if (Application.loadedLevelName == dontUpdataOilScene) return false;
        if (oilData.nowOil < oilData.maxOil) return true;
        return false;

    }


	/// <summary>
	/// Adds i units only when refilling is allowed and oil isn't full, and caps the result at
	/// maxOil.
	/// </summary>
	public void AddPlayerLife(float i)
    {

		if (CanAddOil()&&oilData.nowOil < oilData.maxOil)
		{
			if (oilData.nowOil + i < oilData.maxOil)
			{
				oilData.nowOil += i;
			}
			else
			{
				oilData.nowOil = oilData.maxOil;
			}
		}
    }

    /// <summary>
    /// Same capped add as AddPlayerLife, without the scene or purchase check, so ad rewards also
    /// apply in the blocked scene.
    /// </summary>
    public void WatchADsdPlayerLife(float i)
    {
        if (oilData.nowOil < oilData.maxOil)
        {
            if (oilData.nowOil + i < oilData.maxOil)
            {
                oilData.nowOil += i;
            }
            else
            {
                oilData.nowOil = oilData.maxOil;
            }
        }
    }


    /// <summary>
    /// Draining stops while oil is bought or the full-oil flag is 1.
    /// </summary>
    public bool canDecreaseOil()
    {
        if (oilData.usdBought) 
            return false;
		if (PlayerPrefs.GetInt(fullOilForSomeTimeFlag, 0) == 1)
		{
			return false;
		}
        return true;
    }

    public void DecreasePLayerLife(float i)
    {
        if (canDecreaseOil())
        {
			
            // Once oil is at or below zero, it is set to 0, and on the first such call OnBuyOil is
            // posted 0.1 s later through DelayPost.
            if (oilData.nowOil > 0)
            {
                oilData.nowOil -= i;
            }
            else
            {
                oilData.nowOil = 0;
                if (postOnBuyOil)
                {
                    postOnBuyOil = false;
                    if (showADsFlag)
                    {
						showADsFlag = false;
						
                    }
					Invoke("DelayPost",
                           0.1f);
                }


            }
        

        }
    }


	public void DelayPost()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "OnBuyOil");
		decreaseOil = false;
	}

    /// <summary>
    /// Every 0.1 s this drains oil only in FreeMode1's dontUpdataOilScene while decreaseOil is set,
    /// then starts itself again, so it runs for the life of the component.
    /// </summary>
    IEnumerator DecreaseOil()
    {
        yield return new WaitForSeconds(waitTimeToCheckDecreaseOil);

        if (Application.loadedLevelName == ModeInfo.GetSington().GetModeData(ModeTypes.FreeMode1).oilData.dontUpdataOilScene && decreaseOil ) {
            DecreasePLayerLife((DecreaseOilPerSecond));
        }
        StartCoroutine(DecreaseOil());
    }



    public void SetTime(Text text, double time)
    {
        // Under an hour the text is mm:ss, so 125.7 gives "02:05"; longer times are hh:mm:ss, so
        // 3725 gives "01:02:05", with hours from TimeSpan.Hours, so whole days are not shown.
        if (time < 3600)
        {
            int m = (int)(time / 60);
            int s = (int)(time - m * 60);
            text.text = ((m).ToString("00") + ":" + (s).ToString("00"));
        }
        else
        {
            TimeSpan times = TimeSpan.FromSeconds(time);
            text.text = String.Format("{0:D2}:{1:D2}:{2:D2}", times.Hours, times.Minutes, times.Seconds);
        }
    }
}
