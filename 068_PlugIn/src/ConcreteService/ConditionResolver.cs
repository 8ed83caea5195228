namespace PlugIn.ConcreteService
{
  internal sealed class ConditionResolver
  {
    protected internal static readonly ConditionResolver childPropStore;
  }
}
