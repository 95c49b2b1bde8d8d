/// <summary>
/// Reads merit rank fields from MeritsUp_JY, keyed by the UpLv column rather than an ID, through a
/// lazily created shared instance.
/// </summary>
public class MeritsUpData
{
	private static MeritsUpData instance;
	public static MeritsUpData GetInstance
	{
		get
		{
			if (MeritsUpData.instance == null)
			{
				MeritsUpData.instance = new MeritsUpData();
			}
			return MeritsUpData.instance;
		}
	}
	public string GetName(short id)
	{
		string data = string.Empty;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM MeritsUp_JY WHERE[UpLv] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Name_En" : "Name"), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			data = dbResult[0, 0];
		});
		return data;
	}
	public int GetMerits(short id)
	{
		string data = string.Empty;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Merits] FROM MeritsUp_JY WHERE[UpLv] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			data = dbResult[0, 0];
		});
		// Parsing happens after the query, so if the callback assigns nothing, string.Empty
		// reaches int.Parse and throws FormatException instead of giving 0. GetGridNumber behaves
		// the same way with byte.Parse.
		return int.Parse(data);
	}
	public byte GetGridNumber(short id)
	{
		string data = string.Empty;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [GridNumber] FROM MeritsUp_JY WHERE[UpLv] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			data = dbResult[0, 0];
		});
		return byte.Parse(data);
	}
}
