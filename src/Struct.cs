using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 装备信息
/// </summary>
public class EquipmentInfo
{
    /// <summary>
    /// uuid
    /// </summary>
    public string uuid;
    /// <summary>
    /// 装备ID
    /// </summary>
    public short id;
    /// <summary>
    /// 附加属性ID
    /// </summary>
    public byte refineLv;
    /// <summary>
    /// 附加属性ID个数
    /// </summary>
    public byte refineNum;
    /// <summary>
    /// 成套装备ID
    /// </summary>
    public byte setLevel;
    /// <summary>
    /// 装备部位
    /// </summary>
    public byte type;
    /// <summary>
    /// 根骨
    /// </summary>
    public short hp;
    /// <summary>
    /// 悟性
    /// </summary>
    public short mana;
    /// <summary>
    /// 定力
    /// </summary>
    public short mp;
    /// <summary>
    /// 伤害力
    /// </summary>
    public short attack;
    /// <summary>
    /// 躲避
    /// </summary>
    public short defence;
    /// <summary>
    /// 速度
    /// </summary>
    public short speed;
    /// <summary>
    /// 祈颂
    /// </summary>
    public short qipo;
    //pet equip skill
    public EquipSkillInfo skill;
    /// <summary>
    /// 结算技能次数
    /// </summary>
    public byte singleSkillTimes;
    public byte notWishSkillTimes;
    /// <summary>
    /// Fixed two-slot arrays; code indexing them expects length 2.
    /// </summary>
    public int[] petSkill = new int[2];
    public int[] petTempSkill = new int[2];
    public int[] petWishSkill = new int[2];
    /// <summary>
    /// 附魔表
    /// </summary>
    public List<EnchantingInfo> enchanting
    {
        get;
        private set;
    }
    /// <summary>
    /// 命格装备信息
    /// </summary>
    public List<SengokuInfo> sengoku
    {
        get;
        private set;
    }

    public EquipmentInfo()
    {
        // Both lists are created here and their setters are private, so they are never null for an
        // instance built through this constructor; callers mutate them through the methods below.
        enchanting = new List<EnchantingInfo>();
        sengoku = new List<SengokuInfo>();
    }

    //根据命格uuid，返回装备上对应位置的命格
    public SengokuInfo FindEquipSengokuByUUID(string uuid)
    {
        // Returns the first match, or null when no inlay has this uuid; callers must handle null.
        return sengoku.Find(delegate(SengokuInfo item) {
            return item.uuid == uuid;
        });
    }

    //根据属性类型，返回装备上对应属性的命格
    public SengokuInfo FindEquipSengokuByValueType(byte valueType)
    {
        // Matching goes through the set table's value type for each inlay id, not through a stored
        // field, so the result depends on that table being loaded. Null when nothing matches.
        return sengoku.Find(delegate(SengokuInfo item) {
            return EquipSetData.GetInstance.GetSetValueType(item.id) == valueType;
        });
    }

    //根据属性类型，返回装备上对应属性值的附魔
    public EnchantingInfo FindEquipEnchantByValueType(byte valueType)
    {
        // First enchantment with this value type, or null when none exists.
        return enchanting.Find(delegate(EnchantingInfo item) {
            return item.valueType == valueType;
        });
    }

    public void RemoveSengoku(string uuid)
    {
        for (int a = 0; a < sengoku.Count; a++)
        {
            if (sengoku[a].uuid == uuid)
            {
                // Only the first inlay with a matching uuid is removed; the method returns at
                // once, so duplicates after it stay in the list. An unknown uuid leaves the list
                // unchanged.
                sengoku.RemoveAt(a);
                return;
            }
        }
    }

    //添加命格
    public void AddSengoku(SengokuInfo Info)
    {
        // No duplicate or slot check is done here; the same uuid can be added twice.
        sengoku.Add(Info);
    }

    //添加附魔属性
    public void AddEnchanting(EnchantingInfo Info)
    {
        // Appends without checking for an existing entry of the same value type, so lookups by
        // value type see only the first one.
        enchanting.Add(Info);
    }

    public void SengokuClear()
    {
        sengoku.Clear();
    }

    public void EnchantingClear()
    {
        enchanting.Clear();
    }


}

/// <summary>
/// 装备特技
/// </summary>
public class EquipSkillInfo
{
    public int id;
    public DateTime time;

    public EquipSkillInfo()
    {
    }
}

/// <summary>
/// 命格装备信息
/// </summary>
public class SengokuInfo
{
    /// <summary>
    /// 命格编号
    /// </summary>
    public string uuid;
    /// <summary>
    /// 命格等级
    /// </summary>
    public byte level
    {
        get;
        set;
    }
    /// <summary>
    /// 命格id
    /// </summary>
    public int id;
    /// <summary>
    /// 鸿蒙命格部位
    /// </summary>
    public byte equipType;
    /// <summary>
    /// 命格数值
    /// </summary>
    public float value
    {
        get;
        protected set;
    }

