namespace SyneLin.DRDesign.Param
{
    /// <summary>
    /// Base of the parameters a script command runs with when they are given directly rather than
    /// through the wrapper of a command's data.
    /// </summary>
    public abstract class DRDesignParamBase
    {
    }
}
