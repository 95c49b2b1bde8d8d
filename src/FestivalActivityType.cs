/// <summary>
/// Festival activity id in the welfare reply (Action1832). None (0) marks that no activity-degree
/// block follows.
/// </summary>
public enum FestivalActivityType : byte
{
    None = 0,
    PLAYER_FESTIVAL = 1,
}
