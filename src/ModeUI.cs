/*
 * Shows one of two sets of UI objects based on the saved mode. LevelModeUI is shown for LevelMode
 * and FreeModeUI for any other mode, and the other set is hidden.
 */
using UnityEngine;

public class ModeUI : MonoBehaviour
{
    public GameObject[] LevelModeUI;
    public GameObject[] FreeModeUI;

    void Start()
    {
        SetModeUI();
    }

    /// <summary>
    /// 设置模式对应的ＵＩ界面
    /// </summary>
    public void SetModeUI()
    {
        if (ModeInfo.GetSington().nowModeType == ModeTypes.LevelMode)
        {
            for (int i = 0; i < LevelModeUI.Length; i++)
            {
                LevelModeUI[i].SetActive(true);
            }
            for (int i = 0; i < FreeModeUI.Length; i++)
            {
                FreeModeUI[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < LevelModeUI.Length; i++)
            {
                LevelModeUI[i].SetActive(false);
            }
            for (int i = 0; i < FreeModeUI.Length; i++)
            {
                FreeModeUI[i].SetActive(true);
            }
        }
    }
}
