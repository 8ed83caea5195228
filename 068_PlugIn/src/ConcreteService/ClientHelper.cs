namespace PlugIn.ConcreteService
{
  internal sealed class ClientHelper
  {
    internal static readonly ClientHelper childPropStore;
  }
}
