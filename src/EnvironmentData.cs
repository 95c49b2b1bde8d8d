/// <summary>
/// Singleton that looks up an environment's name or description in Environment_JY with a
/// synchronous query, and chooses the English or Chinese column each time a getter is called.
/// </summary>
public class EnvironmentData
{
    static EnvironmentData instance;
    public static EnvironmentData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new EnvironmentData();
            }
            return instance;
        }
    }

    public string GetName(int id)
    {
        string name = string.Empty;

        string col = PlatformAdaptManage.GetInstance.UseEnglish ? "Name_En" : "Name";
        // {1} fills the bracketed column and {0} the id, so in English mode id 3 queries "SELECT
        // [Name_En] FROM Environment_JY WHERE [ID] = 3".
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Environment_JY WHERE [ID] = {0}", id, col),
            (dbResult, nRows, nColoms) =>
            {
                name = dbResult[0, 0];
            });

        return name;
    }

    public string GetDes(int id)
    {
        string dec = "";

        string col = PlatformAdaptManage.GetInstance.UseEnglish ? "Des_En" : "Des";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Environment_JY WHERE [ID] = {0}", id, col),
            (dbResult, nRows, nColoms) =>
            {
                dec = dbResult[0, 0];
            });

        return dec;
    }
}
