/// <summary>
/// Looks up team-activity settings in the TeamAuto_JY table through a lazily created shared
/// instance. Each getter formats one SELECT on the ID column, runs it synchronously through
/// QpDBProxy, and copies the first cell of the result from the callback into a local before
/// returning it. Numeric columns are parsed from that text, while times and the weekly limit are
/// returned as raw strings.
/// </summary>
public class TeamAutoData
{
    private static TeamAutoData instance;

    public static TeamAutoData GetInstance
    {
        get
        {
            if (instance == null)
                instance = new TeamAutoData();
            return instance;
        }
    }


    public string GetName(short id)
    {
        string name = string.Empty;
        // Argument 0 is the id and argument 1 the column, so English switches to Name_En; the
        // value is read from the first row and column.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM TeamAuto_JY WHERE [ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish?"Name_En":"Name"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            name = dbResult[0, 0];
        });
        return name;
    }

    public byte GetMaxNumber(short id)
    {
        string value = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MaxNumber] FROM TeamAuto_JY WHERE[ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            value = dbResult[0, 0];
        });
        // byte.Parse throws if the cell is not a number from 0 to 255.
        return byte.Parse(value);
    }

    public short GetMinLv(short id)
    {
        string value = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MinLv] FROM TeamAuto_JY WHERE[ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            value = dbResult[0, 0];
        });
        // short.Parse throws if the cell is not a number in the short range.
        return short.Parse(value);
    }

    public short GetMaxId()
    {
        short maxId=0;
        string sql = "SELECT [ID] FROM TeamAuto_JY";
        QpDBProxy.GetInstance.ExecuteSyncQuery(sql, delegate (string[,] dbResult, int nRows, int nColoms)
        {
            // The result is the number of rows in the table, not the largest ID value, cast to
            // short.
            maxId =(short) nRows;
        });

        return maxId;
    }

    public string GetBeginTime(short id)
    {
        string time = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [BeginTime] FROM TeamAuto_JY WHERE[ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            time = dbResult[0, 0];
        });
        return time;
    }

    public string GetEndTime(short id)
    {
        string time = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [EndTime] FROM TeamAuto_JY WHERE[ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            time = dbResult[0, 0];
        });

        return time;
    }

    public string GetWeeklyLimit(short id)
    {
        // Reads the WeekToken column and returns its text unparsed.
        string weeklyLimit = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [WeekToken] FROM TeamAuto_JY WHERE[ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            weeklyLimit = dbResult[0, 0];
        });
        return weeklyLimit;
    }
}
