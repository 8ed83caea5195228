namespace PlugIn.ConcreteService
{
  internal sealed class TemplateHelper
  {
    internal static readonly TemplateHelper childPropStore;
  }
}
