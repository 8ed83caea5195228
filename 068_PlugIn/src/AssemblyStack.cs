namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class AssemblyStack
		{
			internal static readonly AssemblyStack parentKeywords;

			/// <summary>A holder of DomainOptions' start: sets whether the client's modules are checked (UseCModules) of the new configuration; the constructor's values are all defaults, whichever of its fields of this type it stands for.</summary>
			internal static void SearchDevice(DomainOptions options, bool value)
			{
				options.UseCModules = value;
			}
		}
	}
}
