namespace SyneLin.Services.Concrete.ServiceOne.Details
{
    /// <summary>
    /// The strut-and-tie method of a bracket: brackets from the inventory or defined by the user.
    /// </summary>
    public enum SaTMethodType
    {
        BracketInventory,
        UserDefinedBrackets
    }
}
