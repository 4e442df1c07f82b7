/*
 * Shop button for one purchasable item. FillInfo binds a GDEShopData and fills in the name, icon,
 * coin amount and price. ClickBuy starts the purchase through SDKManager with this button as the
 * receiver, and BuySucceeded grants the coins and unlock items.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCashButton : SDKComponent
{
    public  GameDataEditor.GDEShopData _data;
    public  bool removeAd = false;
    public Image icon;

    public  Text coinText;
    public  Text priceText;

    public GameObject hotFlag;

    void Start()
    {
    }

    public  void ClickBuy()
    {
        // _data must already be set by FillInfo, since the purchase id comes from it.
        SDKManager.Instance().BillItem(this, _data.unLockItem.purchaseId);
    }

    public override void BuySucceeded()
    {
        Main.EarnMoney(_data.unLockItem.coin ,true,false);
        Main.SellUnlockItems(_data.unLockItem);

        // Remove-ad products also switch off interstitial and banner ads after the reward is
        // granted.
        if (removeAd)
        {
            
            SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
            SDKManager.Instance().CloseAdMobeBannerAllTheTime(); 
        }
    }

    public void FillInfo(GameDataEditor.GDEShopData target)
    {
        _data = target;
        this.FillInfo();
    }

    void FillInfo()
    {
        this.gameObject.name = _data.Key;
        string iconPath = _data.icon;
        if (string.IsNullOrEmpty(iconPath))
        {
            // Falls back to the unlock item's first-purchase icon when the shop entry has none.
            iconPath = _data.unLockItem.firstPurchaseIcon;
        }
        icon.sprite = Resources.Load<Sprite>(iconPath);
        coinText.text = _data.unLockItem.coin.ToString();
        priceText.text = UnlockTypePanel.GetUsdPriceString(_data.unLockItem.usd);

        // hotFlag is optional; without it the flag is skipped.
        if ( hotFlag != null)
        {
            hotFlag.SetActive(_data.hotFlag);
        }
    }
}
