namespace PlugIn
{
	namespace ConcreteService
	{
		internal sealed class AddinList
		{
			internal static readonly AddinList parentKeywords;

			/// <summary>A holder of DomainOptions' start: sets the list of disabled modules (Disabled) of the new configuration; the constructor's values are all defaults, whichever of its fields of this type it stands for.</summary>
			internal static void SearchDevice(DomainOptions options, System.Collections.Generic.List<int> value)
			{
				options.Disabled = value;
			}
		}
	}
}
