/// <summary>
/// Operation on a child, sent as one byte in the OperateType field of KidEnc.SendOperation
/// (action 4001). Numbered from 1 in the order of KidEnc.SendOperation, with Feed (sent through
/// its own request) after Play.
/// </summary>
public enum KidOperateType : byte
{
    Learn = 1,
    Practise = 2,
    Play = 3,
    Feed = 4,
    Check = 5,
    Follow = 6,
    UnFollow = 7,
    Skill = 8,
    CheckFollowing = 9,
    ChooseGroup = 10,
    ChangeGroup = 11,
    ShengGong1 = 12,
    ShengGong2 = 13,
    ChangeZizhi = 14,
}
