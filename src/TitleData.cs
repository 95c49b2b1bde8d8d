/// <summary>
/// Fetches a title's name and two descriptive texts from Title_JY by id, each with one synchronous
/// QpDBProxy query, through a lazily created shared instance. Every getter picks the _En variant of
/// its column when the platform uses English and returns the first result cell as text.
/// </summary>
public class TitleData
{
    private static TitleData instance;

    public static TitleData GetInstance
    {
        get
        {
            if (instance == null)
                instance = new TitleData();
            return instance;
        }
    }

    public string GetTitleName(short id)
    {
        string name = string.Empty;
        // The column name is placed as format argument 1 inside brackets and the id as argument 0.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Title_JY WHERE[ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish?"TitleName_En":"TitleName"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            name = dbResult[0, 0];
        });
        return name;
    }

    public string GetTtileDec(short id)
    {
        string dec = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Title_JY WHERE[ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "TitleDec_En" : "TitleDec"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            dec = dbResult[0, 0];
        });
        return dec;
    }

    public string GetGetDec(short id)
    {
        string dec = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Title_JY WHERE[ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "GetDec_En" : "GetDec"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            dec = dbResult[0, 0];
        });
        return dec;
    }
}
