/// <summary>
/// Looks up fields of one Associator_JY row by ID through a lazily created shared instance, each
/// getter making its own ExecuteSyncQuery call and keeping only cell [0,0]. A getter returns its
/// initial 0 or empty string unless the callback assigns a value. Validity and Money are parsed as
/// short, so text beyond -32768 to 32767 throws OverflowException. GetName and GetDes read the _En
/// column when UseEnglish is set.
/// </summary>
public class HuiYuanData
{
	private static HuiYuanData instance;
	public static HuiYuanData GetInstance
	{
		get
		{
			if (HuiYuanData.instance == null)
			{
				HuiYuanData.instance = new HuiYuanData();
			}
			return HuiYuanData.instance;
		}
	}
	public short GetHuiyuanValidity(int id)
	{
		short time = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Validity] FROM Associator_JY WHERE [ID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			time = short.Parse(dbResult[0, 0]);
		});
		return time;
	}
	public short GetHuiyuanXian(int id)
	{
		short money = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Money] FROM Associator_JY WHERE [ID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			money = short.Parse(dbResult[0, 0]);
		});
		return money;
	}
	public string GetName(int id)
	{
		string name = "";
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Associator_JY WHERE [ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Name_En" : "Name"), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			name = dbResult[0, 0];
		});
		return name;
	}
	public string GetDes(int id)
	{
		string dec = "";
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Associator_JY WHERE [ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Describe_En" : "Describe"), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			dec = dbResult[0, 0];
		});
		return dec;
	}
}
