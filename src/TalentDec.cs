

/// <summary>
/// Forwards talent responses to the Skill layer through GetSkillLayer, which returns null when that
/// scene is not open. In that case the response is dropped and nothing is stored. The byte fields
/// are unboxed before the layer check, so a field boxed as another type throws even when no layer
/// is open.
/// </summary>
public class TalentDec
{
    private static SkillLayer GetSkillLayer()
    {
        SkillLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<SkillLayer>("Skill");
        return layer;
    }

    public static void OnGetList(ActionResult actionResult)
    {
        byte TalentIdArr1 = (byte)actionResult["Talent1"];
        byte TalentIdArr1New = (byte)actionResult["Talent1New"];
        byte TalentIdArr2 = (byte)actionResult["Talent2"];
        byte TalentIdArr2New = (byte)actionResult["Talent2New"];

        SkillLayer layer = GetSkillLayer();
        if (null != layer)
        {
            // Both talent arrays are read only when the layer exists, unlike the four bytes above.
            byte[] ActiveTalentId = (byte[])actionResult["ActiveTalentId"];
            byte[] TalentIdArr = (byte[])actionResult["TalentIdArr"];
            layer.SetMyTalentList(TalentIdArr, ActiveTalentId, TalentIdArr1, TalentIdArr1New, TalentIdArr2, TalentIdArr2New);
        }
    }

    public static void OnLearn(ActionResult actionResult)
    {
        byte TalentId = (byte)actionResult["TalentId"];
        SkillLayer layer = GetSkillLayer();
        if (null != layer)
            layer.LearnTalentOk(TalentId);
    }

    public static void OnSwitch(ActionResult actionResult)
    {
        byte TalentId = (byte)actionResult["TalentId"];
        byte RemoveTalentId = (byte)actionResult["RemoveTalentId"];
        SkillLayer layer = GetSkillLayer();
        if (null != layer)
            layer.SwitchTalentOk(TalentId, RemoveTalentId);
    }

    public static void OnReset(ActionResult actionResult)
    {
        byte TalentId = (byte)actionResult["TalentId"];
        SkillLayer layer = GetSkillLayer();
        if (null != layer)
            layer.ResetTalentOk(TalentId);
    }

    public static void OnReplace(ActionResult actionResult)
    {
        byte TalentId = (byte)actionResult["TalentId"];
        SkillLayer layer = GetSkillLayer();
        if (null != layer)
            layer.ReplaceTalentOk();
    }
}
