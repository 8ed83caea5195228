namespace PlugIn.ConcreteService
{
  internal sealed class ActivityToken
  {
    internal static readonly ActivityToken childPropStore;
  }
}
