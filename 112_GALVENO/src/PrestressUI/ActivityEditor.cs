namespace GALVENO.PrestressUI
{
	internal sealed class ActivityEditor
	{
		internal static readonly ActivityEditor nameHandle;
	}
}
