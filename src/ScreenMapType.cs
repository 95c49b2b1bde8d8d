/// <summary>
/// Kind of map the role is on, as the server's MapType byte gives it (TeamLayer reads the same
/// numbers: 1 the home, 2 and 3 instances, 4 and 5 maps).
/// </summary>
public enum ScreenMapType : byte
{
    SMT_Fairyland = 1,
    SMT_InstanceZones = 2,
    SMT_InstanceZoneSingle = 3,
    SMT_World = 4,
    SMT_FactionLand = 5,
}
