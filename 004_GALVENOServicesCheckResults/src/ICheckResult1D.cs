namespace GALVENO.Services.CheckResults
{
	using System.Collections.Generic;

	/// <summary>
	/// Check results of one member, loading and check type, to which results are added
	/// </summary>
	public interface ICheckResult1D : ICheckResult1DKey
	{
		void Add(Results.Checks.IResultCheckBase result);

		void Add(IEnumerable<Results.Checks.IResultCheckBase> result);
	}
}
