/// <summary>
/// Reads building settings from GuildBuilding_JY, one column per getter, for the row whose ID is
/// passed in. Every getter builds its SELECT with string.Format and runs it through
/// QpDBProxy.ExecuteSyncQuery. It captures the first cell of the first row in the callback and
/// parses that text after the call returns. Two getters, GetUpLvMoney and GetGuildMoneyMax, parse
/// to int; the rest parse to short. Nothing is cached, so each call issues a fresh query, even for
/// columns of the same row.
/// </summary>
public class GuildBuildingData
{
    private static GuildBuildingData instance;
    /// <summary>
    /// Built on the first read of this property and shared by every caller after that.
    /// </summary>
    public static GuildBuildingData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new GuildBuildingData();
            }
            return instance;
        }
    }
    //BuildingType
    public short GetBuildingType(short id)
    {
        // Starts empty and only gets a value inside the callback; the return line reads it
        // straight after ExecuteSyncQuery, so the method relies on the callback having run by
        // then.
        string result = string.Empty;

        // The id is written into the command as decimal text, so id 5 yields [ID] = 5.
        string cmd = string.Format("SELECT [BuildingType] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate (string[,] dbResult, int nRows, int nColoms)
            {
                // Only row 0, column 0 is read; any further rows or columns in dbResult are
                // ignored.
                result = dbResult[0, 0];
            });

        // short.Parse throws FormatException for empty or non-numeric text and OverflowException
        // for values outside -32768 to 32767.
        return short.Parse(result);
    }
    //BuildingLv
    public short GetBuildingLv(short id)
    {
        string result = string.Empty;


        string cmd = string.Format("SELECT [BuildingLv] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);


        // ItemTypeNumber uses the same lookup: a blank cell in the table makes short.Parse throw
        // rather than return 0.
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });

        return short.Parse(result);
    }
    //UpLvMoney
    public int GetUpLvMoney(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [UpLvMoney] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });

        // Parsed as int, so a stored value such as 40000 is accepted here, while the short getters
        // would throw OverflowException on it.
        return int.Parse(result);
    }
    //MaxLv
    public short GetMaxLv(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [MaxLv] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });

        // The maximum is returned as stored; nothing here compares it with the value from
        // GetBuildingLv.
        return short.Parse(result);
    }
    //Capacity
    public short GetCapacity(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [Capacity] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });

        return short.Parse(result);
    }
    //ZLPostNumber
    public short GetZLPostNumber(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [ZLPostNumber] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });

        return short.Parse(result);
    }
    //JYPostNumber
    public short GetJYPostNumber(short id)
    {
        string result = string.Empty;

        // ZLPostNumber and JYPostNumber are two columns of the same row, but reading both costs
        // two separate queries.
        string cmd = string.Format("SELECT [JYPostNumber] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });

        return short.Parse(result);
    }
    //GuildMoneyMax
    public int GetGuildMoneyMax(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [GuildMoneyMax] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });

        // Like GetUpLvMoney this parses to int, allowing values up to 2147483647.
        return int.Parse(result);
    }
    //PracticeNumber
    public short GetPracticeNumber(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [PracticeNumber] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });

        return short.Parse(result);
    }
    //HPUnlimited
    public short GetHPUnlimited(short id)
    {
        string result = string.Empty;

        // Parsed as a short like the other columns, so the cell must hold digits; text such as
        // true would make short.Parse throw.
        string cmd = string.Format("SELECT [HPUnlimited] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);

        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });

        return short.Parse(result);
    }
    //AttackProportion
    public short GetAttackProportion(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [AttackProportion] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });

        return short.Parse(result);
    }
    //DefenseProportion
    public short GetDefenseProportion(short id)
    {
        string result = string.Empty;

        // Both proportion getters return the stored short unchanged, with no scaling into a
        // fraction applied here.
        string cmd = string.Format("SELECT [DefenseProportion] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });

        return short.Parse(result);
    }
    //ItemTypeNumber
    public short GetItemTypeNumber(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [ItemTypeNumber] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });

        return short.Parse(result);
    }
    //Resources
    public short GetResources(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [Resources] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });

        return short.Parse(result);
    }
    //PracticeTime
    public short GetPracticeTime(short id)
    {
        string result = string.Empty;

        string cmd = string.Format("SELECT [PracticeTime] FROM GuildBuilding_JY WHERE" +
            "[ID] = {0}", id);
        QpDBProxy.GetInstance.ExecuteSyncQuery(cmd, delegate(string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });

        // The same empty-result rule holds: if the callback never sets result, parsing the empty
        // string throws FormatException.
        return short.Parse(result);
    }
}