    public void setLevelAndValue(byte level, bool isPartner = false)
    {
        this.level = level;
        // The base amount is read from the set table by this inlay's id, so id must be assigned
        // before calling; otherwise the lookup uses whatever id is currently held.
        byte percent = EquipSetData.GetInstance.GetSetValue(id);

        float value0 = percent;
        // For partner equipment the table amount is first passed through the partner multiplier,
        // then scaled by level exactly like the non-partner case.
        if (isPartner)
        {
            value0 = PattnerEquipmentLayer.PattnerEquipInlayValueTimes(percent);
        }
        // Triangular scaling: the per-level amount grows as 1+2+...+level, so value = base *
        // level*(level+1)/2. With base 4 and level 3 that gives 4*4*3/2 = 24; level 0 always
        // yields 0.
        value = value0 * (level + 1) * level / 2f;
    }

    /// <summary>
    /// Partner-only variant; it always applies the partner multiplier and stores a whole number,
    /// whereas setLevelAndValue with isPartner true keeps the fractional float.
    /// </summary>
    public void setPartnerLevelAndValue(byte level)
    {
        this.level = level;
        float percent = PattnerEquipmentLayer.PattnerEquipInlayValueTimes(EquipSetData.GetInstance.GetSetValue(id));
        // Unlike setLevelAndValue, the result is truncated to short before being stored, so
        // fractions are dropped (23.7 becomes 23) and totals beyond 32767 wrap around.
        value = (short)(percent * (level + 1) * level / 2f);
    }
}

/// <summary>
/// 附魔属性
/// </summary>
public class EnchantingInfo
{
    /// <summary>
    /// 附魔属性描述
    /// </summary>
    public string describe;
    /// <summary>
    /// 附魔值ID
    /// </summary>
    public byte valueType;
    /// <summary>
    /// 附魔值
    /// </summary>
    public short value;
    /// <summary>
    /// 附魔时间
    /// </summary>
    public DateTime time;
}

/// <summary>
/// 庄园技能
/// </summary>
public class HomeSkill
{
    public int id;
    public bool isOnState;
    /// <summary>
    /// 修行经验，如果为0表示不修行
    /// </summary>
    public int practiceExp;
    /// <summary>
    /// 技能结束时间，如果为零代表是永久技能，-1代表没开始计算
    /// </summary>
    public DateTime endTime;
}

/// <summary>
/// 厨房合成道具信息
/// </summary>
public class ProductInfo
{
    /// <summary>
    /// 道具ID
    /// </summary>
    public int id;
    /// <summary>
    /// 道具名称
    /// </summary>
    public string name;
    /// <summary>
    /// 合成图标ID
    /// </summary>
    public int iconId;
    /// <summary>
    /// 道具描述
    /// </summary>
    public string dec;
    /// <summary>
    /// 道具品阶
    /// </summary>
    public int grade;
    /// <summary>
    /// 道具类型
    /// </summary>
    public int type;
    /// <summary>
    /// 材料1
    /// </summary>
    public int material1;
    /// <summary>
    /// 材料2
    /// </summary>
    public int material2;
    /// <summary>
    /// 材料3
    /// </summary>
    public int material3;
    /// <summary>
    /// 材料4
    /// </summary>
    public int material4;
    /// <summary>
    /// 材料5
    /// </summary>
    public int material5;
    /// <summary>
    /// 消耗仙币
    /// </summary>
    public int xianbiNum;
    /// <summary>
    /// 成功概率(%)
    /// </summary>
    public float successRate;
    /// <summary>
    /// 制作获得道具ID
    /// </summary>
    public int getThingId;
    /// <summary>
    /// 制作获得道具个数
    /// </summary>
    public int getThingNum;
}

/// <summary>
/// 队伍所有信息
/// </summary>
public class TeamInfo
{
    public string teamId;
    public int id;
    /// <summary>
    /// 组队玩家昵称
    /// </summary>
    public string name;
    /// <summary>
    /// 队伍等级
    /// </summary>
    public int level;
    /// <summary>
    /// 组队模式ID
    /// </summary>
    public byte modeId;
    /// <summary>
    /// 地图类型
    /// </summary>
    public byte mapType;
    /// <summary>
    /// 地图ID
    /// </summary>
    public int mapID;
    /// <summary>
    /// 队伍人数
    /// </summary>
    public byte Number;
    /// <summary>
    /// 队伍成员是否在线，  1：在线，0：离线
    /// </summary>
    public byte isOnline;
    /// <summary>
    /// 是否是队长（队伍申请界面）
    /// </summary>
    public bool isCaptain;
    /// <summary>
    /// 是否跟随队长（队伍申请界面）
    /// </summary>
    public bool isFollow;

}

