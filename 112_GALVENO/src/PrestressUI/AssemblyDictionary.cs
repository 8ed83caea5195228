namespace GALVENO.PrestressUI
{
	internal sealed class AssemblyDictionary
	{
		internal static readonly AssemblyDictionary nameHandle;
	}
}
