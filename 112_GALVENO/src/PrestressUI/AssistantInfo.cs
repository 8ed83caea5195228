namespace GALVENO.PrestressUI
{
	internal sealed class AssistantInfo
	{
		internal static readonly AssistantInfo nameHandle;
	}
}
