/*
 * Answers per-skill questions by running one synchronous SQL query per call through QpDBProxy,
 * copying the first result cell into a local inside the callback and returning that local, parsed
 * to the needed type. Several getters send IDs at or above 1000000 to PassiveSkill_JY by
 * PetSkillID and smaller IDs to Skill_JY by ID, while the rest always query Skill_JY. Text columns
 * switch to their _En variant when PlatformAdaptManage reports English. Some columns hold
 * semicolon-separated lists that the getters index with an order argument, and the class is
 * reached through one lazily created instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillData
{
    /// <summary>
    /// Target group of a skill (GetTargetType): the caster, its own side, the enemy side.
    /// </summary>
    public enum SkillTarget : byte
    {
        STSelf = 0,
        STOwn = 1,
        STEnemy = 2,
    }

    /// <summary>
    /// Private, so the only instance is the one GetInstance creates on first access.
    /// </summary>
    private SkillData()
    {
    }

    public string GetName(int id)
    {
        string name = "";
        string sql = null;
        // The ID range picks the table: 1000005 is at or above the boundary, so it is read from
        // PassiveSkill_JY by PetSkillID with the PetSkillName columns, while 1005 is read from
        // Skill_JY by ID.
        if (id < 1000000)
            sql = string.Format("SELECT [{1}] FROM Skill_JY WHERE [ID] = {0}", id,
                PlatformAdaptManage.GetInstance.UseEnglish == false ? "SkillName" : "SkillName_En");
        else
            sql = string.Format("SELECT [{1}] FROM PassiveSkill_JY WHERE [PetSkillID] = {0}", id,
                PlatformAdaptManage.GetInstance.UseEnglish == false ? "PetSkillName" : "PetSkillName_En");

        // The value is assigned inside the callback; if the callback does not assign it, the
        // method returns the initial empty string.
        QpDBProxy.GetInstance.ExecuteSyncQuery(sql,
            delegate(string[,] dbResult, int nRows, int nColoms) { name = dbResult[0, 0]; });

        return name;
    }

    public int GetIcon(int id)
    {
        int icon = 0;
        string sql = null;
        if (id < 1000000)
            sql = string.Format("SELECT [SkillIcon] FROM Skill_JY WHERE [ID] = {0}", id);
        else
        {
            // Passive skills keep their icon in a column named Icon rather than SkillIcon.
            sql = string.Format("SELECT [Icon] FROM PassiveSkill_JY WHERE [PetSkillID] = {0}", id);
        }

        QpDBProxy.GetInstance.ExecuteSyncQuery(sql,
            delegate(string[,] dbResult, int nRows, int nColoms) { icon = int.Parse(dbResult[0, 0]); });

        return icon;
    }

    public string GetDec(int id)
    {
        string dec = "";
        string sql = null;
        if (id < 1000000)
            sql = string.Format("SELECT [{1}] FROM Skill_JY WHERE [ID] = {0}", id,
                PlatformAdaptManage.GetInstance.UseEnglish == false ? "Dec" : "Dec_En");
        else
            sql = string.Format("SELECT [{1}] FROM PassiveSkill_JY WHERE [PetSkillID] = {0}", id,
                PlatformAdaptManage.GetInstance.UseEnglish == false ? "Dec" : "Dec_En");

        QpDBProxy.GetInstance.ExecuteSyncQuery(sql, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            dec = dbResult[0, 0];
        });

        return dec;
    }


    public string GetUpDec(int id)
    {
        string dec = "";
        string sql = null;
        // Unlike GetDec there is no passive branch, so every ID, including those at or above
        // 1000000, is looked up in Skill_JY.
        sql = string.Format("SELECT [UpDec] FROM Skill_JY WHERE [ID] = {0}", id);

        QpDBProxy.GetInstance.ExecuteSyncQuery(sql, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            dec = dbResult[0, 0];
        });

        return dec;
    }

    public byte GetLevel(int id)
    {
        byte level = 0;
        string sql = null;
        if (id < 1000000)
            sql = string.Format("SELECT [SkillLv] FROM Skill_JY WHERE [ID] = {0}", id);
        else
            sql = string.Format("SELECT [SkillLv] FROM PassiveSkill_JY WHERE [PetSkillID] = {0}", id);

        QpDBProxy.GetInstance.ExecuteSyncQuery(sql,
            delegate(string[,] dbResult, int nRows, int nColoms) { level = byte.Parse(dbResult[0, 0]); });

        return level;
    }

    public byte GetGroup(int id)
    {
        byte group = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [groupID] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { group = byte.Parse(dbResult[0, 0]); });

        return group;
    }

    /// <summary>
    /// An overload unrelated to object.GetType(), which takes no arguments; this one returns the
    /// Line column of a skill as a byte.
    /// </summary>
    public byte GetType(int id)
    {
        byte type = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Line] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { type = byte.Parse(dbResult[0, 0]); });

        return type;
    }

    /// <summary>
    /// Values 1 to 5 map to the five element labels; anything else, including 0, falls to the
    /// default None label, and the language flag is read again on every call.
    /// </summary>
    public string GetTypeName(byte type)
    {
        switch (type)
        {
            case 1:
                return PlatformAdaptManage.GetInstance.UseEnglish == false ? "金" : "Gold-based";
            case 2:
                return PlatformAdaptManage.GetInstance.UseEnglish == false ? "木" : "Wood-based";
            case 3:
                return PlatformAdaptManage.GetInstance.UseEnglish == false ? "水" : "Water-based";
            case 4:
                return PlatformAdaptManage.GetInstance.UseEnglish == false ? "火" : "Fire-based";
            case 5:
                return PlatformAdaptManage.GetInstance.UseEnglish == false ? "土" : "Earth-based";
            default:
                return PlatformAdaptManage.GetInstance.UseEnglish == false ? "无" : "None-based";
        }
    }

    /// <summary>
    /// Uses the same 1 to 5 codes as GetTypeName, with white for any other value.
    /// </summary>
    public Color GetTypeColor(byte type)
    {
        switch (type)
        {
            case 1:
                // Full red plus half green gives orange for code 1.
                return new Color(1, 0.5f, 0);
            case 2:
                return Color.green;
            case 3:
                // Code 3 uses a sky blue with no red, 71 percent green and full blue rather than
                // Color.blue.
                return new Color(0f, 0.71f, 1f);
            case 4:
                return Color.red;
            case 5:
                return Color.yellow;
            default:
                return Color.white;
        }
    }

    public float GetCostMp(int id)
    {
        float costMp = 0f;
        // Only active skills are read; for an ID at or above 1000000 no query runs and 0 is
        // returned.
        if (id < 1000000)
        {
            // ConsumeMP is stored in tenths here: a stored 35 becomes 3.5.
            QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ConsumeMP] FROM Skill_JY WHERE [ID] = {0}", id),
                delegate(string[,] dbResult, int nRows, int nColoms) { costMp = int.Parse(dbResult[0, 0]) * 0.1f; });
        }

        return costMp;
    }

    /// <summary>
    /// Costs two queries: the cost type is fetched first through GetCostMpType, then ConsumeMP is
    /// read and combined with the level inside the callback.
    /// </summary>
    public int GetCostMp(int id, int level)
    {
        int costMpType = GetCostMpType(id);
        int costMpCoe = 0;
        int costMp = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ConsumeMP] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms)
            {
                costMpCoe = int.Parse(dbResult[0, 0]);
                if (costMpType == 0)
                {
                    // Type 0 scales with level using integer division, so level 7 with a
                    // coefficient of 15 gives 105 / 10 = 10, dropping the remainder.
                    costMp = level * costMpCoe / 10;
                }
                else if (costMpType == 1)
                {
                    // Type 1 is a flat cost equal to the coefficient; any other type leaves the
                    // cost at 0.
                    costMp = costMpCoe;
                }
            });

        return costMp;
    }

    public int GetCostMpType(int id)
    {
        int costMpType = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [ConsumeMPType] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { costMpType = int.Parse(dbResult[0, 0]); });

        return costMpType;
    }

    public int GetCostEp(int id)
    {
        int costEp = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ConsumeEP] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { costEp = int.Parse(dbResult[0, 0]); });

        return costEp;
    }

    public short GetCoolNum(int id)
    {
        short coolNum = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [AfterRound] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { coolNum = short.Parse(dbResult[0, 0]); });

        return coolNum;
    }

    public byte GetSkillType(int id)
    {
        byte type = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillType] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { type = byte.Parse(dbResult[0, 0]); });

        return type;
    }

    /// <summary>
    /// Collapses the stored TargetType into fewer groups; results 0, 1 and 2 match the SkillTarget
    /// members, while 3 is passed through and has no member of its own.
    /// </summary>
    public ushort GetTargetType(int id)
    {
        ushort targetType = 0;
        ushort corTargetType = 0;

        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [TargetType] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms)
            {
                targetType = ushort.Parse(dbResult[0, 0]);
                if (targetType == 0)
                {
                    corTargetType = 0;
                }
                else if (targetType == 2 || targetType == 5 || targetType == 7)
                {
                    corTargetType = 1;
                }
                else if (targetType == 3)
                {
                    corTargetType = 3;
                }
                else
                {
                    // Every other value, for example raw 1, 4 or 6, becomes 2 (STEnemy).
                    corTargetType = 2;
                }
            });

        return corTargetType;
    }

    /// <summary>
    /// SkillSound holds semicolon-separated entries, and order picks one of them.
    /// </summary>
    public string GetSkillSound(int id, byte order)
    {
        string sound = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [SkillSound] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { sound = dbResult[0, 0]; });

        // An empty cell splits into one empty entry, so the method then returns an empty string
        // rather than failing.
        string[] strs = sound.Split(';');
        // An order past the end falls back to the first entry: for "a;b", order 1 gives "b" and
        // order 5 gives "a".
        if (order >= strs.Length)
        {
            return strs[0];
        }
        else
        {
            return strs[order];
        }
    }

    public string GetEffect(int id, byte order)
    {
        string effect = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [SkillEffect] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { effect = dbResult[0, 0]; });

        string[] strs = effect.Split(';');
        // The literal 1010 in the first slot is rewritten to 0 before indexing, so it also changes
        // the out-of-range fallback: for "1010;2003", order 0 and order 9 both give "0" while
        // order 1 gives "2003".
        if (strs[0] == "1010")
        {
            strs[0] = "0";
        }

        if (order >= strs.Length)
        {
            return strs[0];
        }
        else
        {
            return strs[order];
        }
    }

    /// <summary>
    /// Same split and first-entry fallback as GetSkillSound, on the SkillEffectTime column.
    /// </summary>
    public string GetEffectTime(int id, byte order)
    {
        string time = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [SkillEffectTime] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { time = dbResult[0, 0]; });

        string[] strs = time.Split(';');
        if (order >= strs.Length)
        {
            return strs[0];
        }
        else
        {
            return strs[order];
        }
    }

    public byte GetEffectType(int id)
    {
        byte type = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [EffectType] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { type = byte.Parse(dbResult[0, 0]); });

        return type;
    }

    /// <summary>
    /// Same split-and-index scheme, on the DamageTextTime column.
    /// </summary>
    public string GetDamageTime(int id, byte order)
    {
        string time = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [DamageTextTime] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { time = dbResult[0, 0]; });

        string[] strs = time.Split(';');
        if (order >= strs.Length)
        {
            return strs[0];
        }
        else
        {
            return strs[order];
        }
    }

    public byte GetUsePos(int id)
    {
        byte pos = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillPosition] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { pos = byte.Parse(dbResult[0, 0]); });

        return pos;
    }

    /// <summary>
    /// Same split-and-index scheme, on the SkillAction column.
    /// </summary>
    public string GetSkillAction(int id, byte order)
    {
        string action = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [SkillAction] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { action = dbResult[0, 0]; });

        string[] strs = action.Split(';');
        if (order >= strs.Length)
        {
            return strs[0];
        }
        else
        {
            return strs[order];
        }
    }

    /// <summary>
    /// GetMVoice, GetFVoice and GetOVoice differ only in the column they read: ManSkillVoice,
    /// WomanSkillVoice and OldSkillVoice.
    /// </summary>
    public string GetMVoice(int id)
    {
        string voice = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [ManSkillVoice] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { voice = dbResult[0, 0]; });
        return voice;
    }

    public string GetFVoice(int id)
    {
        string voice = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [WomanSkillVoice] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { voice = dbResult[0, 0]; });
        return voice;
    }

    public string GetOVoice(int id)
    {
        string voice = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [OldSkillVoice] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { voice = dbResult[0, 0]; });
        return voice;
    }

    public bool GetReverb(int id)
    {
        bool result = false;
        // Only the exact text 1 counts as true; 0, empty or any other text gives false.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Reverb] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { result = dbResult[0, 0] == "1" ? true : false; });
        return result;
    }

    /// <summary>
    /// GetGoldDef through GetSoilDef each read one short column from Skill_JY: jing, mu, shui, huo
    /// and tu in that order.
    /// </summary>
    public short GetGoldDef(int id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [jing] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { value = short.Parse(dbResult[0, 0]); });
        return value;
    }

    public short GetWoodDef(int id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [mu] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { value = short.Parse(dbResult[0, 0]); });
        return value;
    }

    public short GetWaterDef(int id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [shui] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { value = short.Parse(dbResult[0, 0]); });

        return value;
    }

    public short GetFireDef(int id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [huo] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { value = short.Parse(dbResult[0, 0]); });

        return value;
    }

    public short GetSoilDef(int id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [tu] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { value = short.Parse(dbResult[0, 0]); });

        return value;
    }

    public short GetAtkBase(int id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [AtkBase] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { value = short.Parse(dbResult[0, 0]); });

        return value;
    }

    public short GetEfficiency(int id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Efficiency] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { value = short.Parse(dbResult[0, 0]); });

        return value;
    }

    public short GetVelocity(int id)
    {
        short value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Velocity] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { value = short.Parse(dbResult[0, 0]); });

        return value;
    }


    /// <summary>
    /// 该技能升级到上限，可能需要主角先升级，或者需要进阶，只有升级到这个技能才会为真
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool GetIsMaxLv(int id)
    {
        bool isMax = false;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [UpLv] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms)
            {
                // Only exactly 1 sets the flag; any other value keeps the false default.
                if (dbResult[0, 0] == "1")
                {
                    isMax = true;
                }
            });

        return isMax;
    }

    /// <summary>
    /// 角色使用等级限制
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public byte GetPlayerUseLv(int id)
    {
        byte level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [PlayerLv] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { level = byte.Parse(dbResult[0, 0]); });

        return level;
    }

    public byte GetPlayerUnlockLv(int id)
    {
        byte level = 0;
        // Reads UnlockLv, a separate column from the PlayerLv limit returned by GetPlayerUseLv.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [UnlockLv] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { level = byte.Parse(dbResult[0, 0]); });
        return level;
    }

    /// <summary>
    /// 进阶消耗的银币，只有主动技能可以升级
    /// </summary>
    /// <returns></returns>
    public int GetCostMoney(int id)
    {
        int number = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [UpMoney] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { number = int.Parse(dbResult[0, 0]); });
        return number;
    }

    /// <summary>
    /// 进阶需要的道具ID
    /// </summary>
    /// <returns></returns>
    public List<int> GetCostPropID(int id)
    {
        // UpItemID is a semicolon list parsed entry by entry in order, so "101;205" yields [101,
        // 205]; an empty entry, as from an empty cell or a trailing semicolon, makes int.Parse
        // throw.
        List<int> array = new List<int>();
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [UpItemID] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms)
            {
                string[] idArray = dbResult[0, 0].Split(';');
                for (int i = 0; i < idArray.Length; i++)
                {
                    array.Add(int.Parse(idArray[i]));
                }
            });
        return array;
    }

    /// <summary>
    /// 进阶需要的道具数量
    /// </summary>
    /// <returns></returns>
    public List<int> GetCostPropNum(int id)
    {
        List<int> array = new List<int>();
        // Parsed the same way as GetCostPropID, from the ItemNumber column, with entries kept in
        // column order.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ItemNumber] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms)
            {
                string[] idArray = dbResult[0, 0].Split(';');
                for (int i = 0; i < idArray.Length; i++)
                {
                    array.Add(int.Parse(idArray[i]));
                }
            });
        return array;
    }

    public int GetTargetNumber(int id)
    {
        int num = 0;
        // TryParse is used here, so a blank or non-numeric TargetNumber yields 0 instead of an
        // exception.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [TargetNumber] FROM Skill_JY WHERE [ID] = {0}", id),
            delegate(string[,] dbResult, int nRows, int nColoms) { int.TryParse(dbResult[0, 0], out num); });
        return num;
    }


    /// <summary>
    /// Declared after the getters but read and written only by GetInstance.
    /// </summary>
    private static SkillData instance;

    /// <summary>
    /// Created lazily on first access; later calls return the same object.
    /// </summary>
    public static SkillData GetInstance
    {
        get
        {
            if (instance == null)
                instance = new SkillData();
            return instance;
        }
    }
}
