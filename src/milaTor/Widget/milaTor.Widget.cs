using UnityEngine;

namespace milaTor.Widget
{

    /// <summary>
    /// Enum for referencing prefabs from asset catalog. Used by MainBase.FindWidget call.
    /// Indexing MUST start from 0 be the same in WidgetsFactory catalog references.
    /// </summary>
    public enum WidgetName
    {
        /// <summary>
        /// Unset WidgetName fields default to None, so they refer to no panel.
        /// </summary>
        None = 0,
        TopBar = 1,
        ShopPanle = 2,
        SettingPanel = 3,
        DailyPanel = 4,
        LevelSelectPanel = 5,
        FirstPurchasePanel = 6,
        FirstPurchaseTipPanel = 7,
        StuntPanel = 8,
        SubmitPanel = 9,
        HighScorePanel = 10,
        GeneraLeaderBoardPanel = 11,
        ModesSelectPanel = 12,
        DialogPanel = 13,
        AchievementPanel = 14,
        ScenePanel = 15,
        SpinPrizeWheelPanel = 16,
        OutletsPanel = 17,
        OutletsTipPanel = 18,
        PurchaseRemoveAdPanel = 19,
        PurchaseRemoveAdTipPanel = 20,
        PhotoPanel = 21,
        NewsPanel = 22,
        SpecialOfferScroll = 23,
        CompositeShops = 24,
        /// <summary>
        /// Add new screens after this entry; inserting or renumbering above it would misalign the
        /// catalog.
        /// </summary>
        InfoContact = 25
    }


}
