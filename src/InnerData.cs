/// <summary>
/// Reads fields of Inner_JY rows through a lazily created shared instance, with one
/// ExecuteSyncQuery call per getter that keeps only cell [0,0]. Name, icon and description are
/// looked up on a base row derived from the id. Level, max-level flag, upgrade money and type use
/// the exact id. So one family of ids shares display data but keeps its own numbers.
/// </summary>
public class InnerData
{
	private static InnerData instance;
	public static InnerData GetInstance
	{
		get
		{
			if (InnerData.instance == null)
			{
				InnerData.instance = new InnerData();
			}
			return InnerData.instance;
		}
	}
	public string GetName(int id)
	{
		// Integer division drops the last three digits and then 1 is added, so 3027 becomes 3001
		// and every id from 3000 to 3999 shares one display row. GetIcon and GetDes repeat the
		// same rule.
		id = id / 1000 * 1000 + 1;
		string name = "";
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Inner_JY WHERE [InnerID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "InnerName_En" : "InnerName"), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			name = dbResult[0, 0];
		});
		return name;
	}
	public int GetIcon(int id)
	{
		id = id / 1000 * 1000 + 1;
		int icon = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [InnerIcon] FROM Inner_JY WHERE [InnerID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			icon = int.Parse(dbResult[0, 0]);
		});
		return icon;
	}
	public string GetDes(int id)
	{
		id = id / 1000 * 1000 + 1;
		string des = "";
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Inner_JY WHERE [InnerID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "InnerDec_En" : "InnerDec"), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			des = dbResult[0, 0];
		});
		return des;
	}
	public byte GetLevel(int id)
	{
		byte level = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [InnerLv] FROM Inner_JY WHERE [InnerID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			level = byte.Parse(dbResult[0, 0]);
		});
		return level;
	}
	public bool GetIsMaxLv(int id)
	{
		bool isMax = false;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MaxLv] FROM Inner_JY WHERE [InnerID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			// Only the exact text "1" counts as max level; any other value, including "true",
			// leaves the result false.
			if (dbResult[0, 0] == "1")
			{
				isMax = true;
			}
		});
		return isMax;
	}
	public int GetMoneyNum(int id)
	{
		int number = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [UpMoney] FROM Inner_JY WHERE [InnerID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			number = int.Parse(dbResult[0, 0]);
		});
		return number;
	}
	public byte GetType(int id)
	{
		byte type = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [InnerType] FROM Inner_JY WHERE [InnerID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			type = byte.Parse(dbResult[0, 0]);
		});
		return type;
	}
}
