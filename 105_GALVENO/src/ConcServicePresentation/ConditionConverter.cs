namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// One unassigned static field typed as this class.
	/// </summary>
	internal sealed class ConditionConverter
	{
		protected internal static readonly ConditionConverter logCollection;
	}
}
