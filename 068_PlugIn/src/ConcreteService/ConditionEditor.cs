namespace PlugIn.ConcreteService
{
  internal sealed class ConditionEditor
  {
    protected internal static readonly ConditionEditor childPropStore;
  }
}
