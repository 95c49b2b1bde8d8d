/*
 * Serializable data holders for home shop entries, home bag items, exchange and land entries, and
 * mail headers and bodies. HomeBagInfoItem can be built blank or filled from HomeItemData by item
 * id. The mail classes translate text on assignment: when a setter gets a numeric string, it
 * stores the LanguageData text for that id instead of the raw value. The mail body setter also
 * accepts an id with format arguments.
 */
using System;
using System.Collections.Generic;
//处理物品和完成任务会修改家园的信息

[System.Serializable]
public class HomeShopInfoItem
{
    public int GoodID;//物品ID
    public string ItemUUID;//道具UUID
    public int ItemID;//物品ID
    public int BuyLv;//显示购买的等级
    public int BuyCurrency;//购买物品所需货币的id
    public int MoneyNumber;//购买该物品所需钱币 或 晶晶 的实际个数
    public int ItemNum;//物品数量
    public DateTime expireTime;//到期时间
    public byte CanBuyNum;
};

//背包物品
[System.Serializable]
public class HomeBagInfoItem
{
    public string ItemUUID;//从服务器下发的 道具自定义的UUID
    public int ItemID;//从服务器下发的 道具编号
    public int ItemNum;//从服务器下发的 道具拥有的数量
    public int ItemLimitNum;//从服务器下发的 道具的限制数量
    public int ItemType;//从服务器下发的 道具的类型 HomeItemData.item_type
    public int Currency;//货币种类
    public int MoneyNumber;//需要该种单位消耗个数
    public int Quality;// 品质：用于主动技能需要的背景
    public int AddSpecailValue;

    /// <summary>
    /// Blank item with an empty UUID and every count at zero.
    /// </summary>
    public HomeBagInfoItem()
    {
        ItemUUID = string.Empty;
        ItemID = 0;
        ItemNum = 0;
        ItemLimitNum = 0;
        ItemType = 0;
        Currency = 0;
        MoneyNumber = 0;
        Quality = 0;
        AddSpecailValue = 0;
    }

    /// <summary>
    /// Fills type, currency, price and quality from HomeItemData for the given id. ItemUUID is left
    /// null and ItemNum, ItemLimitNum and AddSpecailValue stay 0, so those must be set after
    /// construction.
    /// </summary>
    public HomeBagInfoItem(int id)
    {
        ItemID = id;
        ItemType = HomeItemData.GetInstance.GetItemType(id);
        Currency = HomeItemData.GetInstance.GetCurrency(id);
        MoneyNumber = HomeItemData.GetInstance.GetMoneyNumber(id);
        Quality = HomeItemData.GetInstance.GetQuality(id);
    }
}

//兑换物品的列表
[System.Serializable]
public class ExchangeInfoItem
{
    public int ExchangeID;
    public int ExchangeType;
    public int ExchangeNumber;
    public int ConsumeNumer;
}

//土地信息
[System.Serializable]
public class LandInfoItem
{
    public int LandID;
    public int Status;
    public int SeedID;
    public int MatureLeftTime;
}

[System.Serializable]
public class MailInfo_Packet
{
    public string EmailUUID;
    public string Title
    {
        get
        {
            return _title;
        }
        // A value that parses as an int, such as "1024", is replaced by LanguageData's text for id
        // 1024; any other text is stored unchanged.
        set
        {
            int nLanguageID;
            if (int.TryParse(value, out nLanguageID))
                _title = LanguageData.GetInstance.GetDes(nLanguageID);
            else
                _title = value;
        }
    }
    private string _title;                 //邮件标题


    public int Status;                 //邮件状态
    public DateTime SendDateTime;      //邮件发送时间
}

[System.Serializable]
public class MailRewardItem_Packet
{
    public int itemId;
    public int itemNum;
}

[System.Serializable]
public class MailContentBase_Packet
{
    public List<MailRewardItem_Packet> itemList;
    public string EmailUUID;
    /// <summary>
    /// Unlike MailInfo_Packet.Title, this Title is a plain field and is not translated.
    /// </summary>
    public string Title;
    public System.DateTime SendDateTime;
    public string Content
    {
        get
        {
            return _content;
        }
        // Three forms are accepted. A bare number is looked up like Title. "id|a,b" looks up the
        // id and fills its placeholders with the comma-split parts ({0}=a, {1}=b). Anything else,
        // including a leading '|' or a non-numeric prefix, is stored unchanged.
        set
        {
            int nLangId;
            if (int.TryParse(value, out nLangId))
                _content = LanguageData.GetInstance.GetDes(nLangId);
            else
            {
                int nStartPos = value.IndexOf('|');
                if (nStartPos > 0)
                {
                    if (int.TryParse(value.Substring(0, nStartPos), out nLangId))
                    {
                        string content = LanguageData.GetInstance.GetDes(nLangId);
                        string[] strings = value.Substring(nStartPos + 1).Split(',');

                        // The looked-up text must not use more placeholders than there are
                        // comma-separated parts, or string.Format throws.
                        _content = string.Format(content, strings);
                    }
                    else
                        _content = value;
                }
                else
                    _content = value;
            }
        }
    }
    private string _content;
    public int Status;
}

[System.Serializable]
public class HomeMailContent_Packet : MailContentBase_Packet
{
    /// <summary>
    /// Adds four int amounts to the base mail content.
    /// </summary>
    public int Currency;
    public int Ingot;
    public int Diamond;
    public int adventureMedal;
}
