namespace PlugIn.ConcreteService
{
  internal sealed class TemplateStream
  {
    internal static readonly TemplateStream childPropStore;
  }
}
