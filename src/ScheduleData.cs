/*
 * Reads rows of the Schedule_JY table through the shared QpDBProxy, one query per value, using a
 * lazily created shared instance. GetIdListByType lists the IDs whose hundreds part equals a type.
 * The other getters fetch one column of a row by ID, and the title and description getters pick
 * English or default text columns from PlatformAdaptManage. Each getter copies the first result
 * cell into a captured local and parses it to ushort where needed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScheduleData {
    private static ScheduleData instance;
    public static ScheduleData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new ScheduleData();
            }
            return instance;
        }
    }

    /// <summary>
    /// 根据条件查询
    /// </summary>
    /// <param name="type">Type.</param>
    public List<ushort> GetIdListByType(byte type)
    {
        List<ushort> idList = new List<ushort>();

        // Every ID in the table is fetched and filtered here rather than in SQL.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ID] FROM Schedule_JY"), (string[,] dbResult, int nRows, int nColoms) =>
        {
            for (int n = 0; n < nRows; n++)
            {
                ushort id = (ushort.Parse(dbResult[n, 0]));
                // Integer division drops the last two digits, so ID 305 gives 3 and is kept for
                // type 3, while ID 1203 gives 12.
                if (id / 100 == type)
                    idList.Add(id);
            }


        });

        return idList;
    }

    public ushort GetNpc(ushort id)
    {
        string data = string.Empty;


        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Npc] FROM Schedule_JY WHERE[ID] = {0}",
            id), (string[,] dbResult, int nRows, int nColoms) =>
            {
                data = (dbResult[0, 0]);
            });

        // Parses after the query returns. If the callback left data as string.Empty, ushort.Parse
        // throws FormatException instead of returning a default.
        return ushort.Parse(data);
    }

    public ushort GetAwardLimit(ushort id)
    {
        string data = string.Empty;


        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [AwardLimit] FROM Schedule_JY WHERE[ID] = {0}",
            id), (string[,] dbResult, int nRows, int nColoms) =>
            {
                data = (dbResult[0, 0]);
            });

        return ushort.Parse(data);
    }

    public string GetTitle(ushort id)
    {
        string data = string.Empty;


        // The ID fills {0} and the column name fills {1}; UseEnglish selects Title_En, otherwise
        // Title.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Schedule_JY WHERE[ID] = {0}",
            id, PlatformAdaptManage.GetInstance.UseEnglish ? "Title_En" : "Title"), (string[,] dbResult, int nRows, int nColoms) =>
            {
                data = (dbResult[0, 0]);
            });
        return data;
    }

    public string GetTime(ushort id)
    {
        string data = string.Empty;


        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Time] FROM Schedule_JY WHERE[ID] = {0}",
            id), (string[,] dbResult, int nRows, int nColoms) =>
            {
                data = (dbResult[0, 0]);
            });

        return data;
    }
    public string GetDescribe(ushort id)
    {
        string data = string.Empty;


        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Schedule_JY WHERE[ID] = {0}",
            id, PlatformAdaptManage.GetInstance.UseEnglish ? "Describe_En" : "Describe"), (string[,] dbResult, int nRows, int nColoms) =>
            {
                data = dbResult[0, 0];
            });
        return data;

    }
}
