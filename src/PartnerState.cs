namespace Logic
{
    /// <summary>
    /// State of a partner as Action3022.DecodePackageOnePattner and PattnerDec.OnFight set it: a
    /// deployed partner holds its fight order (0, 1, 2...), a resting one 0xFE, one not yet
    /// recruited 0xFF. PartnerLayer relies on the order: only states below PS_WEI_FIGHT show the
    /// fight mark, and the list is sorted by it.
    /// </summary>
    public enum PartnerState : byte
    {
        PS_WEI_FIGHT = 0xFE,
        PS_WEI_RE_CRUIT = 0xFF,
    }

    /// <summary>
    /// Gender of a model (ModelData.GetGender); 0 is female, as everywhere in the client.
    /// </summary>
    public enum Gender : byte
    {
        GD_Female = 0,
    }
}
