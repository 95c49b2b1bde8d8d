/*
 * Singleton over the CurrencyReward_JY table. Every getter runs one synchronous query for a single
 * column of the row whose RewardID matches, takes cell [0, 0] from the callback, and either parses
 * it to short or int or returns it as text. Nothing is cached, so each call goes back to the
 * database. The Vary methods combine two getters: a type column decides whether an amount is used
 * as stored or scaled by the current role level in Global.GetInstance.Fairyland.
 */
using UnityEngine;

public class CurrencyRewardData
{
    private static CurrencyRewardData instance;
    public static CurrencyRewardData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new CurrencyRewardData();
            }
            return instance;
        }
    }


    /// <summary>
    /// The callback is the only place data is set. If it never runs, data stays empty and
    /// short.Parse throws FormatException, as it also does for non-numeric text; out-of-range text
    /// throws OverflowException.
    /// </summary>
    public short GetPlayerExpType(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [PlayerExpType] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return short.Parse(data);
    }

    /// <summary>
    /// Type 0 returns PlayerExp as stored, and any other type multiplies it by RoleLv, so PlayerExp
    /// 50 with type 1 at role level 10 gives 500. Each call runs two queries.
    /// </summary>
    public int VaryPlayerExp(short id)
    {
        if (GetPlayerExpType(id) == 0)
        {
            return GetPlayerExp(id);
        }

        // The product uses int arithmetic, so in an unchecked context a large amount times a high
        // level wraps instead of throwing.
        return GetPlayerExp(id) * Global.GetInstance.Fairyland.RoleLv;
    }


    /// <summary>
    /// Base amount before any level scaling; int.Parse accepts a leading sign, so negative stored
    /// values pass through.
    /// </summary>
    public int GetPlayerExp(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [PlayerExp] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return int.Parse(data);
    }


    /// <summary>
    /// Pet experience has its own type column, so the player and pet amounts from one row can scale
    /// differently.
    /// </summary>
    public short GetPetExpType(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [PetExpType] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return short.Parse(data);
    }

    /// <summary>
    /// Same rule as VaryPlayerExp applied to the pet columns: type 0 keeps PetExp, and any other
    /// type multiplies it by the role level, not by a pet level.
    /// </summary>
    public int VaryPetExp(short id)
    {
        if (GetPetExpType(id) == 0)
        {
            return GetPetExp(id);
        }

        return GetPetExp(id) * Global.GetInstance.Fairyland.RoleLv;
    }

    public int GetPetExp(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [PetExp] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return int.Parse(data);
    }

    /// <summary>
    /// Read by VaryResearchtExp, where only 0 means the amount is kept as stored.
    /// </summary>
    public short GetResearchExpType(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ResearchExpType] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return short.Parse(data);
    }

    /// <summary>
    /// ResearchExpType 0 returns ResearchExp unchanged, so 30 stays 30, while type 2 at role level
    /// 4 gives 120.
    /// </summary>
    public int VaryResearchtExp(short id)
    {
        if (GetResearchExpType(id) == 0)
        {
            return GetResearchExp(id);
        }

        return GetResearchExp(id) * Global.GetInstance.Fairyland.RoleLv;
    }

    public int GetResearchExp(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ResearchExp] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return int.Parse(data);
    }

    public short GetMoneyType(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MoneyType] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return short.Parse(data);
    }

    /// <summary>
    /// Money follows the same scheme: MoneyType 0 returns Money as stored, and any other value
    /// scales it by RoleLv.
    /// </summary>
    public int VaryMoney(short id)
    {
        if (GetMoneyType(id) == 0)
        {
            return GetMoney(id);
        }

        return GetMoney(id) * Global.GetInstance.Fairyland.RoleLv;
    }

    /// <summary>
    /// Queries only the Money column; VaryMoney adds a second query for MoneyType before deciding
    /// whether to scale.
    /// </summary>
    public int GetMoney(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Money] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return int.Parse(data);
    }

    /// <summary>
    /// The row holds three fixed reward item slots, each with an item ID, a Pro value and a count,
    /// read by the One, Two and Three getters. Item IDs parse as int, and the other two values
    /// parse as short.
    /// </summary>
    public int GetRewardItemIDOne(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [RewardItemIDOne] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return int.Parse(data);
    }

    /// <summary>
    /// Parsed as short, so a stored value outside -32768 to 32767 makes short.Parse throw
    /// OverflowException.
    /// </summary>
    public short GetOnePro(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [OnePro] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return short.Parse(data);
    }

    public short GetItemOneNumber(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ItemOneNumber] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return short.Parse(data);
    }

    /// <summary>
    /// Slot two mirrors slot one: the ID goes through int.Parse, while TwoPro and ItemTwoNumber go
    /// through short.Parse.
    /// </summary>
    public int GetRewardItemIDTwo(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [RewardItemIDTwo] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return int.Parse(data);
    }

    public short GetTwoPro(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [TwoPro] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return short.Parse(data);
    }

    public short GetItemTwoNumber(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ItemTwoNumber] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return short.Parse(data);
    }

    public int GetRewardItemIDThree(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [RewardItemIDThree] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return int.Parse(data);
    }

    public short GetThreePro(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ThreePro] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return short.Parse(data);
    }

    public short GetItemThreeNumber(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ItemThreeNumber] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return short.Parse(data);
    }

    /// <summary>
    /// ItemCollection comes back unparsed, as whatever text the cell holds; the caller decides how
    /// to read it.
    /// </summary>
    public string GetItemCollection(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ItemCollection] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return data;
    }

    /// <summary>
    /// CollectionPro is read on its own, separately from ItemCollection, and parsed as short.
    /// </summary>
    public short GetCollectionPro(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [CollectionPro] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return short.Parse(data);
    }

    /// <summary>
    /// PetID and MountID go through short.Parse like the other short columns, so each must hold
    /// integer text within range.
    /// </summary>
    public short GetPetID(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [PetID] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return short.Parse(data);
    }


    public short GetMountID(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MountID] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return short.Parse(data);
    }

    /// <summary>
    /// MailTips, like ItemCollection, is returned as raw text, and data stays empty if the callback
    /// never assigns it.
    /// </summary>
    public string GetMailTips(short id)
    {
        string data = string.Empty;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MailTips] FROM CurrencyReward_JY WHERE[RewardID] = {0}", id),
            (dbResult, nRows, nColoms) =>
            {
                //只有一行一列
                data = dbResult[0, 0];
            });

        return data;
    }
}
