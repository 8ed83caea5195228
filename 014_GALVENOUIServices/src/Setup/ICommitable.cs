namespace GALVENO.UI.Services.Setup
{
    /// <summary>
    /// Marks setup content whose edits are kept until the dialog that shows it is confirmed. Its
    /// implementers commit in their own way (the DRD modeler's preferences through their Commit);
    /// nothing calls a member through this interface.
    /// </summary>
    public interface ICommitable
    {
    }
}
