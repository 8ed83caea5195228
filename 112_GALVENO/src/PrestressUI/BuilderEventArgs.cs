namespace GALVENO.PrestressUI
{
	internal sealed class BuilderEventArgs
	{
		internal static readonly BuilderEventArgs nameHandle;
	}
}
