namespace Protocol
{
    /// <summary>
    /// The action a handler marked with ActionTypeAttribute answers; each value is that action's id.
    /// </summary>
    public enum ActionType
    {
        GetFriendList = 1601,
        AddFriendByID = 1602,
        AddFriendByName = 1603,
        GetFriendApplyList = 1604,
        AgreeFriendApply = 1605,
        IgnoreAllFriendApply = 1607,
        GetBlackList = 1608,
        CancelBlack = 1609,
        CancelAllBlack = 1610,
        AddToBlack = 1611,
        DelFriend = 1612,
        GetFriendListVaryCb = 1614,
        GetFriendListReduce = 1623,
        GetFriendApply = 1624,
        GiveFriendItem = 1625,
        AddFriendUpperLimit = 1626,
        SetJieyiTitle = 1632,
        JieyiApply = 1633,
        DengjiApply = 1634,
        GoFriendHome = 2512,
        ChangeType = 2524,
        AttentionFriend = 3551,
    }
}
