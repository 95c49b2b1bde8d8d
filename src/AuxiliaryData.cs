/*
 * Lazily created singleton of read-only lookups over AuxiliaryDataCell records, fetched by id from
 * GameEnvironment, covering skill level, upgrade cost, consumed items and produced items. Each
 * getter fetches the record again and returns one field, sometimes converted. GetName is the
 * exception: it reads no record and builds a localized label from the id alone.
 */
using System.Collections.Generic;

public class AuxiliaryData
{
    private static AuxiliaryData instance;
    public static AuxiliaryData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new AuxiliaryData();
            }
            return instance;
        }
    }

    /// <summary>
    /// Only the id range decides the label: below 1000 is alchemy, 1000 to 1999 is cooking, and
    /// anything higher is talisman drawing, so id 1500 gives "Cooking" in English mode.
    /// </summary>
    public string GetName(int id)
    {
        if (id < 1000)
            return PlatformAdaptManage.GetInstance.UseEnglish ? "Alchemy" : "炼丹";
        else if (id < 2000)
            return PlatformAdaptManage.GetInstance.UseEnglish ? "Cooking" : "烹饪";
        else
            return PlatformAdaptManage.GetInstance.UseEnglish ? "Draw Talisman" : "画符";
    }

    public int GetIcon(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<AuxiliaryDataCell>(id).icon;
    }


    public byte GetType(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<AuxiliaryDataCell>(id).type;
    }

    public byte GetLevel(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<AuxiliaryDataCell>(id).level;
    }

    public bool GetIsMaxLv(int id)
    {
        // Only a stored 1 counts as max level; 0 or any other byte gives false.
        return GameEnvironment.GetInstance.GetRecord<AuxiliaryDataCell>(id).isMaxLevel == 1;
    }

    public int GetUpMoney(int id)
    {
        return (int)GameEnvironment.GetInstance.GetRecord<AuxiliaryDataCell>(id).upMoney;
    }

    public int GetUpPlayerLv(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<AuxiliaryDataCell>(id).playerLv;
    }


    //制造道具编号
    public List<int> GetMakePropID(int id)
    {
        List<int> makeID = new List<int>();

        // makeItemId is a ';'-separated id list, so "101;102" gives [101, 102]; every piece,
        // including one left by an empty string or a trailing ';', must parse as an int or
        // int.Parse throws FormatException.
        string[] idArr = GameEnvironment.GetInstance.GetRecord<AuxiliaryDataCell>(id).makeItemId.Split(';');
        for (int i = 0; i < idArr.Length; i++)
        {
            makeID.Add(int.Parse(idArr[i]));
        }

        return makeID;
    }

    //消耗的道具编号
    public int GetCostPropID(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<AuxiliaryDataCell>(id).demandItemId;
    }

    //消耗的道具数量
    public int GetCostPropNum(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<AuxiliaryDataCell>(id).demandNum;
    }

    //花费的金钱
    public int GetCostMoney(int id)
    {
        return (int)GameEnvironment.GetInstance.GetRecord<AuxiliaryDataCell>(id).demandMoney;
    }

    //成功升级所获取的道具
    public int GetSuccessPropID(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<AuxiliaryDataCell>(id).sucessItemId;
    }
}