/// <summary>
/// 庄园宠物
/// </summary>
public class HomePet
{
    /// <summary>
    /// uuid
    /// </summary>
    public string uuid;
    /// <summary>
    /// 星级
    /// </summary>
    public byte star;
    /// <summary>
    /// 宠物ID
    /// </summary>
    public int id;
    /// <summary>
    /// 等级
    /// </summary>
    public ushort level;
    /// <summary>
    /// 经验
    /// </summary>
    public int exp;
    /// <summary>
    /// 灵力
    /// </summary>
    public ushort lingli;
    /// <summary>
    /// 血气
    /// </summary>
    public int xueqi;
    /// <summary>
    /// 真气
    /// </summary>
    public int zhenqi;
    /// <summary>
    /// 速度
    /// </summary>
    public ushort speed;
    /// <summary>
    /// 攻击
    /// </summary>
    public ushort atk;
    /// <summary>
    /// 防御
    /// </summary>
    public ushort def;
    /// <summary>
    /// 生命
    /// </summary>
    public ushort life;
    /// <summary>
    /// *灵力天赋
    /// </summary>
    public ushort lingliGift;
    /// <summary>
    /// 灵力天赋查重
    /// </summary>
    public ushort lingliGiftMax;
    /// <summary>
    /// 血气天赋
    /// </summary>
    public ushort xueqiGift;
    /// <summary>
    /// 血气天赋查重
    /// </summary>
    public ushort xueqiGiftMax;
    /// <summary>
    /// 速度天赋
    /// </summary>
    public ushort speedGift;
    /// <summary>
    /// 速度天赋查重
    /// </summary>
    public ushort speedGiftMax;
    /// <summary>
    /// 是否选中
    /// </summary>
    public bool isBattle;
    /// <summary>
    /// 宠物特技
    /// </summary>
    public List<PetSkill> skillList = new List<PetSkill>();
    /// <summary>
    /// 宠物装备
    /// </summary>
    public List<EquipmentInfo> equipList = new List<EquipmentInfo>();
    /// <summary>
    /// 属性类型
    /// </summary>
    public short petType;
    /// <summary>
    /// 改名
    /// </summary>
    private string _name;
    public string name
    {
        get
        {
            // A null or empty custom name falls back to the table name for this pet id, so
            // clearing the name with an empty string restores the default.
            if (string.IsNullOrEmpty(_name))
            {
                return PetData.GetInstance.GetName(id);
            }
            else
            {
                return _name;
            }
        }
        set
        {
            _name = value;
        }
    }
    /// <summary>
    /// 是否修炼
    /// </summary>
    public bool isPratice;
    /// <summary>
    /// 炼金是否完成
    /// </summary>
    public bool isActiveAlchemy;
    /// <summary>
    /// 道心
    /// </summary>
    public int InnerAlchemy;
    /// <summary>
    /// 道心特技ID
    /// </summary>
    public int InnerAlchemySkillId;
    /// <summary>
    /// 道心特技ID(随机)
    /// </summary>
    public int InnerAlchemySkillIdNew;
    /// <summary>
    /// 魔力
    /// </summary>
    public int molin;
    /// <summary>
    /// 速度减益
    /// </summary>
    public bool speedDown;
    /// <summary>
    /// 幻痛
    /// </summary>
    public ushort huantong;
    /// <summary>
    /// 战力
    /// </summary>
    public int power;
}

/// <summary>
/// 宠物孩子
/// </summary>
public class HomeKid : HomePet
{
    /// <summary>
    /// 所属人
    /// </summary>
    public string belongName;
    /// <summary>
    /// 天技可领取次数
    /// </summary>
    public byte talentSkillCount;
}

/// <summary>
/// 所有伙伴信息
/// </summary>
public class Partner
{
    /// <summary>
    /// 伙伴Id
    /// </summary>
    public byte id;
    /// <summary>
    /// 出战状态
    /// </summary>
    public byte state;
    /// <summary>
    /// 灵力
    /// </summary>
    public int lingli;
    /// <summary>
    /// 血气
    /// </summary>
    public int xueqi;
    /// <summary>
    /// 真气
    /// </summary>
    public int zhenqi;
    /// <summary>
    /// 速度
    /// </summary>
    public int speed;
    /// <summary>
    /// 攻击
    /// </summary>
    public int attack;
    /// <summary>
    /// 防御
    /// </summary>
    public int deffence;
    /// <summary>
    /// 战力
    /// </summary>
    public int power;

    internal List<EquipmentInfo> listEquip = new List<EquipmentInfo>();

