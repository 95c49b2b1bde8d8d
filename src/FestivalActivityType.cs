/// <summary>
/// Festival activity id in the welfare reply (Action1832). None (0) marks that no activity-degree
/// block follows. PLAYER_FESTIVAL is the limited-time lucky draw (activity 4, FuliLayer's LimitLuck
/// tab), whose draw end time and count (CjDateEnd, CjCount) follow the festival list; activity 1 is
/// the first recharge.
/// </summary>
public enum FestivalActivityType : byte
{
    None = 0,
    PLAYER_FESTIVAL = 4,
}
