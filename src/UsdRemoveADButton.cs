/*
 * Purchase button for the "RemoveAD" product. Releasing the pointer starts billing through
 * SDKManager. On success it grants the first-purchase reward, turns off banner and house ads,
 * stores the RemoveLargeHouseAD flag and animates the dialog closed, hiding it a second later.
 * Close runs the same closing sequence without buying.
 */
using milaTor.Widget;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;


public class UsdRemoveADButton : SDKComponent, IPointerUpHandler
{

    public GameObject dialog;
    public Animator dialog_BG;

    public string key = "RemoveAD";//商品Id

    void Start()
    {
        UITween.HideTween(dialog.name, true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {

        // Billing is only attempted while isAdmobInterstitialOpen is true; otherwise the release
        // does nothing.
        if (SDKManager.Instance().isAdmobInterstitialOpen)
        {
            SDKManager.Instance().BillItem(this, key);
        }
    }
    public override void BuySucceeded()
    {
        FirstPurchaseSingleton.instance.GetFirstPurchaseReward();
        SDKManager.Instance().CloseAdMobeBannerAllTheTime();
        SDKManager.Instance().CloseHouseAdAllTheTime();
        PlayerPrefs.SetInt("RemoveLargeHouseAD", 1);
        if (dialog_BG != null)
        {
            // Unscaled time lets the closing animation run even while Time.timeScale is zero.
            dialog_BG.updateMode = AnimatorUpdateMode.UnscaledTime;
            dialog_BG.SetBool("play", false);
        }

        DOVirtual.DelayedCall(1f, () =>
        {
            UITween.HideTween(dialog.name, true);
        });
    }

    public void Close()
    {
        if (dialog_BG != null)
        {
            dialog_BG.updateMode = AnimatorUpdateMode.UnscaledTime;
            dialog_BG.SetBool("play", false);
        }

        DOVirtual.DelayedCall(1f, () =>
        {
            UITween.HideTween(dialog.name, true);
        });
    }
}