    /// <summary>
    /// 该部位是否已穿戴装备
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    internal EquipmentInfo FindEquipByType(byte type)
    {
        // First equipped item in this slot type, or null when the slot is empty; the list is not
        // kept unique per slot by this class.
        return listEquip.Find(delegate(EquipmentInfo item) {
            return item.type == type;
        });
    }

    /// <summary>
    /// 改名
    /// </summary>
    public string name;
    public string GetName()
    {
        // Same fallback rule as pets: an empty or null custom name shows the partner's table name
        // for id.
        if (!string.IsNullOrEmpty(name))
        {
            return name;
        }
        else
        {
            return PartnerData.GetInstance.GetName(id);
        }
    }
}

/// <summary>
/// 战灵
/// </summary>
public class WarSpirit
{
    /// <summary>
    /// 战灵Id
    /// </summary>
    public ushort id;
    /// <summary>
    /// 唯一标识
    /// </summary>
    public string uuid;
    /// <summary>
    /// 是否已装备
    /// </summary>
    public bool isEquiped;
    /// <summary>
    /// 战灵类型
    /// </summary>
    public byte type;
    /// <summary>
    /// 战灵星级
    /// </summary>
    public byte star;
    /// <summary>
    /// 战灵等级
    /// </summary>
    public ushort lv;
    /// <summary>
    /// 战灵经验
    /// </summary>
    public ushort exp;
    /// <summary>
    /// 战灵放生价格
    /// </summary>
    public ushort cost;
    /// <summary>
    /// 战灵基础属性类型
    /// </summary>
    public byte baseType;
    /// <summary>
    /// 战灵基础属性数值
    /// </summary>
    public ushort baseValue;
    /// <summary>
    /// 战灵追加属性类型
    /// </summary>
    public byte[] addType;
    /// <summary>
    /// 战灵追加属性数值
    /// </summary>
    public ushort[] addValue;
    /// <summary>
    /// 套装Id组合
    /// </summary>
    public string suit;

    public string Name
    {
        get
        {
            // Looked up from the table by id on every read; nothing is cached.
            return WarSpiritData.GetInstance.GetItemName(id);
        }
    }

    public ushort GetBaseAttrValue()
    {
        // Each level adds 5% of the base value, then the result is floored: base 100 at lv 3 gives
        // floor(100 * 1.15) = 115. The cast to ushort wraps if the product exceeds 65535.
        return (ushort)Mathf.Floor(baseValue * (1f + 0.05f * lv));
    }
}

/// <summary>
/// 竞价信息
/// </summary>
public class AuctionInfo
{
    public string uuid;
    /// <summary>
    /// 道具类型
    /// </summary>
    public byte type;
    /// <summary>
    /// 道具ID
    /// </summary>
    public ushort Itemid;
    /// <summary>
    /// 初始价格
    /// </summary>
    public uint BasePrice;
    /// <summary>
    /// 当前加价幅比例
    /// </summary>
    public ushort NowMult;
    /// <summary>
    /// 竞价时间
    /// </summary>
    public string Time;
    /// <summary>
    /// 最高价格
    /// </summary>
    public uint MaxPrice;
    /// <summary>
    /// 是否正在竞价
    /// </summary>
    public bool isBiding;
}

/// <summary>
/// 庄园坐骑
/// </summary>
public class HomeHorse
{
    /// <summary>
    /// uuid
    /// </summary>
    public string uuid;
    /// <summary>
    /// ID
    /// </summary>
    public int id;
    /// <summary>
    /// 坐骑模型编号
    /// </summary>
    public byte model;
    /// <summary>
    /// 等级
    /// </summary>
    public ushort level;
    /// <summary>
    /// 经验
    /// </summary>
    public int exp;
    /// <summary>
    /// 灵力
    /// </summary>
    public ushort lingli;
    /// <summary>
    /// 血气
    /// </summary>
    public ushort xueqi;
    /// <summary>
    /// 真气
    /// </summary>
    public ushort zhenqi;
    /// <summary>
    /// 速度
    /// </summary>
    public ushort speed;
    /// <summary>
    /// 防御
    /// </summary>
    public ushort def;
    /// <summary>
    /// 坐骑特技
    /// </summary>
    public List<HorseSkill> skillList = new List<HorseSkill>();
    /// <summary>
    /// 是否使用
    /// </summary>
    public bool isRide;
    /// <summary>
    /// 命中
    /// </summary>
    public ushort horseHit;
    /// <summary>
    /// 闪避
    /// </summary>
    public ushort horseDodge;
    /// <summary>
    /// 暴击
    /// </summary>
    public ushort horseCrit;
    /// <summary>
    /// 坚韧
    /// </summary>
    public ushort horseToughness;
    /// <summary>
    /// 战灵能量强化烙印
    /// </summary>
    public ushort strengthenSeal;
    /// <summary>
    /// 战灵能量抗性烙印
    /// </summary>
    public ushort resistanceSeal;
    /// <summary>
    /// 属性类型
    /// </summary>
    public short horseType;
    /// <summary>
    /// 金坐骑强化等级
    /// </summary>
    public short jinStregthen;
    /// <summary>
    /// 木坐骑强化等级
    /// </summary>
    public short muStrengthen;
    /// <summary>
    /// 水坐骑强化等级
    /// </summary>
    public short shuiStrengthen;
    /// <summary>
    /// 火坐骑强化等级
    /// </summary>
    public short huoStrengthen;
    /// <summary>
    /// 土坐骑强化等级
    /// </summary>
    public short tuStrengthen;
    /// <summary>
    /// 改名
    /// </summary>
    public string name;
    /// <summary>
    /// 星级
    /// </summary>
    public short StarLevel;
}

