namespace PlugIn.ConcreteService
{
  internal sealed class DialogSite
  {
    internal static readonly DialogSite childPropStore;
  }
}
