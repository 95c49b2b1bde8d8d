/// <summary>
/// Fetches text lines by id from Language_JY and Hudong_JY through a lazily created shared instance
/// with a private constructor, reading the _En column when UseEnglish is set.
/// </summary>
public class LanguageData
{
	private static LanguageData instance;
	public static LanguageData GetInstance
	{
		get
		{
			if (LanguageData.instance == null)
			{
				LanguageData.instance = new LanguageData();
			}
			return LanguageData.instance;
		}
	}
	private LanguageData()
	{
	}
	public string GetDes(int id)
	{
		// Id 99 is answered with an empty string and no query is made.
		if (id == 99)
		{
			return string.Empty;
		}
		// Starts as null, so null rather than an empty string comes back when the callback assigns
		// nothing.
		string result = null;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Language_JY WHERE [ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Des_En" : "Des"), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			result = dbResult[0, 0];
		});
		return result;
	}
	public string GetHudong(ushort id)
	{
		string result = null;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Hudong_JY WHERE [ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Msg_En" : "Msg"), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			result = dbResult[0, 0];
		});
		return result;
	}
}
