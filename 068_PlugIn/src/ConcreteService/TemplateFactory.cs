namespace PlugIn.ConcreteService
{
  internal sealed class TemplateFactory
  {
    internal static readonly TemplateFactory childPropStore;
  }
}
