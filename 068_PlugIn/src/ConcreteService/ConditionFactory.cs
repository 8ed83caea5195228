namespace PlugIn.ConcreteService
{
  internal sealed class ConditionFactory
  {
    internal static readonly ConditionFactory childPropStore;
  }
}
