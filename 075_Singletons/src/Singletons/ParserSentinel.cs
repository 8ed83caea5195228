namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the open project's input (null while none is open).</summary>
	internal static class ParserSentinel
	{
		internal static GALVENO.Services.Common.IServiceInputParam Invoke(GALVENO.StartupApp.MainViewController controller)
		{
			return controller.CurrentServiceParam;
		}
	}
}
