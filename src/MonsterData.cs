/// <summary>
/// Reads a monster name from Monster_JY by ID through a lazily created shared instance, using
/// Name_En when UseEnglish is set and returning an empty string when the callback assigns nothing.
/// </summary>
public class MonsterData
{
	private static MonsterData instance;
	public static MonsterData GetInstance
	{
		get
		{
			if (MonsterData.instance == null)
			{
				MonsterData.instance = new MonsterData();
			}
			return MonsterData.instance;
		}
	}
	public string GetName(int id)
	{
		string result = "";
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Monster_JY WHERE [ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Name_En" : "Name"), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			result = dbResult[0, 0];
		});
		return result;
	}
}
