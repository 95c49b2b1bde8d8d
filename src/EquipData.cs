/*
 * Looks up equipment attributes, upgrade costs and skill lists in the Equip_JY and
 * PetEquipSkill_JY tables. Each call builds one SQL string and passes it to
 * QpDBProxy.ExecuteSyncQuery with a callback. Every method declares a local with a default value,
 * lets the callback overwrite it from the string result grid, and returns that local once the
 * query call returns, so it returns whatever the callback stored by then. Most methods read only
 * cell [0,0], so the id is expected to match a row. Numeric columns are parsed with the Parse
 * method of the return type, and a single shared instance is reached through GetInstance.
 */
using System;
using System.Collections.Generic;

public class EquipData
{
    /// <summary>
    /// Backing field for GetInstance; it stays null until the first access creates the shared
    /// object.
    /// </summary>
    static EquipData instance;
    public static EquipData GetInstance
    {
        get
        {
            // The first call constructs the object and every later call returns that same object.
            if (instance == null)
            {
                instance = new EquipData();
            }
            return instance;
        }
    }

    /// <summary>
    /// Returns the Position column as a byte, so byte.Parse throws on non-numeric text or on values
    /// outside 0–255. The result is 0 if the callback never assigns it.
    /// </summary>
    public byte GetEquipType(short id)
    {
        byte type = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Position] FROM Equip_JY WHERE [EquipId] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            type = byte.Parse(dbResult[0, 0]);
        });
        return type;
    }

    public string GetEquipName(short id)
    {
        string name = "";
        // The column is chosen on each call: EquipName_En when PlatformAdaptManage reports
        // English, otherwise EquipName. The same id can therefore give different text after the
        // language setting changes.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM Equip_JY WHERE [EquipId] ={0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "EquipName_En" : "EquipName"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            name = dbResult[0, 0];
        });
        return name;
    }

    public int GetEquipLv(short id)
    {
        int level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [EquipLv] FROM Equip_JY WHERE [EquipId] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            level = int.Parse(dbResult[0, 0]);
        });
        return level;
    }

    /// <summary>
    /// Reads RemoveNumber, the item count for a recast. GetRecastCoinCost reads the matching coin
    /// amount from the same row.
    /// </summary>
    public short GetRecastPropCost(short id)
    {
        short number = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [RemoveNumber] FROM Equip_JY WHERE [EquipId] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            // Only this getter checks the cell for null. A null RemoveNumber leaves the result at
            // 0 instead of reaching short.Parse, which throws on null.
            if (dbResult[0, 0] != null)
            {
                number = short.Parse(dbResult[0, 0]);
            }
        });
        return number;
    }

    /// <summary>
    /// Returns RemoveMoney, the coin half of the recast cost, parsed as int so it can exceed the
    /// short range that the item counts use.
    /// </summary>
    public int GetRecastCoinCost(short id)
    {
        int number = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [RemoveMoney] FROM Equip_JY WHERE [EquipId] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            number = int.Parse(dbResult[0, 0]);
        });
        return number;
    }

    /// <summary>
    /// BlessedNumber and BlessedMoney form the item and coin pair for blessing, read in the same
    /// way as the recast pair.
    /// </summary>
    public short GetBlessedPropCost(short id)
    {
        short number = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [BlessedNumber] FROM Equip_JY WHERE [EquipId] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            number = short.Parse(dbResult[0, 0]);
        });
        return number;
    }

    public int GetBlessedCoinCost(short id)
    {
        int number = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [BlessedMoney] FROM Equip_JY WHERE [EquipId] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            number = int.Parse(dbResult[0, 0]);
        });
        return number;
    }

    /// <summary>
    /// Refining reads StrengthenNumber. This class has no matching coin getter for it.
    /// </summary>
    public short GetRefinePropCost(short id)
    {
        short number = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [StrengthenNumber] FROM Equip_JY WHERE [EquipId] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            number = short.Parse(dbResult[0, 0]);
        });
        return number;
    }

    /// <summary>
    /// MakeNumber and MakeMoney form the item and coin pair for forging.
    /// </summary>
    public short GetForgingPropCost(short id)
    {
        short number = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MakeNumber] FROM Equip_JY WHERE [EquipId] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            number = short.Parse(dbResult[0, 0]);
        });
        return number;
    }

    public int GetForgingCoinCost(short id)
    {
        int number = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MakeMoney] FROM Equip_JY WHERE [EquipId] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            number = int.Parse(dbResult[0, 0]);
        });
        return number;
    }

    /// <summary>
    /// SetType holds a comma-separated list of integers in one cell, and the list is expanded into
    /// separate ints.
    /// </summary>
    public List<int> GetSetSengokuID(short id)
    {
        List<int> array = new List<int>();
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SetType] FROM Equip_JY WHERE [EquipId] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            // The cell is split again on every pass and each piece goes through int.Parse. For
            // example, "3,7,12" gives [3, 7, 12]. Each piece must be an integer, although
            // int.Parse accepts surrounding spaces.
            for (int i = 0; i < dbResult[0, 0].Split(',').Length; i++)
            {
                array.Add(int.Parse(dbResult[0, 0].Split(',')[i]));
            }
        });
        return array;
    }

    /// <summary>
    /// Reads TransformationItemNumber, the item count for changing an item, parsed as short.
    /// </summary>
    public short GetChangePropCost(short id)
    {
        short number = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [TransformationItemNumber] FROM Equip_JY WHERE [EquipId] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            number = short.Parse(dbResult[0, 0]);
        });
        return number;
    }

    /// <summary>
    /// GetMana through GetQipo all follow one pattern. Each reads the stat column named after its
    /// method suffix and parses it as short, so a stored value outside −32768..32767 throws
    /// OverflowException.
    /// </summary>
    public short GetMana(short id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Mana] FROM Equip_JY WHERE [EquipId] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            value = short.Parse(dbResult[0, 0]);
        });
        return value;
    }

    public short GetHP(short id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [HP] FROM Equip_JY WHERE [EquipId] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            value = short.Parse(dbResult[0, 0]);
        });
        return value;
    }

    public short GetMP(short id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MP] FROM Equip_JY WHERE [EquipId] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            value = short.Parse(dbResult[0, 0]);
        });
        return value;
    }

    public short GetAttack(short id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Attack] FROM Equip_JY WHERE [EquipId] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            value = short.Parse(dbResult[0, 0]);
        });
        return value;
    }

    public short GetDefense(short id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Defense] FROM Equip_JY WHERE [EquipId] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            value = short.Parse(dbResult[0, 0]);
        });
        return value;
    }

    public short GetSpeed(short id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Speed] FROM Equip_JY WHERE [EquipId] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            value = short.Parse(dbResult[0, 0]);
        });
        return value;
    }

    public short GetQipo(short id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Qipo] FROM Equip_JY WHERE [EquipId] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            value = short.Parse(dbResult[0, 0]);
        });
        return value;
    }

    /// <summary>
    /// Returns the Icon cell unparsed. The result stays an empty string if the callback assigns
    /// nothing.
    /// </summary>
    public string GetIcon(short id)
    {
        string name = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Icon] FROM Equip_JY WHERE [EquipId] ={0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            name = dbResult[0, 0];
        });
        return name;
    }

    /// <summary>
    /// Takes a byte item type rather than an equipment id. It collects SkillID from every
    /// PetEquipSkill_JY row with that ItemType, in the order the rows come back.
    /// </summary>
    public List<int> GetChangeSkillList(byte equipType)
    {
        List<int> skills = new List<int>();
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillID] FROM PetEquipSkill_JY WHERE [ItemType] ={0}", equipType), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            // This loop runs over all nRows, so a type with no rows gives an empty list instead of
            // an error.
            for (int i = 0; i < nRows; i++)
            {
                skills.Add(int.Parse(dbResult[i, 0]));
            }
        });
        return skills;
    }
}
