/*
 * Mount and mount-skill attributes are read from MountsModel_JY, Mounts_JY, MountSkill_JY and
 * MountSkillStudy_JY through QpDBProxy, with nothing cached. Each getter seeds a default, lets the
 * query callback overwrite it from the first cell of the result, and returns it, so every call
 * repeats its query. HorseData covers mount names, models, growth values, seat offsets, sounds,
 * skill slots and socket data. HorseSkilldata covers skill names, icons, descriptions and capture
 * requirements. Each class is a lazily created singleton reached through GetInstance.
 */
using System.Collections.Generic;
using UnityEngine;

//坐骑数据
public class HorseData
{
    /// <summary>
    /// Created on the first access of GetInstance and reused after that.
    /// </summary>
    private static HorseData instance;

    public static HorseData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new HorseData();
            }

            return instance;
        }
    }

    /// <summary>
    /// 通过坐骑Id获取坐骑的名称
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetName(int id)
    {
        // Chooses Name_En or Name on each call from the current UseEnglish setting. The result
        // stays empty if no value is delivered.
        string name = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM MountsModel_JY WHERE [ID] = {0}", id,
            PlatformAdaptManage.GetInstance.UseEnglish ? "Name_En" : "Name"),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                name = dbResult[0, 0];
            });
        return name;
    }

    /// <summary>
    /// 通过坐骑Id获取坐骑模型
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetModel(byte id)
    {
        // Returns the Model string exactly as stored. This getter takes a byte id while most
        // others here take an int.
        string model = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Model] FROM MountsModel_JY WHERE [ID] = {0}", id), 
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                model = dbResult[0, 0];
            });
        return model;
    }

    /// <summary>
    /// 通过坐骑Id获取最大的灵力成长
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetMaxLingliGift(int id)
    {
        // Growth limits come from Mounts_JY rather than MountsModel_JY. The local icon holds the
        // parsed HurtGrow value, and int.Parse throws if that cell is not numeric.
        int icon = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [HurtGrow] FROM Mounts_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                icon = int.Parse(dbResult[0, 0]);
            });
        return icon;
    }

    /// <summary>
    /// 通过坐骑Id获取最大的血气成长
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetMaxXueqiGift(int id)
    {
        // HPGrow is parsed the same way as HurtGrow above. The speed and MP growth getters below
        // read SpeedGrow and MPGrow from the same table by the same pattern.
        int icon = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [HPGrow] FROM Mounts_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                icon = int.Parse(dbResult[0, 0]);
            });
        return icon;
    }

    /// <summary>
    /// 通过坐骑Id获取最大的速度成长
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetMaxSpeedGift(int id)
    {
        int icon = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SpeedGrow] FROM Mounts_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                icon = int.Parse(dbResult[0, 0]);
            });
        return icon;
    }

    /// <summary>
    /// 通过坐骑Id获取最大的真气成长
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetMaxZhenqiGift(int id)
    {
        int icon = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MPGrow] FROM Mounts_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                icon = int.Parse(dbResult[0, 0]);
            });
        return icon;
    }

    /// <summary>
    /// 通过坐骑Id和星级获取可提升的属性
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetAddSpeed(int id,int star)
    {
        // Starts as null rather than empty, so a query that delivers nothing returns null to the
        // caller.
        string icon = null;
        string proName = null;
        // The star rating chooses which per-star column is read. The stored text is returned
        // without parsing.
        switch (star)
        {
            case 1:
                proName = "OneStarsMove";
                break;
            case 2:
                proName = "TwoStarsMove";
                break;
            case 3:
                proName = "ThreeStarsMove";
                break;
        }

        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{0}] FROM Mounts_JY" 
            + " WHERE [ID] = {1}",proName, id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                icon = dbResult[0, 0];
            });
        return icon;
    }
    /// <summary>
    ///  获取坐骑模型相对角色原点的X坐标
    /// </summary>
    public float GetHorseX(int id)
    {
        // Offsets are stored as integers in thousandths. For example, short.Parse("1500") * 0.001f
        // gives 1.5f, and the short range limits offsets to about -32.768 to 32.767. GetHorseY,
        // GetHorseZ and GetPlayerY use the same scaling.
        float MountX = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MountX] FROM MountsModel_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
               MountX = (short.Parse(dbResult[0, 0]) * 0.001f);
            });
        return MountX;
    }
    /// <summary>
    ///  获取坐骑模型相对角色原点的Y坐标
    /// </summary>
    public float GetHorseY(int id)
    {
        float MountY = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MountY] FROM MountsModel_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                MountY = (short.Parse(dbResult[0, 0]) * 0.001f);
            });
        return MountY;
    }
    /// <summary>
    ///  获取坐骑模型相对角色原点的Z坐标
    /// </summary>
    public float GetHorseZ(int id)
    {
        float MountZ = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MountZ] FROM MountsModel_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                MountZ = (short.Parse(dbResult[0, 0]) * 0.001f);
            });
        return MountZ;
    }
    /// <summary>
    ///  搭乘玩家角色Y轴位置
    /// </summary>
    public float GetPlayerY(int id)
    {
        // The rider's height on the mount uses the same thousandths scaling and the same short
        // range as the mount offsets.
        float PlayerY = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [PlayerY] FROM MountsModel_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                PlayerY = (short.Parse(dbResult[0,0]) * 0.001f);
            });
        return PlayerY;
    }

    /// <summary>
    /// 获取坐骑第一种脚步声文件名
    /// </summary>
    public string GetFootSound1(int id)
    {
        // The five foot sound getters each read their own FootSound column and return the file
        // name unchanged, or an empty string if nothing is delivered.
        string result = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [FootSound1] FROM MountsModel_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });
        return result;
    }
    /// <summary>
    /// 获取坐骑第二种脚步声文件名
    /// </summary>
    public string GetFootSound2(int id)
    {
        string result = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [FootSound2] FROM MountsModel_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });
        return result;
    }
    /// <summary>
    /// 获取坐骑第三种脚步声文件名
    /// </summary>
    public string GetFootSound3(int id)
    {
        string result = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [FootSound3] FROM MountsModel_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });
        return result;
    }
    /// <summary>
    /// 获取坐骑第四种脚步声文件名
    /// </summary>
    public string GetFootSound4(int id)
    {
        string result = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [FootSound4] FROM MountsModel_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });
        return result;
    }
    /// <summary>
    /// 获取坐骑第五种脚步声文件名
    /// </summary>
    public string GetFootSound5(int id)
    {
        string result = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [FootSound5] FROM MountsModel_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });
        return result;
    }
    /// <summary>
    ///  获取坐骑嘶叫声文件名
    /// </summary>
    public string GetCrySound(int id)
    {
        // Returns the CrySound file name as stored, or an empty string if nothing is delivered.
        string result = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [CrySound] FROM MountsModel_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });
        return result;
    }

    /// <summary>
    /// 通过理想坐骑id获取第1个技能的Idview
    /// </summary>
    public int GetSkillID1(short id)
    {
        // Unlike most getters here, this one parses the text after the query returns rather than
        // inside the callback. If no value was delivered, data stays empty and int.Parse throws
        // FormatException instead of returning 0. The slot getters SkillID2 to SkillID8 below
        // behave the same way.
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillID1] FROM Mounts_JY WHERE[ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                data = dbResult[0, 0];
            });
        return int.Parse(data);
    }

    /// <summary>
    /// 通过理想坐骑id获取第2个技能的Idview
    /// </summary>
    public int GetSkillID2(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillID2] FROM Mounts_JY WHERE[ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                data = dbResult[0, 0];
            });
        return int.Parse(data);
    }

    /// <summary>
    /// 通过理想坐骑id获取第3个技能的Idview
    /// </summary>
    public int GetSkillID3(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillID3] FROM Mounts_JY WHERE[ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                data = dbResult[0, 0];
            });
        return int.Parse(data);
    }

    /// <summary>
    /// 通过理想坐骑id获取第4个技能的Idview
    /// </summary>
    public int GetSkillID4(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillID4] FROM Mounts_JY WHERE[ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                data = dbResult[0, 0];
            });
        return int.Parse(data);
    }

    /// <summary>
    /// 通过理想坐骑id获取第5个技能的Idview
    /// </summary>
    public int GetSkillID5(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillID5] FROM Mounts_JY WHERE[ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                data = dbResult[0, 0];
            });
        return int.Parse(data);
    }

    /// <summary>
    /// 通过理想坐骑id获取第6个技能的Idview
    /// </summary>
    public int GetSkillID6(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillID6] FROM Mounts_JY WHERE[ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                data = dbResult[0, 0];
            });
        return int.Parse(data);
    }

    /// <summary>
    /// 通过理想坐骑id获取第7个技能的Idview
    /// </summary>
    public int GetSkillID7(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillID7] FROM Mounts_JY WHERE[ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                data = dbResult[0, 0];
            });
        return int.Parse(data);
    }

    /// <summary>
    /// 通过理想坐骑id获取第8个技能的Idview
    /// </summary>
    public int GetSkillID8(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillID8] FROM Mounts_JY WHERE[ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                data = dbResult[0, 0];
            });
        return int.Parse(data);
    }
  
    /// <summary>
    /// 通过坐骑Id获取坐骑的升星类型
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public byte GetUpStarType(int id)
    {
        byte result = 0;
        // UpStarType must be a numeric value from 0 to 255, or byte.Parse throws.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [UpStarType] FROM Mounts_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = byte.Parse(dbResult[0, 0]);
            });
        return result;
    }

    /// <summary>
    /// 获取所有坐骑模型的标识ID
    /// </summary>
    /// <returns></returns>
    public List<byte> GetAllHorseModel()
    {
        // Collects every ID in MountsModel_JY in the order the query returns them. An empty table
        // yields an empty list, and any ID outside 0 to 255 makes byte.Parse throw partway
        // through.
        List<byte> allModelIds = new List<byte>();
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ID] FROM MountsModel_JY"),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                for (int i = 0; i < nRows; i++)
                {
                    allModelIds.Add(byte.Parse(dbResult[i, 0]));
                }
            });
        return allModelIds;
    }

    /// <summary>
    /// 获取坐骑对应安装插座的标识ID
    /// </summary>
    /// <returns></returns>
    public int GetSwitchID(byte id)
    {
        int result = 0;
        // SwitchID and SwitchNum below are both read from MountsModel_JY by a byte mount id. Each
        // returns 0 if no value is delivered.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SwitchID] FROM MountsModel_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = int.Parse(dbResult[0, 0]);
            });
        return result;
    }
    /// <summary>
    /// 获取坐骑对应安装插座的总数量
    /// </summary>
    /// <returns></returns>
    public int GetSwitchNum(byte id)
    {
        int result = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SwitchNum] FROM MountsModel_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = int.Parse(dbResult[0, 0]);
            });
        return result;
    }


    /// <summary>
    /// 通过坐骑Idview获取坐骑属性
    /// </summary>
    public string GetAttribute(int id, string key)
    {
        // Null is returned both when the key is rejected and when the query delivers nothing.
        string result = null;
        // A key containing ']' would close the bracketed column name early. Such a key is refused
        // before any query is built.
        if (key != null && key.IndexOf(']') >= 0)
        {
            return result;
        }
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [{1}] FROM Mounts_JY WHERE [ID] = {0}", id, key),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });
        return result;
    }

    /// <summary>
    /// 通过坐骑Idview获取坐骑属性成长
    /// </summary>
    public string GetAttributeGrow(int id, string key)
    {
        string result = null;
        if (key != null && key.IndexOf(']') >= 0)
        {
            return result;
        }
        // The column name is the key with "Grow" appended; for example, key "HP" reads HPGrow, the
        // same column GetMaxXueqiGift uses. The stored integer is in tenths, so "25" becomes 2.5f
        // and is returned as the string "2.5".
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [{1}Grow] FROM Mounts_JY WHERE [ID] = {0}", id, key),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = ((int.Parse(dbResult[0, 0])) * 0.1f).ToString();
            });
        return result;
    }
}

