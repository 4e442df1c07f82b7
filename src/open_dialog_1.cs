/*
 * Shows its dialog and starts the background animation on unscaled time. The button deactivates
 * itself on any frame where isAdmobInterstitialOpen is false, and once inactive its Update stops
 * running.
 */
using milaTor.Widget;
using UnityEngine;

public class open_dialog_1 : MonoBehaviour
{

    public GameObject dialog;
    public Animator dialog_BG;

    void Update()
    {
        if (!SDKManager.Instance().isAdmobInterstitialOpen)
        {
            gameObject.SetActive(false);
        }
    }

    public void onClick()
    { 
        UITween.ShowTween(dialog.name, true); 
        if (dialog_BG != null)
        {
            dialog_BG.updateMode = AnimatorUpdateMode.UnscaledTime;
            dialog_BG.SetBool("play", true);
        }
    }
}
