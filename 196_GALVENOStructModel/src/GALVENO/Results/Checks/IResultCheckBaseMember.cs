namespace GALVENO.Results.Checks
{
	/// <summary>The check result of a whole member (a design beam).</summary>
	public interface IResultCheckBaseMember : IResultCheckBase
	{
	}
}
