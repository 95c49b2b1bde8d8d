/// <summary>
/// 封魔洞 （查询活动名称）
/// </summary>
public class GuildFengMoDongDataCell : table_csharp_interface
{
    public byte id;             //配置表中的id
    public string name;         //活动名称

    public uint Load(System.IO.BinaryReader br)
    {
        // Fields are read in stored order: a byte id, then name_cn, then name_en. Changing this
        // order misreads every later field.
        id = br.ReadByte();
        string name_cn = br.ReadString();
        string name_en = br.ReadString();

        // Both strings are read so the reader moves past each one, but only the one chosen by
        // UseEnglish is kept.
        name = PlatformAdaptManage.GetInstance.UseEnglish ? name_en : name_cn;

        return id;  //和配置表中的id配套
    }

}
public class GuildFengMoDongData
{
    private static GuildFengMoDongData instance;
    public static GuildFengMoDongData GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new GuildFengMoDongData();
            }
            return instance;
        }
    }

    /// <summary>
    /// getName
    /// </summary>
    public string GetName(short id)
    {
        // Takes the record from GameEnvironment.GetRecord instead of a QpDBProxy query, keyed by
        // the id that Load returned.
        return GameEnvironment.GetInstance.GetRecord<GuildFengMoDongDataCell>(id).name;
    }
}
