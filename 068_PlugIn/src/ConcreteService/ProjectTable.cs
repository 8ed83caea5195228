namespace PlugIn.ConcreteService
{
  internal sealed class ProjectTable
  {
    internal static readonly ProjectTable childPropStore;
  }
}
