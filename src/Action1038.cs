/*
 * Sends an empty binary body with no callback and decodes nothing. GetResponseData always returns
 * null, so callers must not expect a result object.
 */
using System.IO;

//上传硬件信息
public class Action1038 : GameAction
{
    public Action1038() : base(1038)
    {

    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, (BinaryWriter bw) =>
        {
        });
    }

    protected override void DecodePackage(NetReader reader)
    {
    }

    public override ActionResult GetResponseData()
    {
        return null;
    }
}
