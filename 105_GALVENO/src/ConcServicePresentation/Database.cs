namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Only a static field of this type, left null.
	/// </summary>
	internal sealed class Database
	{
		protected internal static readonly Database logCollection;
	}
}
