namespace PlugIn.ConcreteService
{
  internal sealed class OptionsService
  {
    internal static readonly OptionsService childPropStore;
  }
}
