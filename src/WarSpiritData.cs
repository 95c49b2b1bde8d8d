/*
 * Reads war spirit item data from the WarSpirit_JY table and builds the text shown for a war
 * spirit in English or Chinese. Single-column getters each run one synchronous QpDBProxy query by
 * id and parse the first cell. GetDec formats an owned WarSpirit object from its own fields plus
 * the player's level and suit state, while GetWikiDec builds similar lines for a table id from the
 * getters alone. Both go through shared formatters that map star, type and attribute codes to
 * names and scale attribute values by level.
 */
using System;
using System.Collections.Generic;

public class WarSpiritData
{

    /// <summary>
    /// Created on first access to GetInstance and reused afterwards.
    /// </summary>
    private static WarSpiritData instance;

    public static WarSpiritData GetInstance
    {
        get
        {
            if (instance == null)
                instance = new WarSpiritData();
            return instance;
        }
    }

    public string GetItemName(int id)
    {
        string itemName = "";
        // Argument 1 selects Name_En or Name and argument 0 is the id; if the callback never sets
        // the local, its initial value is returned.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [{1}] FROM WarSpirit_JY WHERE[ID] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish?"Name_En":"Name"), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        return itemName;
    }

    public byte GetItemStar(int id)
    {
        string itemName = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Star] FROM WarSpirit_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        // The Star cell must hold a number from 0 to 255 or byte.Parse throws; ToItemStar names
        // codes 1 through 4.
        return byte.Parse(itemName);
    }

    public byte GetItemType(int id)
    {
        string itemName = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Type] FROM WarSpirit_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        // The Type code read here is what ToItemType turns into an element name.
        return byte.Parse(itemName);
    }

    public ushort GetItemCost(int id)
    {
        string itemName = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Cost] FROM WarSpirit_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        // Cost is parsed as ushort, so the cell must hold 0 to 65535.
        return ushort.Parse(itemName);
    }

    public byte GetItemBaseType(int id)
    {
        string itemName = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [BaseType] FROM WarSpirit_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        // BaseType is an attribute code as read by ToAtrrName and ToAtrrValue.
        return byte.Parse(itemName);
    }

    public ushort GetItemBaseValue(int id)
    {
        string itemName = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [BaseValue] FROM WarSpirit_JY WHERE [ID] = {0}", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        return ushort.Parse(itemName);
    }

    public byte GetItemAddType1(int id)
    {
        string itemName = string.Empty;
        // The four AddType/AddValue column pairs hold the extra attributes; GetItemAddAttrDec
        // reads them in slot order.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT[AddType1] FROM WarSpirit_JY WHERE[ID] = {0} ", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        return byte.Parse(itemName);
    }

    public ushort GetItemAddValue1(int id)
    {
        string itemName = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT[AddValue1] FROM WarSpirit_JY WHERE[ID] = {0} ", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        return ushort.Parse(itemName);
    }

    public byte GetItemAddType2(int id)
    {
        string itemName = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT[AddType2] FROM WarSpirit_JY WHERE[ID] = {0} ", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        return byte.Parse(itemName);
    }

    public ushort GetItemAddValue2(int id)
    {
        string itemName = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT[AddValue2] FROM WarSpirit_JY WHERE[ID] = {0} ", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        return ushort.Parse(itemName);
    }

    public byte GetItemAddType3(int id)
    {
        string itemName = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT[AddType3] FROM WarSpirit_JY WHERE[ID] = {0} ", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        return byte.Parse(itemName);
    }

    public ushort GetItemAddValue3(int id)
    {
        string itemName = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT[AddValue3] FROM WarSpirit_JY WHERE[ID] = {0} ", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        return ushort.Parse(itemName);
    }

    public byte GetItemAddType4(int id)
    {
        string itemName = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT[AddType4] FROM WarSpirit_JY WHERE[ID] = {0} ", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        return byte.Parse(itemName);
    }

    public ushort GetItemAddValue4(int id)
    {
        string itemName = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT[AddValue4] FROM WarSpirit_JY WHERE[ID] = {0} ", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        return ushort.Parse(itemName);
    }

    public string GetItemSuit(int id)
    {
        string itemName = string.Empty;
        // Suit is returned as raw text; GetWikiDec splits it on newlines.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT[Suit] FROM WarSpirit_JY WHERE[ID] = {0} ", id), delegate (string[,] dbResult, int nRows, int nColoms)
        {
            itemName = dbResult[0, 0];
        });
        return itemName;
    }

    public string GetShortDec(WarSpirit ws)
    {
        // English joins the parts with ", " and spaces; the Chinese line uses a full-width comma
        // and no spaces.
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            return ws.Name + ", " + ToItemStar(ws.star) + " " + ToItemType(ws.type) + " War Spirit, Level: " + ws.lv.ToString();
        }
        return ws.Name + "，" + ToItemStar(ws.star) + ToItemType(ws.type) + "战灵，等级:" + ws.lv.ToString();
    }

    public string[] GetDec(WarSpirit ws, bool isEquided = false)
    {
        // A null spirit gives an empty array, not null.
        if (ws == null)
            return new string[0];

        List<string> decList = new List<string>();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            decList.Add(ws.Name + ", " + ToItemStar(ws.star) + " " + ToItemType(ws.type) + " War Spirit");
            // The level cap comes from the player's role level as floor((RoleLv - 45) * 0.1) * 10.
            // Example: RoleLv 67 gives floor(2.2) * 10 = 20; a role level under 45 gives a
            // negative cap.
            double maxLv = Math.Floor((Global.GetInstance.Fairyland.RoleLv - 45) * 0.1) * 10d;
            decList.Add("Level: " + ws.lv.ToString() + ", upper limit: " + maxLv.ToString());
            // The exp ceiling comes from PlayerLevelData for the spirit's current level.
            decList.Add("EXP:" + ws.exp.ToString() + " / " + PlayerLevelData.GetInstance.GetWarSpiritExpMax(ws.lv).ToString());
            decList.Add("Occupation control degree: " + ws.cost.ToString());
            // The base attribute is scaled by the spirit's level, while the additional attributes
            // below always pass level 1, which shows their unscaled value.
            decList.Add("Basic Attributes: " + ToValueDec(ws.baseType, ws.baseValue, ws.lv));
            string addDec = "Additional attributes: ";
            // addValue is indexed with the same i, so it must have at least as many entries as
            // addType; every entry, including the last, is followed by ", ".
            for (int i = 0; i < ws.addType.Length; ++i)
            {
                addDec = addDec + ToValueDec(ws.addType[i], ws.addValue[i], 1) + ", ";
            }
            decList.Add(addDec);

            string suitDec = "";
            // The suit field is a ';'-separated id list; each piece must parse as an int or
            // int.Parse throws.
            string[] suitIds = ws.suit.Split(';');
            WarSpiritSuitData suitData = WarSpiritSuitData.GetInstance;
            foreach (string suitId in suitIds)
            {
                int id = int.Parse(suitId);
                // An id of 0 marks no suit and adds a "None" text without a newline.
                if (id == 0)
                {
                    suitDec += "Combination: None";
                }
                else
                {
                    // ToSuit receives a single id here, so it yields that one suit's name,
                    // followed by the suit description.
                    suitDec = suitDec + ToSuit(suitId) + ": " + suitData.GetItemDec(id);
                    suitData.GetSuitAttrType(id);
                    if (isEquided)
                    {
                        // Activation status is only shown for an equipped spirit and comes from
                        // the player's Fairyland state.
                        suitDec += Global.GetInstance.Fairyland.WS_isSuitAtive(id) ? ", Activated" : ", Not activated";
                    }
                    suitDec += "\n";
                }
            }
            decList.Add(suitDec);
        }
        else
        {
            // The Chinese branch mirrors the English one line for line, so a layout change must be
            // made in both.
            decList.Add(ws.Name + "，" + ToItemStar(ws.star) + ToItemType(ws.type) + "战灵");
            double maxLv = Math.Floor((Global.GetInstance.Fairyland.RoleLv - 45) * 0.1) * 10d;
            decList.Add("等级:" + ws.lv.ToString() + ",上限:" + maxLv.ToString());
            decList.Add("经验:" + ws.exp.ToString() + "/" + PlayerLevelData.GetInstance.GetWarSpiritExpMax(ws.lv).ToString());
            decList.Add("占用统御度:" + ws.cost.ToString());
            decList.Add("基础属性:" + ToValueDec(ws.baseType, ws.baseValue, ws.lv));
            string addDec = "附加属性:";
            for (int i = 0; i < ws.addType.Length; ++i)
            {
                // Additional attributes are separated by a single space here instead of ", ".
                addDec = addDec + ToValueDec(ws.addType[i], ws.addValue[i], 1) + " ";
            }
            decList.Add(addDec);

            string suitDec = "";
            string[] suitIds = ws.suit.Split(';');
            WarSpiritSuitData suitData = WarSpiritSuitData.GetInstance;
            foreach (string suitId in suitIds)
            {
                int id = int.Parse(suitId);
                if (id == 0)
                {
                    suitDec += "组合:无";
                }
                else
                {
                    suitDec = suitDec + ToSuit(suitId) + ":" + suitData.GetItemDec(id);
                    suitData.GetSuitAttrType(id);
                    if (isEquided)
                    {
                        suitDec += Global.GetInstance.Fairyland.WS_isSuitAtive(id) ? "  已激活" : "  未激活";
                    }
                    suitDec += "\n";
                }
            }
            decList.Add(suitDec);
        }
        return decList.ToArray();
    }

    public string[] GetWikiDec(ushort id)
    {
        List<string> decList = new List<string>();
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            // Every value here comes from a fresh query on the table, so one call runs many
            // synchronous queries for the same id.
            decList.Add(GetItemName(id) + ", " + ToItemStar(GetItemStar(id)) + " " + ToItemType(GetItemType(id)) + " War Spirit");
            decList.Add("Occupation control degree: " + GetItemCost(id).ToString());
            // Level 1 is passed, so the base value is shown unscaled.
            decList.Add("Basic Attributes: " + ToValueDec(GetItemBaseType(id), GetItemBaseValue(id), 1));
            decList.Add("Additional attributes: " + GetItemAddAttrDec(id));
            string suitDec = "";
            // Unlike GetDec, suit ids are split on newlines, and pieces that do not parse as
            // integers are skipped instead of throwing.
            string[] suitIds = GetItemSuit(id).Split('\n');
            for (int i = 0; i < suitIds.Length; ++i)
            {
                int suitId = 0;
                if (int.TryParse(suitIds[i], out suitId))
                {
                    // A 0 adds the "None" text; any other id appends the suit name and
                    // description, with no separator between suits.
                    if (suitId == 0)
                        suitDec += "Combination: None";
                    else
                        suitDec = suitDec + WarSpiritSuitData.GetInstance.GetItemName(suitId) + ": " + WarSpiritSuitData.GetInstance.GetItemDec(suitId);
                }
            }
            decList.Add(suitDec);
        }
        else
        {
            decList.Add(GetItemName(id) + "，" + ToItemStar(GetItemStar(id)) + ToItemType(GetItemType(id)) + "战灵");
            decList.Add("占用统御度：" + GetItemCost(id).ToString());
            decList.Add("基础属性：" + ToValueDec(GetItemBaseType(id), GetItemBaseValue(id), 1));
            decList.Add("附加属性：" + GetItemAddAttrDec(id));
            string suitDec = "";
            // Same suit parsing as the English branch.
            string[] suitIds = GetItemSuit(id).Split('\n');
            for (int i = 0; i < suitIds.Length; ++i)
            {
                int suitId = 0;
                if (int.TryParse(suitIds[i], out suitId))
                {
                    if (suitId == 0)
                        suitDec += "组合:无";
                    else
                        suitDec = suitDec + WarSpiritSuitData.GetInstance.GetItemName(suitId) + "：" + WarSpiritSuitData.GetInstance.GetItemDec(suitId);
                }
            }
            decList.Add(suitDec);
        }
        return decList.ToArray();
    }

    /// <summary>
    /// Returns the additional attributes in slot order, stopping at the first slot whose type is 0,
    /// so later slots are not queried. Example: types 2, 5, 0, 3 give only the first two entries,
    /// concatenated with no separator; a first type of 0 returns the empty starting text.
    /// </summary>
    private string GetItemAddAttrDec(ushort id)
    {
        string dec = "";
        byte type1 = GetItemAddType1(id);
        if (type1 == 0)
            return dec;
        dec += ToValueDec(type1, GetItemAddValue1(id), 1);

        byte type2 = GetItemAddType2(id);
        if (type2 == 0)
            return dec;
        dec += ToValueDec(type2, GetItemAddValue2(id), 1);

        byte type3 = GetItemAddType3(id);
        if (type3 == 0)
            return dec;
        dec += ToValueDec(type3, GetItemAddValue3(id), 1);

        byte type4 = GetItemAddType4(id);
        if (type4 == 0)
            return dec;
        dec += ToValueDec(type4, GetItemAddValue4(id), 1);
        return dec;
    }

    /// <summary>
    /// Star codes 1 to 4 map to grades C, B, A and S; any other value gives an empty string in both
    /// languages.
    /// </summary>
    public string ToItemStar(byte star)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            switch (star)
            {
                case 1: return "C-grade";
                case 2: return "B-grade";
                case 3: return "A-grade";
                case 4: return "S-grade";
                default: return "";
            }
        }
        switch (star)
        {
            case 1: return "C品";
            case 2: return "B品";
            case 3: return "A品";
            case 4: return "S品";
        }
        return "";
    }

    /// <summary>
    /// lv is decremented before scaling so that level 1 means no level bonus; for example lv 3
    /// passes 2 to ToAtrrValue. A lv of 0 wraps to 65535, since ushort decrement is unchecked by
    /// default.
    /// </summary>
    public string ToValueDec(byte type, ushort value, ushort lv = 1)
    {
        // The result is the attribute name, a "+", then the scaled value, e.g. "Attack+240".
        string dec = ToAtrrName(type) + "+";
        lv--;
        return dec + ToAtrrValue(type, value, lv);
    }

    /// <summary>
    /// Codes 1 to 25 have names and any other code returns an empty string; ToAtrrValue shows codes
    /// 5 to 12 of this table as percentages.
    /// </summary>
    public string ToAtrrName(byte type)
    {
        string name = "";
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            switch (type)
            {
                case 1: name = "Mana"; break;
                case 2: name = "Attack"; break;
                case 3: name = "Defense"; break;
                case 4: name = "Speed"; break;
                case 5: name = "Accuracy"; break;
                case 6: name = "Evasion"; break;
                case 7: name = "Critical"; break;
                case 8: name = "Tenacity"; break;
                case 9: name = "Recovery Effect"; break;
                case 10: name = "Treated"; break;
                case 11: name = "Seal"; break;
                case 12: name = "Seal Resistance"; break;
                case 13: name = "Metal Enhancement"; break;
                case 14: name = "Metal Resistance"; break;
                case 15: name = "Wood Enhancement"; break;
                case 16: name = "Wood Resistance"; break;
                case 17: name = "Water Enhancement"; break;
                case 18: name = "Water Resistance"; break;
                case 19: name = "Fire Enhancement"; break;
                case 20: name = "Fire Resistance"; break;
                case 21: name = "Earth Enhancement"; break;
                case 22: name = "Earth Resistance"; break;
                case 23: name = "HP"; break;
                case 24: name = "MP"; break;
                case 25: name = "Boldness"; break;
                default: return "";
            }
            return name;
        }
        // The Chinese names follow the same code order as the English table above.
        switch (type)
        {
            case 1: name = "灵力"; break;
            case 2: name = "攻击"; break;
            case 3: name = "防御"; break;
            case 4: name = "速度"; break;
            case 5: name = "命中"; break;
            case 6: name = "闪避"; break;
            case 7: name = "暴击"; break;
            case 8: name = "韧性"; break;
            case 9: name = "治疗"; break;
            case 10: name = "被治疗"; break;
            case 11: name = "封印"; break;
            case 12: name = "抗封印"; break;
            case 13: name = "金强"; break;
            case 14: name = "金抗"; break;
            case 15: name = "木强"; break;
            case 16: name = "木抗"; break;
            case 17: name = "水强"; break;
            case 18: name = "水抗"; break;
            case 19: name = "火强"; break;
            case 20: name = "火抗"; break;
            case 21: name = "土强"; break;
            case 22: name = "土抗"; break;
            case 23: name = "血气"; break;
            case 24: name = "真气"; break;
            case 25: name = "气魄"; break;
            default: return "";
        }
        return name;
    }

    /// <summary>
    /// Callers pass the spirit's Type code here; codes 1 to 6 map to elements and anything else to
    /// an empty string.
    /// </summary>
    public string ToItemType(byte baseType)
    {
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            switch (baseType)
            {
                case 1: return "Fire";
                case 2: return "Water";
                case 3: return "Wind";
                case 4: return "Thunder";
                case 5: return "Earth";
                case 6: return "Cloud";
                default: return "";
            }
        }
        switch (baseType)
        {
            case 1: return "火";
            case 2: return "水";
            case 3: return "风";
            case 4: return "雷";
            case 5: return "土";
            case 6: return "云";
            default: return "";
        }
    }

    /// <summary>
    /// Turns a ';'-separated suit id list into names joined by ", " in English or "、" in Chinese.
    /// Example: "3;5" gives the names of suits 3 and 5 with one separator; a "0" entry adds no
    /// name, but its separator is still written.
    /// </summary>
    private string ToSuit(string suit)
    {
        string separator = PlatformAdaptManage.GetInstance.UseEnglish ? ", " : "、";
        string[] suitIds = suit.Split(';');
        string suitNames = "";
        bool isFirst = true;
        foreach (string suitId in suitIds)
        {
            // The first entry gets no leading separator; every later entry is preceded by one.
            if (isFirst)
                isFirst = !isFirst;
            else
                suitNames += separator;

            if (suitId != "0")
                suitNames += WarSpiritSuitData.GetInstance.GetItemName(int.Parse(suitId));
        }
        return suitNames;
    }

    /// <summary>
    /// Codes 5 to 12 are shown as percentages with an extra factor of 0.1; other codes show whole
    /// numbers, and each level adds 10% of the base. Examples: code 2, base 200, lv 2 gives
    /// floor(1.2 * 200) = 240; code 5, base 50, lv 0 gives floor(50 * 0.1) = 5, shown as "5%".
    /// Results are floored after float arithmetic.
    /// </summary>
    internal string ToAtrrValue(byte baseType, ushort baseValue, int lv)
    {
        if (baseType > 4 && baseType < 13)
        {
            return Math.Floor((double)((1f + lv * 0.1f) * baseValue * 0.1f)).ToString() + "%";
        }
        return Math.Floor((double)((1f + lv * 0.1f) * baseValue)).ToString();
    }

    /// <summary>
    /// Gives only the level bonus part of ToAtrrValue, without the 1 + term, using the same
    /// percentage rule. Example: code 2, base 200, lv 1 gives floor(0.1 * 200) = 20.
    /// </summary>
    internal string ToUpLvAtrrValue(byte baseType, ushort baseValue, int lv)
    {
        if (baseType > 4 && baseType < 13)
        {
            return Math.Floor((double)(lv * 0.1f * baseValue * 0.1f)).ToString() + "%";
        }
        return Math.Floor((double)(lv * 0.1f * baseValue)).ToString();
    }
}
