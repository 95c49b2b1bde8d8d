/// <summary>
/// Reads research entries from Research_JY by ResearchID through the shared QpDBProxy connection.
/// Name and description are looked up on the first id of each block of 100, in English or not per
/// UseEnglish. The other getters use the exact id and parse a single numeric column.
/// </summary>
public class ResearchData
{
    static ResearchData instance;
    public static ResearchData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new ResearchData();
            }

            return instance;
        }
    }

    ResearchData()
    {

    }

    public string GetName(int id)
    {
        // Integer division truncates toward zero, so 1234 becomes 12 * 100 + 1 = 1201 and 1299
        // also maps to 1201. A negative id such as -150 gives -1 * 100 + 1 = -99. GetDes applies
        // the same step.
        id = ((int)(id / 100)) * 100 + 1;
        string name = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [{1}] FROM Research_JY WHERE [ResearchID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "ResearchName_En" : "ResearchName"), (dbResult, nRows, nColoms) =>
        {
            name = dbResult[0, 0];
        });
        return name;
    }

    public int GetIcon(int id)
    {
        int icon = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [Icon] FROM Research_JY WHERE [ResearchID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            // An id with no row gives the empty placeholder cell, which int.Parse rejects with
            // FormatException. Only a failed query returns 0.
            icon = int.Parse(dbResult[0, 0]);
        });
        return icon;
    }

    public string GetDes(int id)
    {
        id = ((int)(id / 100)) * 100 + 1;
        string des = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [{1}] FROM Research_JY WHERE [ResearchID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "ResearchDes_En" : "ResearchDes"), (dbResult, nRows, nColoms) =>
        {
            des = dbResult[0, 0];
        });
        return des;
    }

    /// <summary>
    /// This overloads object.GetType() by its int parameter, so the parameterless GetType() still
    /// returns the runtime type.
    /// </summary>
    public byte GetType(int id)
    {
        byte level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [ResearchType] FROM Research_JY WHERE [ResearchID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            level = byte.Parse(dbResult[0, 0]);
        });
        return level;
    }

    public short GetLevel(int id)
    {
        short level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [ResearchLv] FROM Research_JY WHERE [ResearchID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            level = short.Parse(dbResult[0, 0]);
        });
        return level;
    }

    public byte GetIsMaxLv(int id)
    {
        byte maxLv = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [MaxLv] FROM Research_JY WHERE [ResearchID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            // byte.Parse limits MaxLv to 0..255, and the value is returned as stored rather than
            // as a bool.
            maxLv = byte.Parse(dbResult[0, 0]);
        });
        return maxLv;
    }

    public int GetUpExp(int id)
    {
        int exp = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [UpExp] FROM Research_JY WHERE [ResearchID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            exp = int.Parse(dbResult[0, 0]);
        });
        return exp;
    }

    public int GetUpMoney(int id)
    {
        int money = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format(@"SELECT [StudyMoney] FROM Research_JY WHERE [ResearchID] = {0}", id), (dbResult, nRows, nColoms) =>
        {
            money = int.Parse(dbResult[0, 0]);
        });
        return money;
    }
}
