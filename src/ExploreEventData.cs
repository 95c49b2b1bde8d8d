/// <summary>
/// Fetches the description text for an ExploreEvent_JY row by ID, choosing the Describe_En or
/// Describe column by PlatformAdaptManage.UseEnglish. The shared instance is created lazily, and
/// the method returns string.Empty when the callback assigns nothing.
/// </summary>
public class ExploreEventData
{
    static ExploreEventData instance;
    public static ExploreEventData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new ExploreEventData();
            }
            return instance;
        }
    }
    public string GetDescribe(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM ExploreEvent_JY WHERE[ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Describe_En" : "Describe"), delegate (string[,] dbResult, int nRows, int nColoms)
         {
             data = dbResult[0, 0];
         });
        return data;
    }
}
