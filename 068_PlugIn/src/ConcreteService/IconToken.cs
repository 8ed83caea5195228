namespace PlugIn.ConcreteService
{
  internal sealed class IconToken
  {
    internal static readonly IconToken childPropStore;
  }
}
