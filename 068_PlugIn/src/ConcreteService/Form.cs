namespace PlugIn.ConcreteService
{
	internal sealed class Form
	{
		protected internal static readonly Form uriHandle;
	}
}
