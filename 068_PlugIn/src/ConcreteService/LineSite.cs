namespace PlugIn.ConcreteService
{
  internal sealed class LineSite
  {
    internal static readonly LineSite childPropStore;
  }
}
