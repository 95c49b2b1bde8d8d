/// <summary>
/// Reads the Animation and Describe texts of one MapAnimation_JY row by ID through a lazily created
/// shared instance, with one ExecuteSyncQuery call per getter. Both getters start at string.Empty
/// and take cell [0,0] of the result. No _En column is chosen here, whatever UseEnglish says.
/// </summary>
public class MapAnimationData
{
	private static MapAnimationData instance;
	public static MapAnimationData GetInstance
	{
		get
		{
			if (MapAnimationData.instance == null)
			{
				MapAnimationData.instance = new MapAnimationData();
			}
			return MapAnimationData.instance;
		}
	}
	public string GetAnimation(short id)
	{
		string data = string.Empty;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Animation] FROM MapAnimation_JY WHERE[ID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			data = dbResult[0, 0];
		});
		return data;
	}
	public string GetDescribe(short id)
	{
		string data = string.Empty;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Describe] FROM MapAnimation_JY WHERE[ID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			data = dbResult[0, 0];
		});
		return data;
	}
}
