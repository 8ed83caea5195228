namespace GALVENO.UI.StructModel.Libraries
{
    /// <summary>
    /// Read-only access to an IIdeaContainer held by the implementer.
    /// </summary>
    public interface IUnitContainerReference
    {
        PrideZa.IoC.IIdeaContainer Container { get; }
    }
}
