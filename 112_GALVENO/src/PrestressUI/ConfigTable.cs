namespace GALVENO.PrestressUI
{
	internal sealed class ConfigTable
	{
		internal static readonly ConfigTable nameHandle;
	}
}