/// <summary>
/// 宠物特技
/// </summary>
public class PetSkill
{
    public int id;
}

/// <summary>
/// 坐骑技能
/// </summary>
public class HorseSkill
{
    public int id;
    public bool isGet;
    public HorseSkill() { }
    /// <summary>
    /// Convenience constructor; isGet starts false.
    /// </summary>
    public HorseSkill(int id)
    {
        this.id = id;
    }
}


/// <summary>
/// 评分
/// </summary>
public class JudgeRank
{
    public bool isexp = true;
    public bool ispower = true;
    public bool ispet = true;
    public bool isgonde = true;
    public bool isanswer = true;
    public bool isenrgy = true;
    public bool isrefine = true;
    public bool isinlay = true;
    public bool istribute = true;
    public bool ischallenge = true;
    public bool ishome = true;
    public bool islove = true;
    public bool ispetad = true;
}

/// <summary>
/// 等级排行
/// </summary>
public class RankInfo
{
    /// <summary>
    /// 里层构造
    /// </summary>
    /// <param name="rank">合仙排行名次</param>
    /// <param name="name1">合仙鸳鸯名</param>
    /// <param name="name2">合仙情缘人名</param>
    /// <param name="data1">合仙吐出的蜜</param>
    /// <param name="data2">合仙吃掉的蜜</param>
    /// <param name="roleid">合仙角色id</param>
    public RankInfo(int rank, string name1, string name2, int data1, int data2, int roleid)
    {
        // The rank fields are plain auto-properties; nothing here checks ordering or range.
        this.rank = rank;
        this.name1 = name1;
        this.name2 = name2;
        this.data1 = data1;
        this.data2 = data2;
        this.roleid = roleid;
    }
    /// <summary>
    /// 名次
    /// </summary>
    public int rank { get; set; }
    /// <summary>
    /// 合仙鸳鸯名
    /// </summary>
    public string name1 { get; set; }
    /// <summary>
    /// 合仙情缘人名
    /// </summary>
    public string name2 { get; set; }
    /// <summary>
    /// 合仙吐出的蜜
    /// </summary>
    public int data1 { get; set; }
    /// <summary>
    /// 合仙吃掉的蜜
    /// </summary>
    public int data2 { get; set; }
    /// <summary>
    /// 合仙角色id
    /// </summary>
    public int roleid { get; set; }
}


/// <summary>
/// 战斗力排行
/// </summary>
public class PowerRank
{
    public PowerRank(int rank, string name, int level, int power, int roleid)
    {
        this.rank = rank;
        this.name = name;
        this.level = level;
        this.power = power;
        this.roleid = roleid;
    }
    /// <summary>
    /// 名次
    /// </summary>
    public int rank { get; set; }
    /// <summary>
    /// 名字
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// 等级
    /// </summary>
    public int level { get; set; }
    /// <summary>
    /// 战力
    /// </summary>
    public int power { get; set; }
    /// <summary>
    /// roleid
    /// </summary>
    public int roleid { get; set; }
}

/// <summary>
/// 宠物资质排行
/// </summary>
public class PetRank
{
    public PetRank(int rank, string name, string type, int zizhi, int roleid)
    {
        this.rank = rank;
        this.name = name;
        this.type = type;
        this.zizhi = zizhi;
        this.roleid = roleid;
    }
    /// <summary>
    /// 名次
    /// </summary>
    public int rank { get; set; }
    /// <summary>
    /// 名字
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// 类型
    /// </summary>
    public string type { get; set; }
    /// <summary>
    /// 资质值
    /// </summary>
    public int zizhi { get; set; }
    /// <summary>
    /// roleid
    /// </summary>
    public int roleid { get; set; }
}

/// <summary>
/// 道德排行
/// </summary>
public class VirtueRank
{
    public VirtueRank(int rank, string name, int virtues, int roleid)
    {
        this.rank = rank;
        this.name = name;
        this.virtues = virtues;
        this.roleid = roleid;
    }
    /// <summary>
    /// 名次
    /// </summary>
    public int rank { get; set; }
    /// <summary>
    /// 名字
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// 功德
    /// </summary>
    public int virtues { get; set; }
    /// <summary>
    /// roleid
    /// </summary>
    public int roleid { get; set; }
}

