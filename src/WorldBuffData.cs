/*
 * Fetches a world buff's name and description from WorldBuff_JY by id, one synchronous QpDBProxy
 * query each. The private constructor means the only instance is the one GetInstance creates on
 * first use. Both lookups switch to the _En column when the platform uses English.
 */
using UnityEngine;
/// <summary>
/// Buff数据
/// </summary>
public class WorldBuffData
{
    static WorldBuffData instance;

    public static WorldBuffData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new WorldBuffData();
            }
            return instance;
        }
    }

    private WorldBuffData()
    {

    }

    /// <summary>
    /// 获得字符串数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetName(int id)
    {
        string name = "";
        // The column goes in argument 1 and the id in argument 0; the first cell of the result is
        // returned as the name.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM WorldBuff_JY WHERE [ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish?"Name_En":"Name"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            name= dbResult[0, 0];
        });
        return name;
    }

    /// <summary>
    /// 获得描述
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetDec(int id)
    {
        string dec = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM WorldBuff_JY WHERE [ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Dec_En" : "Dec"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            dec = dbResult[0, 0];
        });

        return dec;
    }
}
