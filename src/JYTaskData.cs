/// <summary>
/// Reads the columns of one Task_JY row by TaskID through a lazily created shared instance, each
/// getter making its own ExecuteSyncQuery call and reading only cell [0,0]. Numeric getters start
/// at 0 and string getters at an empty string, and that value is returned unless the callback
/// assigns one. RewardMoney and RewardExp each combine two of these lookups, a base amount and a
/// scaling type, to turn a level and a count into the final reward.
/// </summary>
public class JYTaskData
{
	private static JYTaskData instance;
	public static JYTaskData GetInstance
	{
		get
		{
			if (JYTaskData.instance == null)
			{
				JYTaskData.instance = new JYTaskData();
			}
			return JYTaskData.instance;
		}
	}
	public int GetTaskGroup(int id)
	{
		int group = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [TaskGroup] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			group = int.Parse(dbResult[0, 0]);
		});
		return group;
	}
	public int GetTaskType(int id)
	{
		int type = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [TaskType] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			type = int.Parse(dbResult[0, 0]);
		});
		return type;
	}
	public string GetTaskName(int id)
	{
		string name = "";
		// The column name is put into the query text, switching between the plain and _En columns
		// according to UseEnglish at call time.
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Task_JY WHERE [TaskID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "TaskName_En" : "TaskName"), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			name = dbResult[0, 0];
		});
		return name;
	}
	public string GetTaskDes(int id)
	{
		string des = "";
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Task_JY WHERE [TaskID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "TaskDes_En" : "TaskDes"), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			des = dbResult[0, 0];
		});
		return des;
	}
	public int GetExpType(int id)
	{
		int type = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [PlayerExpType] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			type = int.Parse(dbResult[0, 0]);
		});
		return type;
	}
	public int GetPlayerExp(int id)
	{
		int exp = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [PlayerExp] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			exp = int.Parse(dbResult[0, 0]);
		});
		return exp;
	}
	public int GetMoneyType(int id)
	{
		int type = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MoneyType] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			type = int.Parse(dbResult[0, 0]);
		});
		return type;
	}
	public int GetMoney(int id)
	{
		int money = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Money] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			money = int.Parse(dbResult[0, 0]);
		});
		return money;
	}
	/// <summary>
	/// Type 0 pays the base amount as is, type 1 multiplies it by lv, type 2 multiplies it by (num
	/// + 1) % 10, and any other type pays 0. With base 100, type 1 at lv 5 gives 500, type 2 at num
	/// 3 gives 400, and type 2 at num 9 gives 0 because the factor wraps to zero.
	/// </summary>
	public int RewardMoney(int lv, int num, int id)
	{
		// Both lookups run before the type check, so even a type 0 task costs two queries.
		int basicsMoney = this.GetMoney(id);
		int moneyType = this.GetMoneyType(id);
		if (moneyType == 0)
		{
			return basicsMoney;
		}
		if (moneyType == 1)
		{
			return lv * basicsMoney;
		}
		if (moneyType != 2)
		{
			return 0;
		}
		// As num counts up from 0, the factor cycles through 1 to 9 and then 0, so every tenth
		// count yields nothing.
		return (num + 1) % 10 * basicsMoney;
	}
	/// <summary>
	/// Uses the same scaling rules as RewardMoney, with PlayerExp as the base and PlayerExpType as
	/// the type; for example, base 20 with type 1 at lv 3 gives 60.
	/// </summary>
	public int RewardExp(int lv, int num, int id)
	{
		int basicsPlayerExp = this.GetPlayerExp(id);
		int expType = this.GetExpType(id);
		if (expType == 0)
		{
			return basicsPlayerExp;
		}
		if (expType == 1)
		{
			return lv * basicsPlayerExp;
		}
		if (expType != 2)
		{
			return 0;
		}
		return (num + 1) % 10 * basicsPlayerExp;
	}
	/// <summary>
	/// The three reward item slots and their counts are separate columns, each with its own getter,
	/// so reading a full reward set costs six queries.
	/// </summary>
	public int GetRewardItemIDOne(int id)
	{
		int item = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [RewardItemIDOne] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			item = int.Parse(dbResult[0, 0]);
		});
		return item;
	}
	public int GetItemOneNumber(int id)
	{
		int num = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ItemOneNumber] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			num = int.Parse(dbResult[0, 0]);
		});
		return num;
	}
	public int GetRewardItemIDTwo(int id)
	{
		int item = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [RewardItemIDTwo] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			item = int.Parse(dbResult[0, 0]);
		});
		return item;
	}
	public int GetItemTwoNumber(int id)
	{
		int num = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ItemTwoNumber] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			num = int.Parse(dbResult[0, 0]);
		});
		return num;
	}
	public int GetRewardItemIDThree(int id)
	{
		int item = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [RewardItemIDThree] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			item = int.Parse(dbResult[0, 0]);
		});
		return item;
	}
	public int GetItemThreeNumber(int id)
	{
		int num = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ItemThreeNumber] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			num = int.Parse(dbResult[0, 0]);
		});
		return num;
	}
	public int GetTaskAbandon(int id)
	{
		int item = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Abandon] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			item = int.Parse(dbResult[0, 0]);
		});
		return item;
	}
	public int GetConditionOneNum(int id)
	{
		int item = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Number1] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			item = int.Parse(dbResult[0, 0]);
		});
		return item;
	}
	public int GetConditionTwoNum(int id)
	{
		int item = 0;
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Number2] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			item = int.Parse(dbResult[0, 0]);
		});
		return item;
	}
	/// <summary>
	/// Returns the CompletePosition text unparsed, or an empty string when the callback assigns
	/// nothing.
	/// </summary>
	public string GetTrackDest(int id)
	{
		string result = "";
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [CompletePosition] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			result = dbResult[0, 0];
		});
		return result;
	}
	public int GetNpcDialog(int id)
	{
		byte item = 0;
		// The column is parsed as a byte, so only 0 to 255 is accepted; larger or negative text
		// throws OverflowException before the value is widened to int.
		QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [NpcDialog] FROM Task_JY WHERE [TaskID] = {0}", id), delegate(string[,] dbResult, int nRows, int nColoms)
		{
			item = byte.Parse(dbResult[0, 0]);
		});
		return (int)item;
	}
}
