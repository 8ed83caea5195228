namespace GALVENO.PrestressUI
{
	internal sealed class AssemblyInfo
	{
		internal static readonly AssemblyInfo nameHandle;
	}
}
