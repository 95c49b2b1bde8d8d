/*
 * Supplies recharge-activity and festival data. Most methods run one synchronous QpDBProxy query
 * against RechargeActivity_JY or Festival_JY and return what the callback stored.
 * GetDoubleAwardDes instead fetches a NewActivityDataCell record through GameEnvironment.
 * NewActivityDataCell fills itself from a BinaryReader and keeps only the description for the
 * active language. GetNextFestivalDate scans every festival row and returns the first one dated
 * after the current day, measured at a fixed offset from UTC.
 */
using System;
using System.Globalization;

/// <summary>
/// A record read from binary data: one byte id followed by two length-prefixed strings, of which
/// only one is kept in des.
/// </summary>
public class NewActivityDataCell : table_csharp_interface
{
    public byte id;
    public string des;
    /// <summary>
    /// The read order must match the stored layout: a byte, then the string kept when English is
    /// off, then the English string. Both strings are read even though one is dropped, so the
    /// reader moves past the whole record. The return value is the id widened to uint.
    /// </summary>
    public uint Load(System.IO.BinaryReader br)
    {
        id = br.ReadByte();
        var desCn = br.ReadString();
        var desEn = br.ReadString();
        des = PlatformAdaptManage.GetInstance.UseEnglish ? desEn : desCn;
        return (uint)id;
    }
}

public class FuliData
{
    static FuliData instance;
    public static FuliData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new FuliData();
            }
            return instance;
        }
    }

    public string GetContent(int id)
    {
        // Starts as null rather than an empty string, so callers get null when nothing was stored.
        // The other string getters in this class follow the same rule.
        string result = null;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM RechargeActivity_JY WHERE [ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Describe_En" : "Describe"), delegate (string[,] dbResult, int nRows, int nColoms)
           {
               result = dbResult[0, 0];
           });
        return result;
    }

    /// <summary>
    /// Returns the StartDate cell as text, without parsing it.
    /// </summary>
    public string GetStartDate(int id)
    {
        string result = null;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [StartDate] FROM RechargeActivity_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });
        return result;
    }

    internal int GetRechargeMin(int id)
    {
        int result = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [RechargeMin] FROM RechargeActivity_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            result = int.Parse(dbResult[0, 0]);
        });
        return result;
    }

    internal int GetActivityType(int id)
    {
        int result = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Type] FROM RechargeActivity_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            result = int.Parse(dbResult[0, 0]);
        });
        return result;
    }

    /// <summary>
    /// Takes the ID from the last row returned for the type. That ID is the largest only if rows
    /// come back in ascending ID order. At least one row must match, because index nRows - 1 is
    /// read.
    /// </summary>
    internal int GetActivityTypeMaxId(int type)
    {
        int result = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ID] FROM RechargeActivity_JY WHERE [Type] = {0}", type), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            result = int.Parse(dbResult[nRows - 1, 0]);
        });
        return result;
    }

    /// <summary>
    /// Uses GameEnvironment's record lookup instead of a query and returns des exactly as
    /// NewActivityDataCell.Load left it.
    /// </summary>
    internal string GetDoubleAwardDes(int id)
    {
        var cell = GameEnvironment.GetInstance.GetRecord<NewActivityDataCell>(id);
        return cell.des;
    }

    internal string GetFestivalName(int id)
    {
        string result = null;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Festival_JY WHERE [ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Name_En" : "Name"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });
        return result;
    }

    internal string GetFestivalDate(int id)
    {
        string result = null;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Date] FROM Festival_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });
        return result;
    }

    public (DateTime datetime, string name) GetNextFestivalDate()
    {
        (DateTime datetime, string name) result = (DateTime.MinValue, null);
        QpDBProxy.GetInstance.ExecuteSyncQuery($"SELECT [Date],[{ (PlatformAdaptManage.GetInstance.UseEnglish ? "Name_En" : "Name")}] FROM Festival_JY",
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                // Today's date at a fixed +8 hour offset from UTC, with the time of day removed.
                // The comparison below is strict, so a festival dated today is skipped.
                var now = DateTime.UtcNow.AddHours(8).Date;
                for (int i = 0; i < nRows; i++)
                {
                    // Each Date cell must match yyyy.M.d, meaning dot-separated parts where the
                    // month and day may have one or two digits; otherwise ParseExact throws. The
                    // first later date in row order wins, so it is the nearest one only if the
                    // rows are sorted by date.
                    var datetime = DateTime.ParseExact(dbResult[i, 0], "yyyy.M.d", CultureInfo.InvariantCulture);
                    if (datetime > now)
                    {
                        result = (datetime, dbResult[i, 1]);
                        // This return leaves only the callback. When no festival is later, the
                        // tuple stays (DateTime.MinValue, null).
                        return;
                    }
                }
            });
        return result;
    }

    internal string GetFestivalDes(int id)
    {
        string result = null;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Festival_JY WHERE [ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Des_En" : "Des"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            result = dbResult[0, 0];
        });
        return result;
    }
}
