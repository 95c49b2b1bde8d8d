/*
 * Reads per-level limits from the PlayerLv_JY row whose PlayerLv equals the given level, using a
 * shared instance created on first access.
 */
using UnityEngine;

public class PlayerLevelData
{
    private static PlayerLevelData instance;
    public static PlayerLevelData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerLevelData();
            }
            return instance;
        }
    }

    private PlayerLevelData() { }

    public int GetDailyExpMax(int Lv)
    {
        int DailyExp = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [DailyExp] FROM PlayerLv_JY WHERE [PlayerLv] = {0}", Lv), delegate (string[,] dbResult, int nRows, int nColoms) {
            DailyExp = int.Parse(dbResult[0, 0]);
            
        });
        return DailyExp;
    }
    /// <summary>
    /// Same lookup as GetDailyExpMax, on the WarSpiritUpExp column; the first cell is parsed as an
    /// int, and non-numeric text throws.
    /// </summary>
    public int GetWarSpiritExpMax(int Lv)
    {
        int DailyExp = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [WarSpiritUpExp] FROM PlayerLv_JY WHERE [PlayerLv] = {0}", Lv), delegate (string[,] dbResult, int nRows, int nColoms) {
            DailyExp = int.Parse(dbResult[0, 0]);
            
        });
        return DailyExp;
    }
}
