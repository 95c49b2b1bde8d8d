/// <summary>
/// Reads the name, description and reward texts of one MinNumber_QP row by ID through a lazily
/// created shared instance with a private constructor. Each getter makes one ExecuteSyncQuery call,
/// keeps cell [0,0] and returns an empty string when nothing is assigned. The columns are fixed, so
/// UseEnglish plays no part here.
/// </summary>
public class MinNumberData
{
	private static MinNumberData instance;
	public static MinNumberData GetInstance
	{
		get
		{
			if (MinNumberData.instance == null)
			{
				MinNumberData.instance = new MinNumberData();
			}
			return MinNumberData.instance;
		}
	}
	private MinNumberData()
	{
	}
	public string GetTitleDes(int id)
	{
		string name = "";
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ActivityName] FROM MinNumber_QP WHERE [ID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			name = dbResult[0, 0];
		});
		return name;
	}
	public string GetActivityDes(int id)
	{
		string name = "";
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ActivityDec] FROM MinNumber_QP WHERE [ID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			name = dbResult[0, 0];
		});
		return name;
	}
	public string GetRewardDes(int id)
	{
		string name = "";
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ActivityReward] FROM MinNumber_QP WHERE [ID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			name = dbResult[0, 0];
		});
		return name;
	}
}
