namespace Kit
{
    /// <summary>
    /// Equipment stat codes, the same keys as EquipmentLayer's stat names (1 mana ... 7 boldness).
    /// </summary>
    public enum AtrributeType : byte
    {
        Mana = 1,
        HP = 2,
        Attack = 3,
        Defense = 4,
        Speed = 5,
        MP = 6,
        Boldness = 7,
    }

    /// <summary>
    /// Equipment slot codes, as EquipmentLayer names them.
    /// </summary>
    public enum EquipmentType : byte
    {
        Weapon = 1,
        Magic = 2,
        Necklace = 3,
        Hat = 4,
        Cloth = 5,
        Belt = 6,
        Ring = 7,
        Shoes = 8,
    }
}
