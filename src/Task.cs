/// <summary>
/// Holds one task's data: the constructor looks up the group, name, description and both condition
/// counts by id through the JYTaskData singleton, while type, taskNum, taskState, value1, value2
/// and isReward keep their defaults unless assigned after construction.
/// </summary>
public class Task
{

    /// <summary>
    /// 任务Id
    /// </summary>
    public int id;

    /// <summary>
    /// 任务组Id
    /// </summary>
    public int groupId; 
    /// <summary>
    /// 任务类型
    /// </summary>
    public byte type;
    public string name = "";//任务名称
    public string des = "";//任务描述
    public int taskNum = 0;//任务发布的数量
    public byte taskState;//任务改变的状态

    public int value1 = 0;
    public int value2 = 0;

    //条件1 条件2
    public int condition1 = 0, condition2 = 0;

    public byte isReward = 0; //领取状态

    public Task(int taskId)
    {
        // The id is stored first because each lookup below is keyed on it.
        id = taskId;
        groupId = JYTaskData.GetInstance.GetTaskGroup(id);
        name = JYTaskData.GetInstance.GetTaskName(id);
        des = JYTaskData.GetInstance.GetTaskDes(id);
        condition1 = JYTaskData.GetInstance.GetConditionOneNum(id);
        condition2 = JYTaskData.GetInstance.GetConditionTwoNum(id);
    }
}
