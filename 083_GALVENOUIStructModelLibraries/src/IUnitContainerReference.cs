namespace GALVENO.UI.StructModel.Libraries
{
    /// <summary>
    /// Read-only access to an IUnityContainer held by the implementer.
    /// </summary>
    public interface IUnitContainerReference
    {
        Unity.IUnityContainer Container { get; }
    }
}
