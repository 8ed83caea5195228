namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// One static field of this type, unassigned, so null.
	/// </summary>
	internal sealed class AssistantAttribute
	{
		internal static readonly AssistantAttribute logCollection;
	}
}
