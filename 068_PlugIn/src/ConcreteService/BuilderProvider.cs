namespace PlugIn.ConcreteService
{
  internal sealed class BuilderProvider
  {
    internal static readonly BuilderProvider childPropStore;
  }
}
