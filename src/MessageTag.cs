/// <summary>
/// Kind of a chat message (ChatInfo.type), the byte sent with it: 1 voice, 2 red packet, 3 player
/// attributes, 4 chat red packet, 5 team, 6 interaction, 7 shared battle.
/// </summary>
public enum MessageTag : byte
{
    Mt_Audio = 1,
    Mt_RedBag = 2,
    Mt_ViewPlayerAttr = 3,
    Mt_QuitTeam = 5,
    Mt_ViewPlayerBattle = 7,
}

/// <summary>
/// Interaction (emote) messages sent from HudongLayer (ChatInfo.bIsHudong).
/// </summary>
public enum ChatType : byte
{
    HuDong = 6,
}

/// <summary>
/// A withdraw request: the message text is the timestamp of the message taken back.
/// </summary>
public enum ChatTypeEnum : byte
{
    withdrawEnum = 8,
}
