namespace PlugIn.ConcreteService
{
  internal sealed class ProcessContext
  {
    internal static readonly ProcessContext childPropStore;
  }
}
