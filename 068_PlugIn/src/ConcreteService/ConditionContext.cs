namespace PlugIn.ConcreteService
{
  internal sealed class ConditionContext
  {
    internal static readonly ConditionContext childPropStore;
  }
}
