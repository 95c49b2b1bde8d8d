/// <summary>
/// Singleton, reachable only through GetInstance because its constructor is private, that reads
/// BuffDataCell records by id and returns display text, the effect type, and the effect, position
/// and sound bytes as strings or numbers.
/// </summary>
public class BuffData
{
    private static BuffData instance;
    public static BuffData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new BuffData();
            }
            return instance;
        }
    }

    private BuffData()
    {
        
    }

    public string GetName(int id, bool forceShowDes = true)
    {
        BuffDataCell cell = GameEnvironment.GetInstance.GetRecord<BuffDataCell>(id);
        // The description is appended as "name: des" when the caller forces it (the default) or
        // the Fairyland setting asks for it, and des is non-empty; pass false to let the setting
        // decide.
        if (forceShowDes || Global.GetInstance.Fairyland.IsShowBuffDes)
        {
            if (!string.IsNullOrEmpty(cell.des))
            {
                return cell.name + ": " + cell.des;
            }
        }

        return cell.name;
    }

    public byte GetEffectType(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<BuffDataCell>(id).type;
    }

    public string GetEffect(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<BuffDataCell>(id).effect.ToString();
    }

    //结合GlobalData获取牌的实际位置
    public ushort GetAddPosition(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<BuffDataCell>(id).effectPos;
    }

    public string GetAddSound(int id)
    {
        return GameEnvironment.GetInstance.GetRecord<BuffDataCell>(id).sound.ToString();
    }
}
