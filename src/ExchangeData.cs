/// <summary>
/// Returns the localized description of an Exchange_JY row. It picks ExchangeDec_En or ExchangeDec
/// by PlatformAdaptManage.UseEnglish, runs one synchronous QpDBProxy query by ID, and returns the
/// string the callback stored, or an empty string if nothing was stored.
/// </summary>
public class ExchangeData
{
    static ExchangeData instance;
    public static ExchangeData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new ExchangeData();
            }
            return instance;
        }
    }

    private ExchangeData() { }

    public string GetExchangeDec(int id)
    {
        string dec = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Exchange_JY WHERE [ID] = {0}",id, PlatformAdaptManage.GetInstance.UseEnglish ? "ExchangeDec_En" : "ExchangeDec"), delegate (string[,] dbResult, int nRows, int nColoms)
         {
             dec = dbResult[0, 0];
         });
        return dec;
    }
}
