namespace GALVENO.PrestressUI
{
	internal sealed class AddinLoader
	{
		protected internal static readonly AddinLoader nameHandle;
	}
}
