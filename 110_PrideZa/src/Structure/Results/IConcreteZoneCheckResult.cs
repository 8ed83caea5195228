namespace PrideZa.Structure.Results
{
	using System;
	using GALVENO.Results.Checks;

	/// <summary>
	/// A concrete member's check result over one zone, from Start to End along the member: the
	/// overall check of the zone's section and the result of each calculator.
	/// </summary>
	public interface IConcreteZoneCheckResult
	{
		double Start { get; }

		double End { get; }

		IResultCheckBase OverallCheck { get; }

		IResultCheckBase MainResult { get; }

		IResultCheckBase GetCheckResult(Guid calculatorId);
	}
}
