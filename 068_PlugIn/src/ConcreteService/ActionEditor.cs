namespace PlugIn.ConcreteService
{
  internal sealed class ActionEditor
  {
    protected internal static readonly ActionEditor childPropStore;
  }
}
