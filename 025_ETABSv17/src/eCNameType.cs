namespace ETABSv17
{
    /// <summary>
    /// What a combination's entry names: a load case (the one kind the parts name).
    /// </summary>
    public enum eCNameType
    {
        LoadCase
    }
}
