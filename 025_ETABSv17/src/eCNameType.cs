namespace ETABSv17
{
    /// <summary>
    /// What a combination's entry names: a load case or another combination. This part's interfaces
    /// name no member; these are the two its comments tell of.
    /// </summary>
    public enum eCNameType
    {
        LoadCase,
        LoadCombo
    }
}