/// <summary>
/// 答题排行
/// </summary>
public class AnswerRank
{
    public AnswerRank(int rank, string name, int num, int score, int roleid)
    {
        this.rank = rank;
        this.name = name;
        this.num = num;
        this.score = score;
        this.roleid = roleid;
    }
    /// <summary>
    /// 名次
    /// </summary>
    public int rank { get; set; }
    /// <summary>
    /// 名字
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// 次数
    /// </summary>
    public int num { get; set; }
    /// <summary>
    /// 积分
    /// </summary>
    public int score { get; set; }
    /// <summary>
    /// roleid
    /// </summary>
    public int roleid { get; set; }
}

/// <summary>
/// 炼妖排行
/// </summary>
public class RefineRank
{
    public RefineRank(int rank, string name, int level, int roleid)
    {
        this.rank = rank;
        this.name = name;
        this.level = level;
        this.roleid = roleid;
    }
    /// <summary>
    /// 名次
    /// </summary>
    public int rank { get; set; }
    /// <summary>
    /// 名字
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// 轮数
    /// </summary>
    public int level { get; set; }
    /// <summary>
    /// roleid
    /// </summary>
    public int roleid { get; set; }
}

/// <summary>
/// 斩魔排行
/// </summary>
public class InlayRank
{
    public InlayRank(int rank, string name, int level, int roleid)
    {
        this.rank = rank;
        this.name = name;
        this.level = level;
        this.roleid = roleid;
    }
    /// <summary>
    /// 名次
    /// </summary>
    public int rank { get; set; }
    /// <summary>
    /// 名字
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// 轮数
    /// </summary>
    public int level { get; set; }
    /// <summary>
    /// roleid
    /// </summary>
    public int roleid { get; set; }
}

/// <summary>
/// 功勋排行
/// </summary>
public class TributeRank
{
    public TributeRank(int rank, string name, string gangname, int tribute, int roleid)
    {
        this.rank = rank;
        this.name = name;
        this.Gangname = gangname;
        this.tribute = tribute;
        this.roleid = roleid;
    }
    /// <summary>
    /// 名次
    /// </summary>
    public int rank { get; set; }
    /// <summary>
    /// 名字
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// 帮派
    /// </summary>
    public string Gangname { get; set; }
    /// <summary>
    /// 功勋值
    /// </summary>
    public int tribute { get; set; }
    /// <summary>
    /// roleid
    /// </summary>
    public int roleid { get; set; }
}

/// <summary>
/// 闯塔排行
/// </summary>
public class ChallengeRank
{
    public ChallengeRank(int rank, string name, ushort part, int roleid)
    {
        this.rank = rank;
        this.name = name;
        this.part = part;
        this.roleid = roleid;
    }
    /// <summary>
    /// 名次
    /// </summary>
    public int rank { get; set; }
    /// <summary>
    /// 名字
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// 轮数
    /// </summary>
    public ushort part { get; set; }
    /// <summary>
    /// roleid
    /// </summary>
    public int roleid { get; set; }
}
/// <summary>
/// 庄园星级
/// </summary>
public class HomeRank
{
    public HomeRank(int rank, string name, byte homelevel, int roleid)
    {
        this.rank = rank;
        this.name = name;
        this.homelevel = homelevel;
        this.roleid = roleid;
    }
    /// <summary>
    /// 名次
    /// </summary>
    public int rank { get; set; }
    /// <summary>
    /// 名字
    /// </summary>
    public string name { get; set; }
    /// <summary>
    /// 星级
    /// </summary>
    public byte homelevel { get; set; }
    /// <summary>
    /// roleid
    /// </summary>
    public int roleid { get; set; }
}

/// <summary>
/// 合仙排行
/// </summary>
public class LoveRank
{
    public LoveRank(int rank, string husbandname, string wifename, int honey)
    {
        this.rank = rank;
        this.husbandname = husbandname;
        this.wifename = wifename;
        this.honey = honey;
    }
    /// <summary>
    /// 名次
    /// </summary>
    public int rank { get; set; }
    /// <summary>
    /// 合仙鸳鸯名
    /// </summary>
    public string husbandname { get; set; }
    /// <summary>
    /// 合仙情缘人名
    /// </summary>
    public string wifename { get; set; }
    /// <summary>
    /// 合仙蜜数
    /// </summary>
    public int honey { get; set; }
}

