/// <summary>
/// Battle command of the role, sent in the round request (BattleEnc.BattleRound): 1 skill, 2 item,
/// 3 defend, 4 protect, 5 retreat, 6 summon (Battle.RoleCommands sends the same numbers as
/// literals).
/// </summary>
public enum RoleAction : byte
{
    skill = 1,
    defence = 3,
    protect = 4,
    quit = 5,
    call = 6,
}

/// <summary>
/// Battle command of the pet, numbered as RoleAction.
/// </summary>
public enum PetAction : byte
{
    skill = 1,
    tool = 2,
    quit = 5,
}

/// <summary>
/// Flag bits of the battle start push (Action2100): which optional fields follow, the bits that
/// BattleDec.OnBattleStart reads them by (0x80 the opening tip, 0x10 the environment).
/// </summary>
public enum BattleState : byte
{
    flagInitReason = 0x80,
    flagInitEnvironmen = 0x10,
}

/// <summary>
/// Buff effect type (BuffData.GetEffectType); invisibility is the one type up to 10 that the
/// battle log neither marks good nor bad.
/// </summary>
public enum GeneEffect : byte
{
    GE_INVISIBILITY = 8,
}

/// <summary>
/// Fighter type in a battle; 1 is the player's own role (2 and 5 pets, 0 team mates).
/// </summary>
public enum PkType : ushort
{
    Self = 1,
}
