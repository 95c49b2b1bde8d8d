/*
 * Looks up single attributes of a Player_JY row by its ID, with one database query per attribute.
 * GetInstance hands out one lazily created object, and the private constructor keeps other code
 * from making more. Each getter formats a SELECT for one column and passes a callback to
 * QpDBProxy.GetInstance.ExecuteSyncQuery. The callback copies the first result cell into a local,
 * which the getter then returns. Numeric columns go through int.Parse and the name is returned as
 * text, so reading several attributes of the same ID costs one query each.
 */
using UnityEngine;

public class RoleAttributeData {

    /// <summary>
    /// Stays null until GetInstance is first read.
    /// </summary>
    private static RoleAttributeData instance;
    /// <summary>
    /// Creates the object on first access and returns that same object on every later read.
    /// </summary>
    public static RoleAttributeData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new RoleAttributeData();
            }
            return instance;
        }
    }

    /// <summary>
    /// Private, so GetInstance is the only way to get an object of this class.
    /// </summary>
    private RoleAttributeData(){ }

    /// <summary>
    /// Returns the Name cell of the matching row as text. If the callback has not run by the time
    /// ExecuteSyncQuery returns, the caller gets the empty string set beforehand.
    /// </summary>
    public string GetRoleName(int id)
    {
        string roleName = "";
        // The return below sees the value assigned inside the lambda only because the query call
        // runs before it. Moving the return or reading roleName elsewhere would give the initial
        // value.
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Name] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            // Reads only row 0, column 0, and nRows and nColoms are not consulted. When several
            // rows match, the first one in the result wins.
            roleName = dbResult[0, 0];
        });
        return roleName;
    }

    /// <summary>
    /// Follows the same pattern as GetRoleName, but parses the Lv cell as an int and returns 0 if
    /// the callback does not run. int.Parse throws FormatException for empty or non-numeric text
    /// and OverflowException outside the int range.
    /// </summary>
    public int GetRoleGrade(int id)
    {
        int roleGrade = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Lv] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            // A cell of "12" yields 12, while "12.5" throws, because int.Parse with default styles
            // accepts no decimal point.
            roleGrade = int.Parse(dbResult[0, 0]);
        });
        return roleGrade;
    }

    public int GetRoleExperience(int id)
    {
        int roleExperience = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Exp] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleExperience = int.Parse(dbResult[0, 0]);
        });
        return roleExperience;
    }

    /// <summary>
    /// Returns the School cell as a plain integer; mapping it to anything else is up to the caller.
    /// </summary>
    public int GetRoleSchoolId(int id)
    {
        int roleSchoolId = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [School] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleSchoolId = int.Parse(dbResult[0, 0]);
        });
        return roleSchoolId;
    }
    /// <summary>
    /// Returns the stored Gender code unchanged, with no range check, so any integer the cell holds
    /// comes back as is.
    /// </summary>
    public int GetRoleGender(int id)
    {
        int roleGender = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Gender] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleGender = int.Parse(dbResult[0, 0]);
        });
        return roleGender;
    }

    public int GetRoleIcon(int id)
    {
        int roleIcon = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Icon] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleIcon = int.Parse(dbResult[0, 0]);
        });
        return roleIcon;
    }

    public int GetRoleHurt(int id)
    {
        int roleHurt = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Hurt] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleHurt = int.Parse(dbResult[0, 0]);
        });
        return roleHurt;
    }

    /// <summary>
    /// HP, MP, Speed, Attack and Defense below differ only in the column they read, and each issues
    /// its own query.
    /// </summary>
    public int GetRoleHP(int id)
    {
        int roleHP = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [HP] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleHP = int.Parse(dbResult[0, 0]);
        });
        return roleHP;
    }

    public int GetRoleMP(int id)
    {
        int roleMP = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MP] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleMP = int.Parse(dbResult[0, 0]);
        });
        return roleMP;
    }

    public int GetRoleSpeed(int id)
    {
        int roleSpeed = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Speed] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleSpeed = int.Parse(dbResult[0, 0]);
        });
        return roleSpeed;
    }

    public int GetRoleAttack(int id)
    {
        int roleAttack = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Attack] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleAttack = int.Parse(dbResult[0, 0]);
        });
        return roleAttack;
    }

    public int GetRoleDefense(int id)
    {
        int roleDefense = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [Defense] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleDefense = int.Parse(dbResult[0, 0]);
        });
        return roleDefense;
    }

    /// <summary>
    /// The five Strengthen getters (Jin, Mu, Shui, Huo, Tu) share one pattern and differ only in
    /// the column name inside the SELECT text.
    /// </summary>
    public int GetRoleJinStrengthen(int id)
    {
        int roleJinStrengthen = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [JinStrengthen] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleJinStrengthen = int.Parse(dbResult[0, 0]);
        });
        return roleJinStrengthen;
    }

    public int GetRoleMuStrengthen(int id)
    {
        int roleMuStrengthen = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MuStrengthen] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleMuStrengthen = int.Parse(dbResult[0, 0]);
        });
        return roleMuStrengthen;
    }

    public int GetRoleShuiStrengthen(int id)
    {
        int roleShuiStrengthen = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ShuiStrengthen] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleShuiStrengthen = int.Parse(dbResult[0, 0]);
        });
        return roleShuiStrengthen;
    }

    public int GetRoleHuoStrengthen(int id)
    {
        int roleHuoStrengthen = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [HuoStrengthen] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleHuoStrengthen = int.Parse(dbResult[0, 0]);
        });
        return roleHuoStrengthen;
    }

    public int GetRoleTuStrengthen(int id)
    {
        int roleTuStrengthen = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [TuStrengthen] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleTuStrengthen = int.Parse(dbResult[0, 0]);
        });
        return roleTuStrengthen;
    }

    /// <summary>
    /// The Resistance getters repeat the same pattern for their five columns.
    /// </summary>
    public int GetRoleJinResistance(int id)
    {
        int roleJinResistance = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [JinResistance] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleJinResistance = int.Parse(dbResult[0, 0]);
        });
        return roleJinResistance;
    }

    public int GetRoleMuResistance(int id)
    {
        int roleMuResistance = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [MuResistance] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleMuResistance = int.Parse(dbResult[0, 0]);
        });
        return roleMuResistance;
    }

    public int GetRoleShuiResistance(int id)
    {
        int roleShuiResistance = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [ShuiResistance] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleShuiResistance = int.Parse(dbResult[0, 0]);
        });
        return roleShuiResistance;
    }

    public int GetRoleHuoResistance(int id)
    {
        int roleHuoResistance = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [HuoResistance] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleHuoResistance = int.Parse(dbResult[0, 0]);
        });
        return roleHuoResistance;
    }

    /// <summary>
    /// As with every int getter here, a stored 0 and a callback that never assigned both return 0,
    /// so the caller cannot tell them apart.
    /// </summary>
    public int GetRoleTuResistance(int id)
    {
        int roleTuResistance = 0;
        QpDBProxy.GetInstance.ExecuteSyncQuery(string.Format("SELECT [TuResistance] FROM Player_JY WHERE [ID] = {0}", id), (string[,] dbResult, int nRows, int nColoms) =>
        {
            roleTuResistance = int.Parse(dbResult[0, 0]);
        });
        return roleTuResistance;
    }
}
