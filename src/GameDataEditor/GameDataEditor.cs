#if !GDE_NAMESPACE_OFF
namespace GameDataEditor
{
#endif
    public interface IGDEPropertyAge
    {
        int age { get; set; }
    }

    public interface IGDEPropertyComefrom
    {
        string comefrom { get; set; }
    }

    public interface IGDEPropertyHandl
    {
        float handl { get; set; }
    }

    public interface IGDEPropertyHandlAdd
    {
        float handlAdd { get; set; }
    }

    public interface IGDEPropertyHeadimage
    {
        string headimage { get; set; }
    }

    public interface IGDEPropertyIcon
    {
        string icon { get; set; }
    }

    public interface IGDEPropertyIsunlock
    {
        bool isunlock { get; set; }
    }

    public interface IGDEPropertyMaxLevel
    {
        int maxLevel { get; set; }
    }

    public interface IGDEPropertyNowLanLevel
    {
        int nowLanLevel { get; set; }
    }

    public interface IGDEPropertyNowLevel
    {
        int nowLevel { get; set; }
    }

    public interface IGDEPropertyNowScene
    {
        string nowScene { get; set; }
    }

    public interface IGDEPropertyNowStars
    {
        int nowStars { get; set; }
    }

    public interface IGDEPropertyNowcar
    {
        string nowcar { get; set; }
    }

    public interface IGDEPropertyNowlevel
    {
        int nowlevel { get; set; }
    }

    public interface IGDEPropertyNowpaint
    {
        GDEItemData nowpaint { get; set; }
    }

    public interface IGDEPropertyNowwheel
    {
        GDEItemData nowwheel { get; set; }
    }

    public interface IGDEPropertyOilAddTime
    {
        float oilAddTime { get; set; }
    }

    public interface IGDEPropertyOilEmptyTime
    {
        float oilEmptyTime { get; set; }
    }

    public interface IGDEPropertyOutletsPurchaseListOrder
    {
        int outletsPurchaseListOrder { get; set; }
    }

    public interface IGDEPropertyPaintcolor
    {
        UnityEngine.Color paintcolor { get; set; }
    }

    public interface IGDEPropertyPaykey
    {
        string paykey { get; set; }
    }

    public interface IGDEPropertyPlayerName
    {
        string playerName { get; set; }
    }

    public interface IGDEPropertyPpAddTime
    {
        float ppAddTime { get; set; }
    }

    public interface IGDEPropertyProbability
    {
        float probability { get; set; }
    }

    public interface IGDEPropertyPurchaseId
    {
        string purchaseId { get; set; }
    }

    public interface IGDEPropertyPurchaseWaitTime
    {
        int purchaseWaitTime { get; set; }
    }

    public interface IGDEPropertyRepeatability
    {
        int repeatability { get; set; }
    }

    public interface IGDEPropertyResouce
    {
        string resouce { get; set; }
    }

    public interface IGDEPropertyRoadTexture
    {
        string roadTexture { get; set; }
    }

    public interface IGDEPropertySceneName
    {
        string sceneName { get; set; }
    }

    public interface IGDEPropertySceneShowName
    {
        string sceneShowName { get; set; }
    }

    public interface IGDEPropertyScore
    {
        int score { get; set; }
    }

    public interface IGDEPropertyScoreAd
    {
        float scoreAd { get; set; }
    }

    public interface IGDEPropertyScoreb
    {
        int scoreb { get; set; }
    }

    public interface IGDEPropertySex
    {
        string sex { get; set; }
    }

    public interface IGDEPropertyShowDuration
    {
        int showDuration { get; set; }
    }

    public interface IGDEPropertyShowName
    {
        string showName { get; set; }
    }

    public interface IGDEPropertySpeed
    {
        float speed { get; set; }
    }

    public interface IGDEPropertySpeedAdd
    {
        float speedAdd { get; set; }
    }

    public interface IGDEPropertyStuntName
    {
        string stuntName { get; set; }
    }

    public interface IGDEPropertyTargetMoney
    {
        int TargetMoney { get; set; }
    }

    public interface IGDEPropertyTemppaint
    {
        GDEItemData temppaint { get; set; }
    }

    public interface IGDEPropertyTempwheel
    {
        GDEItemData tempwheel { get; set; }
    }

    public interface IGDEPropertyTime
    {
        float Time { get; set; }
    }

    public interface IGDEPropertyToshow
    {
        string toshow { get; set; }
    }

    public interface IGDEPropertyTwoTexture
    {
        string twoTexture { get; set; }
    }

    public interface IGDEPropertyTypeName
    {
        string TypeName { get; set; }
    }

    public interface IGDEPropertyUnLockItem
    {
        GDEUnLockItemData unLockItem { get; set; }
    }

    public interface IGDEPropertyUnlockMoney
    {
        int unlockMoney { get; set; }
    }

    public interface IGDEPropertyUnlockStarsNumber
    {
        int unlockStarsNumber { get; set; }
    }

    public interface IGDEPropertyUnlockType
    {
        GDEUnlockTypeData unlockType { get; set; }
    }

    public interface IGDEPropertyUpgradeItem
    {
        GDEUnLockItemData upgradeItem { get; set; }
    }

    public interface IGDEPropertyUsd
    {
        string usd { get; set; }
    }

    public interface IGDEPropertyViewImage
    {
        string viewImage { get; set; }
    }

    public interface IGDEPropertyWeather
    {
        int weather { get; set; }
    }
#if !GDE_NAMESPACE_OFF
}

#endif
