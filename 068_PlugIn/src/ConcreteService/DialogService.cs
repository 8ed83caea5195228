namespace PlugIn.ConcreteService
{
  internal sealed class DialogService
  {
    protected internal static readonly DialogService childPropStore;
  }
}
