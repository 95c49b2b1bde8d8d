namespace Logic
{
    /// <summary>
    /// State of a partner as the server sends it; 0 is deployed. PartnerLayer relies on the order:
    /// only states below PS_WEI_FIGHT show the fight mark, and the list is sorted by it.
    /// </summary>
    public enum PartnerState : byte
    {
        PS_WEI_FIGHT = 1,
        PS_WEI_RE_CRUIT = 2,
    }

    /// <summary>
    /// Gender of a model (ModelData.GetGender); 0 is female, as everywhere in the client.
    /// </summary>
    public enum Gender : byte
    {
        GD_Female = 0,
    }
}
