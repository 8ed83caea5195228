namespace PlugIn.ConcreteService
{
  internal sealed class ConditionSettings
  {
    internal static readonly ConditionSettings childPropStore;
  }
}