/// <summary>
/// 镇妖塔排行
/// </summary>
public class PetAdRank
{
    public PetAdRank(int rank, string userName, byte bossSchedule, byte totalSchedule)
    {
        this.rank = rank;
        this.userName = userName;
        this.bossSchedule = bossSchedule;
        this.totalSchedule = totalSchedule;
    }
    /// <summary>
    /// 镇妖塔名次
    /// </summary>
    public int rank { get; set; }
    /// <summary>
    /// 镇妖塔名字
    /// </summary>
    public string userName { get; set; }
    /// <summary>
    /// 镇妖塔bossSchedule
    /// </summary>
    public byte bossSchedule { get; set; }
    /// <summary>
    /// 镇妖塔totalSchedule
    /// </summary>
    public byte totalSchedule { get; set; }
}

#region 帮派
/// <summary>
/// 帮派
/// </summary>
public class GangInfo
{
    /// <summary>
    /// 帮派编号
    /// </summary>
    public string id;
    /// <summary>
    /// 帮派名字
    /// </summary>
    public string name;
    /// <summary>
    /// 帮主名称
    /// </summary>
    public string masterName;
    /// <summary>
    /// 帮派等级
    /// </summary>
    public byte level;
    /// <summary>
    /// 资金
    /// </summary>
    public uint money;
    /// <summary>
    /// 今天消耗
    /// </summary>
    public int maintenanceCost;
    /// <summary>
    /// 今天解散次数
    /// </summary>
    public byte disbandNum;
    /// <summary>
    /// 帮派人数
    /// </summary>
    public int nowMemberNum;
    /// <summary>
    /// 帮派宣言
    /// </summary>
    public string notice;
    /// <summary>
    /// 帮派邮件数量
    /// </summary>
    public int sendMailNum;
    /// <summary>
    /// 帮派解散时间
    /// </summary>
    public DateTime disbandGangTime;
    /// <summary>
    /// 一共多少时间
    /// </summary>
    public int TotalTime;

    public GangInfo()
    {
        // Strings start empty rather than null so display code can use them directly.
        name = string.Empty;
        masterName = string.Empty;
        notice = string.Empty;
        // Default DateTime, meaning no disband time is set.
        disbandGangTime = new DateTime();
    }
}

/// <summary>
/// 帮派成员信息
/// </summary>
public class GangMember
{
    /// <summary>
    /// 编号
    /// </summary>
    public int id;
    /// <summary>
    /// 名称
    /// </summary>
    public string name;
    /// <summary>
    /// 职位
    /// </summary>
    public byte job;
    /// <summary>
    /// 等级
    /// </summary>
    public short level;
    /// <summary>
    /// 竞技场官阶(战绩)
    /// </summary>
    public int arenaCup;
    /// <summary>
    /// 现存贡献
    /// </summary>
    public int nowContribution;
    /// <summary>
    /// 周贡献
    /// </summary>
    public int weekContribution;
    /// <summary>
    /// 历史最高值
    /// </summary>
    public uint maxContribution;
    /// <summary>
    /// 是否在线
    /// </summary>
    public uint isOnline;
    /// <summary>
    /// 入帮日期
    /// </summary>
    public DateTime EnterTime;
    /// <summary>
    /// 分享
    /// </summary>
    public bool isShare;

    /// <summary>
    /// Sort key derived from job, used for ordering members rather than for display.
    /// </summary>
    public byte jobOrder
    {
        get
        {
            // Job code 5 is given sort weight 10 so it orders after every other job code; all
            // other codes sort by their own value.
            if (job == 5)
            {
                return 10;
            }
            else
            {
                return job;
            }
        }
    }
}

/// <summary>
/// 帮派建筑
/// </summary>
public class GangBuild
{
    /// <summary>
    /// 编号
    /// </summary>
    public short id;
    /// <summary>
    /// 帮会神殿buff值
    /// </summary>
    public object otherValue;
}

/// <summary>
/// 帮派战数据
/// </summary>
public class GangBattle
{
    /// <summary>
    /// 帮派编号
    /// </summary>
    public string gangID;
    /// <summary>
    /// 帮派名字
    /// </summary>
    public string gangName;
    /// <summary>
    /// 帮派总分
    /// </summary>
    public uint totalScore;
    /// <summary>
    /// 帮派人数
    /// </summary>
    public uint totalNum;
    /// <summary>
    /// 帮派等级
    /// </summary>
    public ushort gangLv;
}

/// <summary>
/// 约战及观战信息
/// </summary>
public class MirrorLvInfo
{
    /// <summary>
    /// 帮派编号
    /// </summary>
    public string gangId;
    /// <summary>
    /// 编号
    /// </summary>
    public byte battleID;
    /// <summary>
    /// 角色名字
    /// </summary>
    public string RoleName;
    /// <summary>
    /// 角色等级
    /// </summary>
    public ushort Rolelv;
    /// <summary>
    /// 职业
    /// </summary>
    public byte job;
    /// <summary>
    /// 战斗次数
    /// </summary>
    public byte times;
    /// <summary>
    /// 连杀次数
    /// </summary>
    public ushort score;
}

