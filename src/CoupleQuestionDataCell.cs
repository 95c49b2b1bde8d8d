/*
 * Reads one couple-question record: a byte id, then the Chinese subject and three answers, then
 * the English four. All eight strings are always consumed so the stream stays aligned. The
 * language PlatformAdaptManage reports at load time decides which four are kept, and the id is
 * returned.
 */
using System.IO;

public class CoupleQuestionDataCell : table_csharp_interface
{
    public byte id; //ID
    public string subject; //题目
    public string answer1; //正确答案
    public string answer2; //错误答案1
    public string answer3; //错误答案2

    public uint Load(BinaryReader br)
    {
        id = br.ReadByte();

        string subject_cn = br.ReadString();
        string answer1_cn = br.ReadString();
        string answer2_cn = br.ReadString();
        string answer3_cn = br.ReadString();

        string subject_en = br.ReadString();
        string answer1_en = br.ReadString();
        string answer2_en = br.ReadString();
        string answer3_en = br.ReadString();

        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            subject = subject_en;
            answer1 = answer1_en;
            answer2 = answer2_en;
            answer3 = answer3_en;
        }
        else
        {
            subject = subject_cn;
            answer1 = answer1_cn;
            answer2 = answer2_cn;
            answer3 = answer3_cn;
        }

        return id;
    }
}
