using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// The game's data: the GDE records of the shipped data file with the player's saved values.
/// Each call reads the record afresh, so it always answers what is saved now.
/// </summary>
public class Main
{
    private static Main sington;

    public static Main Sington()
    {
        if (sington == null)
        {
            sington = new Main();
        }
        return sington;
    }

    // Loaded once from Resources/gde_data.json on first use.
    public Dictionary<string, object> GetGameDate()
    {
        return GDEDataManager.DataDictionary;
    }

    // Level i (0-based) is the record "level_<i>".
    public GDELevelDataData GetNowLevelData(int index)
    {
        GDELevelDataData data;
        GetGameDate().TryGetCustom("level_" + index, out data);
        return data;
    }

    public GDEUserDataData GetUserData()
    {
        GDEUserDataData data;
        GetGameDate().TryGetCustom("user", out data);
        return data;
    }

    // Adds to the user's saved coins; the two flags change nothing here.
    public static void EarnMoney(int coin, bool flagA, bool flagB)
    {
        GDEUserDataData user = Sington().GetUserData();
        user.coin += coin;
    }

    // Marks the item bought; the flag is saved with the item's record.
    public static void SellUnlockItems(GDEUnLockItemData item)
    {
        item.isunlock = true;
    }
}
