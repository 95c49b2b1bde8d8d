/// <summary>
/// Stage of the new-player guide (MyWorldLayer.Process). The default, finsh, means no guide is
/// running, so the role moves freely.
/// </summary>
public enum GuideProcess
{
    finsh,
    task,
    nav,
    help,
    help1,
}

/// <summary>
/// Key the movement guide asks for next; RoleController steps through them in the order W, S, A,
/// D, Q, E.
/// </summary>
public enum GuideDir
{
    W,
    S,
    A,
    D,
    Q,
    E,
}
