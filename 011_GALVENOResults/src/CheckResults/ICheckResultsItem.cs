namespace GALVENO.Results.CheckResults
{
    /// <summary>
    /// The check results of one member for one load case, as the check results storage keeps them.
    /// </summary>
    public interface ICheckResultsItem
    {
    }
}