/// <summary>
/// 坐骑技能数据
/// </summary>
public class HorseSkilldata
{
    /// <summary>
    /// Created on the first access of GetInstance and reused after that.
    /// </summary>
    private static HorseSkilldata instance;

    public static HorseSkilldata GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new HorseSkilldata();
            }

            return instance;
        }
    }

    /// <summary>
    /// 通过坐骑技能id获取坐骑技能的名称
    /// </summary>
    public string GetName(int id)
    {
        string name = "";
        // Chooses SkillName_En or SkillName on each call according to the current language.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM MountSkill_JY WHERE [ID] = {0}", id,
            PlatformAdaptManage.GetInstance.UseEnglish ? "SkillName_En" : "SkillName"),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                name = dbResult[0, 0];
            });
        return name;
    }

    /// <summary>
    /// 通过坐骑技能id获取坐骑技能的图标
    /// </summary>
    public string GetSkillIcon(int id)
    {
        string name = "";
        // The Icon value is returned as the raw stored string, not parsed as a number the way item
        // icons are.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Icon] FROM MountSkill_JY WHERE [ID] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                name = dbResult[0, 0];
            });
        return name;
    }
    public string GetSkillDec(int id)
    {
        string name = "";
        // Chooses Dec_En or Dec on each call according to the current language.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM MountSkill_JY WHERE [ID] = {0}", id,
            PlatformAdaptManage.GetInstance.UseEnglish ? "Dec_En" : "Dec"),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                name = dbResult[0, 0];
            });
        return name;
    }

    /// <summary>
    /// 通过坐骑技能id，获取坐骑技能抓取需求的积分数量
    /// </summary>
    public int GetGraspNum(int skillid)
    {
        int num = 0;
        // Capture data comes from MountSkillStudy_JY, which is keyed by SkillID, while
        // MountSkill_JY above is keyed by ID.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillNumber] FROM MountSkillStudy_JY WHERE [SkillID]={0}", skillid),
        delegate (string[,] dbResult, int nRows, int nColoms)
        {
            num = int.Parse(dbResult[0, 0]);
        });
        return num;
    }

    /// <summary>
    /// 通过坐骑技能id，获取抓拿概率
    /// </summary>
    public ushort GetSkillPro(int skillid)
    {
        // SkillPro is parsed as ushort, so it must be from 0 to 65535. The method returns 0 if
        // nothing is delivered.
        ushort result = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillPro] FROM MountSkillStudy_JY WHERE [SkillID] = {0}", skillid),
        delegate (string[,] dbResult, int nRows, int nColoms)
        {
            result = ushort.Parse(dbResult[0, 0]);
        });
        return result;
    }
}
