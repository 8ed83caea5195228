namespace PlugIn.ConcreteService
{
  internal sealed class PaneOptions
  {
    /// <summary>
    /// Passed to PaneOptions.CopyPackage when the member to invoke is looked up.
    /// </summary>
    protected internal static readonly PaneOptions childPropStore;
    internal static readonly PaneOptions nextData;
  }
}