/// <summary>
/// 战场战报
/// </summary>
public class GangBattleTable
{
    public ushort aLv;
    public string aName;
    public ushort aScore;
    public ushort bLv;
    public string bName;
    public ushort bScore;
    /// <summary>
    /// 0 未知 1 A帮获胜，2 B帮获胜，3 平局
    /// </summary>
    public byte result;

    public enum Result : byte
    {
        aWin = 1,
        bWin = 2,
        Tie = 3,
    }
}
/// <summary>
/// 帮派灵兽房
/// </summary>
public class GangPracticeRoom
{
    /// <summary>
    /// 开始时间
    /// </summary>
    public DateTime starTime;
    /// <summary>
    /// 修炼经验
    /// </summary>
    public int exp;
    /// <summary>
    /// 宠物UUID
    /// </summary>
    public string petUUID = string.Empty;
}

/// <summary>
/// 帮派活动
/// </summary>
public class GangActivity
{
    /// <summary>
    /// 活动编号
    /// </summary>
    public short id;
    /// <summary>
    /// 开启次数
    /// </summary>
    public byte openNum;
    /// <summary>
    /// 开启时间(大于零时显示活动图标,等于零没开)
    /// </summary>
    public DateTime openTime;
    /// <summary>
    /// 下一次开启时间(大于零代表没开,等于零正在进行)
    /// </summary>
    public DateTime stopTime;
    /// <summary>
    /// 活动时显示的额外值
    /// </summary>
    public object otherValue;

    public GangActivity()
    {
        // Default DateTime stands for the not-opened state described on openTime.
        openTime = new DateTime();
        otherValue = null;
    }
}
/// <summary>
/// 帮派福利
/// </summary>
public class GangWelfare
{
    public short buffID;
    public bool isGetWages;
    public byte ShakeNum;
    public int xianBi2nd;
    public int diamond2nd;
}

/// <summary>
/// 帮派一键申请
/// </summary>
public class GangApply
{
    //角色ID
    public int id;
    //角色名
    public string name;
    //角色等级
    public short level;
    /// <summary>
    /// 门派类型
    /// </summary>
    public byte sectType;
    /// <summary>
    /// 是否男性
    /// </summary>
    public bool isMan;
    /// <summary>
    /// 竞技场官阶(战绩)
    /// </summary>
    public int arenaCup;
    /// <summary>
    /// 申请时间
    /// </summary>
    public DateTime applyTime;

    public GangApply()
    {
        // Name starts empty rather than null, and applyTime starts at the default DateTime until
        // filled in.
        name = string.Empty;
        applyTime = new DateTime();
    }
}
#endregion

#region 竞技场

/// <summary>
/// 比武排行
/// </summary>
public class BiwuInfo
{
    /// <summary>
    /// 比武ID
    /// </summary>
    public int id;
    /// <summary>
    /// 比武名称
    /// </summary>
    public string name;
    /// <summary>
    /// 比武等级
    /// </summary>
    public short level;
    /// <summary>
    /// 比武门派
    /// </summary>
    public byte sect;
    /// <summary>
    /// 比武排名
    /// </summary>
    public byte rank;
    /// <summary>
    /// 比武积分
    /// </summary>
    public ushort score;
    /// <summary>
    /// 比武贡献
    /// </summary>
    public double contri;
}

/// <summary>
/// 世界BOSS单个玩家信息
/// </summary>
public class WorldBossInfo
{
    /// <summary>
    /// 玩家名称
    /// </summary>
    public string name;
    /// <summary>
    /// 排名
    /// </summary>
    public byte rank;
    /// <summary>
    /// 贡献
    /// </summary>
    public double contri;


}

/// <summary>
/// 充值排行
/// </summary>
public class RechargeInfo
{
    /// <summary>
    /// ID
    /// </summary>
    public int id;
    /// <summary>
    /// 名称
    /// </summary>
    public string name;
    /// <summary>
    /// 充值类型(0个人，1帮派)
    /// </summary>
    public byte type;
    /// <summary>
    /// 排名
    /// </summary>
    public byte rank;
    /// <summary>
    /// 充值的数量
    /// </summary>
    public uint num;
}

#endregion

/// <summary>
/// AB 包信息
/// </summary>
public class AssetBundleInfo
{
    /// <summary>
    /// AB包
    /// </summary>
    public AssetBundle m_AssetBundle;
    /// <summary>
    /// 计数器
    /// </summary>
    public int m_ReferencedCount;

    public AssetBundleInfo(AssetBundle assetBundle)
    {
        m_AssetBundle = assetBundle;
        // A new bundle starts with no references; whoever loads it is expected to increment this
        // count.
        m_ReferencedCount = 0;
    }
}
