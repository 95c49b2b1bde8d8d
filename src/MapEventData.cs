/// <summary>
/// Reads map event fields from MapEvent_JY by ID through a lazily created shared instance with a
/// private constructor, with one ExecuteSyncQuery call per getter that uses cell [0,0]. GetNpcName
/// returns the Sign column, or Sign_En when UseEnglish is set.
/// </summary>
public class MapEventData
{
	private static MapEventData instance;
	public static MapEventData GetInstance
	{
		get
		{
			if (MapEventData.instance == null)
			{
				MapEventData.instance = new MapEventData();
			}
			return MapEventData.instance;
		}
	}
	private MapEventData()
	{
	}
	public string GetNpcName(int id)
	{
		string result = string.Empty;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM MapEvent_JY WHERE [ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Sign_En" : "Sign"), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			result = dbResult[0, 0];
		});
		return result;
	}
	public byte GetEventType(int id)
	{
		byte ret = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [EventType] FROM MapEvent_JY WHERE [ID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			ret = byte.Parse(dbResult[0, 0]);
		});
		return ret;
	}
	public int GetDirection(int id)
	{
		ushort direction = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Direction] FROM MapEvent_JY WHERE [ID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			// The text is parsed as ushort and then widened, so the result lies between 0 and
			// 65535 and negative text throws OverflowException.
			direction = ushort.Parse(dbResult[0, 0]);
		});
		return (int)direction;
	}
}
