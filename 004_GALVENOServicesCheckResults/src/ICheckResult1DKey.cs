namespace GALVENO.Services.CheckResults
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Key of the check results of one member, loading and check type, with the results kept under it
	/// </summary>
	public interface ICheckResult1DKey
	{
		Guid CheckType { get; }

		int LoadingKey { get; }

		int MemberKey { get; }

		ICollection<Results.Checks.IResultCheckBase> Results { get; }
	}
}
