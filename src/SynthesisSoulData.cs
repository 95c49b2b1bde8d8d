/*
 * Reads soul synthesis rows from SynthesisSoul_JY, with every per-item getter keyed by AddItemID
 * and parsing the first result cell after its query returns. GetSoulIdList walks all rows and
 * calls GetSoulEnergy for each, issuing nested queries from inside the outer query's callback, to
 * build one flat list in which group numbers are interleaved with item IDs.
 */
using System.Collections.Generic;

/// <summary>
/// 合成元神数据
/// </summary>
public class SynthesisSoulData
{
    private static SynthesisSoulData instance;

    public SynthesisSoulData()
    {
    }

    /// <summary>
    /// 获取合成的元神物品ID列表
    /// </summary>
    /// <returns></returns>
    public List<int> GetSoulIdList()
    {
        List<int> soulIdList = new List<int>();
        QpDBProxy.GetInstance.ExecuteSyncQuery("SELECT [AddItemID] FROM SynthesisSoul_JY",
            delegate(string[,] dbResult, int nRows, int nColoms)
            {
                // tempSoulEnergy starts at 0, so the first row opens group 1 unless its energy is
                // also 0.
                int tempSoulEnergy = 0;
                int tempMaxBag = 0;
                for (int i = 0; i < nRows; i++)
                {
                    int tempAddId = int.Parse(dbResult[i, 0]);

                    // A new group number is inserted whenever energy differs from the previous
                    // row, in table order: rows A(1), B(1), C(2), D(1) give [1, A, B, 2, C, 3, D];
                    // rows are not sorted here, so an energy seen again later opens a fresh group.
                    if (tempSoulEnergy != GetSoulEnergy(tempAddId))
                    {
                        tempMaxBag++;
                        soulIdList.Add(tempMaxBag);
                        // Queries the energy a second time for the same item to remember it for
                        // the next comparison.
                        tempSoulEnergy = GetSoulEnergy(tempAddId);
                    }

                    soulIdList.Add(tempAddId);
                }
            });

        return soulIdList;
    }

    /// <summary>
    /// 获取合成的元神表ID
    /// </summary>
    /// <param name="id">物品ID</param>
    /// <returns></returns>
    public int GetSoulId(int id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [SoulID] FROM SynthesisSoul_JY WHERE[AddItemID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { data = dbResult[0, 0]; });

        return int.Parse(data);
    }

    /// <summary>
    /// 获取合成的元神物品ID
    /// </summary>
    /// <param name="id">物品ID</param>
    /// <returns></returns>
    public int GetSynthesisItemID(int id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [SynthesisItemID] FROM SynthesisSoul_JY WHERE[AddItemID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { data = dbResult[0, 0]; });

        return int.Parse(data);
    }

    /// <summary>
    /// 获取合成的元神物品需要个数
    /// </summary>
    /// <param name="id">物品ID</param>
    /// <returns></returns>
    public byte GetItemNumbers(int id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [ItemNumbers] FROM SynthesisSoul_JY WHERE[AddItemID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { data = dbResult[0, 0]; });

        return byte.Parse(data);
    }

    /// <summary>
    /// 获取合成的元神能量级数
    /// </summary>
    /// <param name="id">物品ID</param>
    /// <returns></returns>
    public ushort GetSoulEnergy(int id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [SoulEnergy] FROM SynthesisSoul_JY WHERE[AddItemID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { data = dbResult[0, 0]; });

        return ushort.Parse(data);
    }

    /// <summary>
    /// 获取合成的元神需要的铜钱
    /// </summary>
    /// <param name="id">物品ID</param>
    /// <returns></returns>
    public uint GetCurrency(int id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [Currency] FROM SynthesisSoul_JY WHERE[AddItemID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { data = dbResult[0, 0]; });

        // Currency is parsed as uint, so a negative or blank value throws.
        return uint.Parse(data);
    }

    public static SynthesisSoulData GetInstance
    {
        get
        {
            if (instance == null)
                instance = new SynthesisSoulData();
            return instance;
        }
    }
}
