namespace PlugIn.ConcreteService
{
  internal sealed class DiskConverter
  {
    internal static readonly DiskConverter childPropStore;
  }
}
