namespace PlugIn.ConcreteService
{
  internal sealed class TemplateProvider
  {
    protected internal static readonly TemplateProvider childPropStore;
  }
}
