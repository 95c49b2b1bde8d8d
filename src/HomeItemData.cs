/*
 * Static attributes of home items are read from the Item_JY table through the shared QpDBProxy
 * singleton. Ten frequently used columns are loaded once into an in-memory dictionary keyed by
 * item id. Each row is held as a string array indexed by the Col constants. EnsureItemInfoCache
 * builds this dictionary under a lock, and the cached getters read it through GetItemRow. A cached
 * getter falls back to a single-column query for that id when the cache could not be built, lacks
 * the id, or holds a value that does not parse. The remaining getters, including the
 * HomeBuilding_JY name lookup, query the database on every call.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;
using UnityEngine;


//宿舍道具相关数据
public class HomeItemData
{
    /// <summary>
    /// Created on the first access of GetInstance and reused after that.
    /// </summary>
    private static HomeItemData instance;

    /// <summary>
    /// These are slots in each cached row array, not positions in the query result.
    /// LoadItemInfoCache translates result columns into these slots, so both of its select lists
    /// fill the same layout.
    /// </summary>
    private const int ColItemName = 0;      //ItemName
    private const int ColItemNameEn = 1;    //ItemName_En
    private const int ColItemIcon = 2;      //ItemIcon
    private const int ColLabelType = 3;     //LabelType
    private const int ColLapped = 4;        //Lapped
    private const int ColMaxLapped = 5;     //MaxLapped
    private const int ColItemType = 6;      //ItemType
    private const int ColCurrency = 7;      //Currency
    private const int ColMoneyNumber = 8;   //MoneyNumber
    private const int ColQuality = 9;       //Quality
    /// <summary>
    /// Length of every cached row array. It must stay one more than the highest Col index, or a map
    /// entry in LoadItemInfoCache would point past the end of the row.
    /// </summary>
    private const int ColCount = 10;        //总列数

    //缓存: itemId -> 属性字符串数组(索引见Col*)
    private Dictionary<int, string[]> itemInfoCache;
    /// <summary>
    /// Set to true only after a load that succeeded and produced at least one row. While it is
    /// false, every cached getter triggers another load attempt.
    /// </summary>
    private bool itemInfoCacheLoaded = false;

    /// <summary>
    /// Lazily creates the single instance. The constructor is private, so this property is the only
    /// way to obtain one.
    /// </summary>
    public static HomeItemData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new HomeItemData();
            }

            return instance;
        }
    }

    /// <summary>
    /// Private, so instances come only from GetInstance.
    /// </summary>
    private HomeItemData()
    {

    }

    //缓存加载的线程锁: 多线程可能同时触发加载
    private readonly object itemInfoCacheLock = new object();

    /// <summary>
    /// 惰性加载并缓存Item_JY中的所有静态属性(支持多线程调用)
    /// </summary>
    public void EnsureItemInfoCache()
    {
        // Fast path that skips the lock once loading has succeeded. The flag is checked again
        // inside the lock because another thread may have finished loading while this one waited.
        if (itemInfoCacheLoaded)
        {
            return;
        }
        lock (itemInfoCacheLock)
        {
            if (itemInfoCacheLoaded)
            {
                return;
            }
            // The dictionary is kept across the first attempt, so the fallback query writes into
            // the same instance. Entries are assigned by id, so a row loaded twice is simply
            // overwritten.
            if (itemInfoCache == null)
            {
                itemInfoCache = new Dictionary<int, string[]>(1024);
            }
            // The select that includes ItemName_En is tried first. If ExecuteSyncQuery reports
            // failure, the select without that column is tried once.
            bool ok = LoadItemInfoCache(true);
            if (!ok)
            {
                //可能数据表没有 ItemName_En 列, 回退一次
                ok = LoadItemInfoCache(false);
            }
            // An empty table counts as a failure. The cache is dropped to null, so GetItemRow
            // returns null and callers use their direct queries, and the next call tries loading
            // again.
            itemInfoCacheLoaded = ok && itemInfoCache.Count > 0;
            if (!itemInfoCacheLoaded)
            {
                itemInfoCache = null;
            }
        }
    }

    /// <summary>
    /// 查询Item_JY中的所有 道具数据
    /// </summary>
    /// <param name="withEnglishName">是否包含 ItemName_En 列</param>
    /// <returns>是否成功</returns>
    private bool LoadItemInfoCache(bool withEnglishName)
    {
        // map[m] gives the row slot for result column m. Column 0 is ItemId and is parsed
        // separately, so map[0] is never read. With English names, result column 2 goes to slot
        // ColItemNameEn. Without them, result column 2 is ItemIcon and goes to slot ColItemIcon,
        // and slot 1 stays null in every row.
        int[] map = withEnglishName
            ? new int[] { ColItemName, ColItemName, ColItemNameEn, ColItemIcon, ColLabelType, ColLapped, ColMaxLapped, ColItemType, ColCurrency, ColMoneyNumber, ColQuality }
            : new int[] { ColItemName, ColItemName, ColItemIcon, ColLabelType, ColLapped, ColMaxLapped, ColItemType, ColCurrency, ColMoneyNumber, ColQuality };
        string sql = withEnglishName
            ? "SELECT [ItemId],[ItemName],[ItemName_En],[ItemIcon],[LabelType],[Lapped],[MaxLapped],[ItemType],[Currency],[MoneyNumber],[Quality] FROM Item_JY"
            : "SELECT [ItemId],[ItemName],[ItemIcon],[LabelType],[Lapped],[MaxLapped],[ItemType],[Currency],[MoneyNumber],[Quality] FROM Item_JY";
        // Returns whatever ExecuteSyncQuery reports, and EnsureItemInfoCache uses that value to
        // decide whether to retry without the English column. The callback writes straight into
        // itemInfoCache.
        return QpDBProxy.GetInstance.ExecuteSyncQuery(sql, delegate(string[,] dbResult, int nRows, int nColoms)
        {
            for (int i = 0; i < nRows; i++)
            {
                int id;
                // A row whose ItemId does not parse as an int is skipped instead of failing the
                // whole load.
                if (!int.TryParse(dbResult[i, 0], out id))
                {
                    continue;
                }
                //将数据库查询结果映射到统一的索引格式
                string[] row = new string[ColCount];
                // Stops at the shorter of the map and the returned columns, so missing columns
                // leave their slots null. Example: with the eleven-entry map and only ten returned
                // columns, result columns 1 to 9 are copied and ColQuality stays null.
                for (int m = 1; m < map.Length && m < nColoms; m++)
                {
                    row[map[m]] = dbResult[i, m];
                }
                itemInfoCache[id] = row;
            }
        });
    }

    //从缓存取道具的某条属性
    private string[] GetItemRow(int id)
    {
        // Every cached getter passes through here, so the first call to any of them loads the
        // whole table.
        EnsureItemInfoCache();
        string[] row;
        // Null means either the cache is unavailable or it has no entry for this id. Callers treat
        // both cases the same way and query the database.
        return (itemInfoCache != null && itemInfoCache.TryGetValue(id, out row)) ? row : null;
    }

    /// <summary>
    /// 通过Id获取道具的名称
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetItemName(int id)
    {
        // The language is read on every call, so a change to UseEnglish takes effect on the next
        // lookup without reloading the cache, which holds both names.
        bool enOn = PlatformAdaptManage.GetInstance.UseEnglish;
        //货币类物品
        if (id == 22)
        {
            return enOn ? "Immortal Coin" : "仙币";
        }
        if (id == 23)
        {
            return enOn ? "Spirit Stone" : "灵石";
        }
        //常规道具走缓存
        string[] row = GetItemRow(id);
        if (row != null)
        {
            string name = enOn ? row[ColItemNameEn] : row[ColItemName];
            // If the name in the chosen language is null or empty, the other language is used. For
            // example, with UseEnglish on and an empty ItemName_En, the Chinese ItemName is
            // returned. If both names are null, an empty string is returned.
            if (string.IsNullOrEmpty(name))
            {
                name = enOn ? row[ColItemName] : row[ColItemNameEn];
            }
            return name ?? "";
        }
        //缓存加载失败, 回退到直接查询
        string itemName = "";
        // Reached only when the cache has no row for this id. The result stays empty if the
        // callback does not run.
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [{1}] FROM Item_JY WHERE [ItemId] = {0}", id, enOn ? "ItemName_En" : "ItemName"),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                itemName = dbResult[0, 0];
            });
        return itemName;
    }

    /// <summary>
    /// 通过Id获取道具的图标
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetItemIcon(int id)
    {
        //货币类物品
        if (id > 20 && id < 24)
        {
            return id;
        }
        string[] row = GetItemRow(id);
        int icon;
        // A cached icon that is null or not an integer falls through to the direct query. That
        // query uses int.Parse, so a non-numeric value throws instead of yielding 0.
        if (row != null && int.TryParse(row[ColItemIcon], out icon))
        {
            return icon;
        }
        int itemIcon = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ItemIcon] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                itemIcon = int.Parse(dbResult[0, 0]);
            });
        return itemIcon;
    }
    /// <summary>
    /// Descriptions are not cached. Each call queries ItemDec or ItemDec_En according to the
    /// current language.
    /// </summary>
    public string GetItemDec(int id)
    {
        string itemDec = "";
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [{1}] FROM Item_JY WHERE [ItemId] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "ItemDec_En" : "ItemDec"),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                itemDec = dbResult[0, 0];
            });
        return itemDec;
    }

    /// <summary>
    /// 通过Id获取道具的类型
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetItemType(int id)
    {
        string[] row = GetItemRow(id);
        int type;
        // Follows the shared cached pattern: the stored string goes through TryParse, and only a
        // missing row or an unparsable value leads to the direct query. That query returns 0 when
        // no value is delivered.
        if (row != null && int.TryParse(row[ColItemType], out type))
        {
            return type;
        }
        int itemType = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ItemType] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                itemType = int.Parse(dbResult[0, 0]);
            });
        return itemType;
    }
    /// <summary>
    /// 通过Id获取道具的类型标签
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public byte GetItemLabelType(int id)
    {
        string[] row = GetItemRow(id);
        byte type;
        // LabelType must fit a byte (0 to 255) to be taken from the cache. A value such as "300"
        // fails TryParse here, and the direct query's byte.Parse then throws OverflowException.
        if (row != null && byte.TryParse(row[ColLabelType], out type))
        {
            return type;
        }
        byte itemType = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [LabelType] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                itemType = byte.Parse(dbResult[0, 0]);
            });
        return itemType;
    }

    /// <summary>
    /// 通过Id获取道具的品质
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetQuality(int id)
    {
        string[] row = GetItemRow(id);
        int quality;
        if (row != null && int.TryParse(row[ColQuality], out quality))
        {
            return quality;
        }
        int quality1 = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Quality] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                quality1 = int.Parse(dbResult[0, 0]);
            });
        return quality1;
    }


    /// <summary>
    /// 通过Id获取道具是否堆叠
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool GetIsLapped(int id)
    {
        string[] row = GetItemRow(id);
        // Any non-null cached string decides the answer without a query. Here and in the direct
        // query below, a stored Lapped value of "0" yields true and every other value yields
        // false.
        if (row != null && row[ColLapped] != null)
        {
            return row[ColLapped] == "0";
        }
        bool isLapped = false;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Lapped] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                if (dbResult[0, 0] == "0")
                {
                    isLapped = true;
                }
            });
        return isLapped;
    }


    /// <summary>
    /// 通过Id获取出售物品可以获取到的货币类型
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetCurrency(int id)
    {
        string[] row = GetItemRow(id);
        int currency;
        // Currency and MoneyNumber are separate cached slots. An item whose cache row lacks one of
        // them falls back to a query for that column only.
        if (row != null && int.TryParse(row[ColCurrency], out currency))
        {
            return currency;
        }
        int currency1 = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Currency] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                currency1 = int.Parse(dbResult[0, 0]);
            });
        return currency1;
    }

    /// <summary>
    /// 通过Id获取出售物品可以获取到的货币数量
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetMoneyNumber(int id)
    {
        string[] row = GetItemRow(id);
        int money;
        if (row != null && int.TryParse(row[ColMoneyNumber], out money))
        {
            return money;
        }
        int moneyNumber = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MoneyNumber] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                moneyNumber = int.Parse(dbResult[0, 0]);
            });
        return moneyNumber;
    }

    /// <summary>
    /// 通过物品Id获取种植场景的状态模型
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetPlantingStatusModel(int id)
    {
        // This column and all the ones read after it are absent from the cache, so each call
        // issues its own query and parses the first cell.
        int plantingStatusModel = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [PlantingStatusModel] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                plantingStatusModel = int.Parse(dbResult[0, 0]);
            });
        return plantingStatusModel;
    }

    /// <summary>
    /// 通过物品Id获取成熟状态的模型
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetMatureStatusModel(int id)
    {
        int matureStatusModel = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MatureStatusModel] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                matureStatusModel = int.Parse(dbResult[0, 0]);
            });
        return matureStatusModel;
    }

    /// <summary>
    /// 通过物品Id获取使用类型
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public byte GetUseType(int id)
    {
        byte type = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [UseType] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                // byte.Parse throws on a UseType value outside 0 to 255 or one that is not
                // numeric, rather than returning the default.
                type = byte.Parse(dbResult[0, 0]);
            });
        return type;
    }

    /// <summary>
    /// 通过物品Id获取使用等级
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public byte GetUseLv(int id)
    {
        byte level = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [UseLv] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                level = byte.Parse(dbResult[0, 0]);
            });
        return level;
    }
    /// <summary>
    /// 通过Id获取最大堆叠数量
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetMaxLapped(int id)
    {
        string[] row = GetItemRow(id);
        int maxLapped;
        if (row != null && int.TryParse(row[ColMaxLapped], out maxLapped))
        {
            return maxLapped;
        }
        int number = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MaxLapped] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                number = int.Parse(dbResult[0, 0]);
            });
        return number;
    }

    /// <summary>
    /// 根据物品Id获取物品时效分钟数，传0表示永久有效
    /// </summary>
    public ushort GetIntervalMinutes(int id)
    {
        // Parsed as ushort, so durations are limited to 0 to 65535 minutes. Zero is also returned
        // if the query delivers nothing.
        ushort minutes = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [IntervalMinutes] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                minutes = ushort.Parse(dbResult[0, 0]);
            });
        return minutes;
    }


    /// <summary>
    /// 根据物品Id获取是否可批量使用 0:不可 1:可
    /// </summary>
    public byte GetIsBatchUse(int id)
    {
        // Starts at 1, so a query that delivers no value reports batch use as allowed. If a value
        // arrives but does not parse, TryParse overwrites the default with 0.
        byte isBatchUse = 1;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [BatchUse] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                byte.TryParse(dbResult[0, 0], out isBatchUse);
            });
        return isBatchUse;
    }

    ///<summary>
    ///通过道具Id获取是否 可赠送
    /// </summary>
    public bool GetIsGive(int id)
    {
        bool result = false;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [LockWhether] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                // Only a stored LockWhether of "0" yields true. Any other value, or no result at
                // all, yields false.
                if (dbResult[0, 0] == "0")
                {
                    result = true;
                }
            });
        return result;
    }


    /// <summary>
    /// 根据物品Id获取对应小游戏中出现的Idview
    /// </summary>
    public int GetSkillId(int id)
    {
        int result = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [SkillId] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = int.Parse(dbResult[0, 0]);
            });
        return result;
    }

    /// <summary>
    /// 根据物品Id获取对应藏宝图寻宝中出现的家园挖宝地图
    /// </summary>
    public byte GetTreasuresMap(int id)
    {
        byte result = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [TreasuresPosition] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = byte.Parse(dbResult[0, 0]);
            });
        return result;
    }

    /// <summary>
    /// 根据建筑Id获取建筑的名称
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetBuildingName(byte id)
    {
        string result = "";
        // Reads HomeBuilding_JY by building id instead of Item_JY, and picks Name_En or Name by
        // the current language.
        QpDBProxy.GetInstance.ExecuteSyncQuery(
            string.Format("SELECT [{1}] FROM HomeBuilding_JY WHERE [Id] = {0}", id, PlatformAdaptManage.GetInstance.UseEnglish ? "Name_En" : "Name"),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = dbResult[0, 0];
            });
        return result;
    }

    public int GetItemPrice(int id)
    {
        int price = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ItemPrice] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                price = int.Parse(dbResult[0, 0]);
            });
        return price;
    }

    public int GetItemPriceLimit(int id)
    {
        int result = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [PriceLimit] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                result = int.Parse(dbResult[0, 0]);
            });
        return result;
    }

    /// <summary>
    /// The whole EffectValue column is read as an int. No unit or scaling is applied here.
    /// </summary>
    public int GetEffectValue(int id)
    {
        int value = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [EffectValue] FROM Item_JY WHERE [ItemId] = {0}", id),
            delegate (string[,] dbResult, int nRows, int nColoms)
            {
                value = int.Parse(dbResult[0, 0]);
            });
        return value;
    }

}
