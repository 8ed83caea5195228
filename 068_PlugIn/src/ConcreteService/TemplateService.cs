namespace PlugIn.ConcreteService
{
	internal sealed class TemplateService
	{
		protected internal static readonly TemplateService uriHandle;
	}
}
