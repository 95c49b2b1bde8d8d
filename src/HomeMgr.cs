using System.Collections.Generic;

/// <summary>
/// Battle buttons that the battle menu's entries have registered (Battle.AddComponentTts).
/// </summary>
public class HomeMgr
{
    private static HomeMgr instance;

    public static HomeMgr GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new HomeMgr();
            }
            return instance;
        }
    }

    private readonly HashSet<CB_BtnType> registered = new HashSet<CB_BtnType>();

    /// <summary>
    /// Registers a battle button type.
    /// </summary>
    public void SetCB(CB_BtnType type)
    {
        registered.Add(type);
    }
}

/// <summary>
/// Battle buttons: each command's confirm and cancel, plus the single buttons.
/// </summary>
public enum CB_BtnType
{
    ConfirmAttack,
    ClickAttack,
    CancelHandle,
    ConfirmSkill,
    CancelSkill,
    ConfirmEquipSkill,
    CancelEquipSkill,
    ConfirmSummon,
    CancelSummon,
    ConfirmTool,
    CancelTool,
    ConfirmDefence,
    CancelDefence,
    ConfirmProtect,
    CancelProtect,
    ConfirmQuit,
    CancelQuit,
    ConfirmQuitLook,
    CancelQuitLook,
    ConfirmPetSkill,
    CancelPetSkill,
    ConfirmPetTool,
    CancelPetTool,
    ShowSkillPlan,
    Escape,
    Auto,
}
