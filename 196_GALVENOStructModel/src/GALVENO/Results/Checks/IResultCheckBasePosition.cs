namespace GALVENO.Results.Checks
{
	/// <summary>
	/// The result of a check made in one section of a member: which of the member's checked
	/// positions it belongs to.
	/// </summary>
	public interface IResultCheckBasePosition : IResultCheckBase
	{
		/// <summary>Gets the index of the checked position on the member.</summary>
		int IndexOfPositionOnMember { get; }
	}
}
