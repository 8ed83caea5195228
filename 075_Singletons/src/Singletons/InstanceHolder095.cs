namespace Singletons
{
	/// <summary>Holder of 075's start-up program: the commands' logger.</summary>
	internal static class InstanceHolder095
	{
		internal static PrideZa.Diagnostics.IIdeaLogger Get(string name, PrideZa.Diagnostics.LoggerCreationOptions options)
		{
			return PrideZa.Diagnostics.IdeaDiagnostics.GetLogger(name, options);
		}

		internal static PrideZa.Diagnostics.IIdeaLogger Create(string name, PrideZa.Diagnostics.LoggerCreationOptions options)
		{
			return PrideZa.Diagnostics.IdeaDiagnostics.GetLogger(name, options);
		}

		internal static PrideZa.Diagnostics.IIdeaLogger Call(string name, PrideZa.Diagnostics.LoggerCreationOptions options)
		{
			return PrideZa.Diagnostics.IdeaDiagnostics.GetLogger(name, options);
		}

		internal static PrideZa.Diagnostics.IIdeaLogger Invoke(string name, PrideZa.Diagnostics.LoggerCreationOptions options)
		{
			return PrideZa.Diagnostics.IdeaDiagnostics.GetLogger(name, options);
		}
	}
}
