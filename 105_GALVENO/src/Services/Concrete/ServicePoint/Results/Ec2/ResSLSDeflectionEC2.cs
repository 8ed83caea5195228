using System;
using System.Collections.Generic;
using GALVENO.Analysis;
using GALVENO.Results.Checks;
using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The deflection check of a section by EN 1992-1-1 7.4: its check value, limit and outcome are
	/// those of the check by the limit span to depth ratio.
	/// </summary>
	public class ResSLSDeflectionEC2 : IResSLSDeflectionEC2
	{
		public IResSLSDeflectionCheckByLimitSpanToDepthEC2 ResSLSDeflectionCheckByLimitSpanToDepthEC2 { get; set; }

		/// <summary>Gets the kinds of combination the check needs, each marked true where none of that kind was input.</summary>
		public Dictionary<CombinationType, bool> NotInputCombinations { get; } = new Dictionary<CombinationType, bool>();

		public double CheckValue => this.ResSLSDeflectionCheckByLimitSpanToDepthEC2?.CheckValue ?? 0.0;

		public double LimitCheckValue => this.ResSLSDeflectionCheckByLimitSpanToDepthEC2?.LimitCheckValue ?? 0.0;

		public CheckResult Result => this.ResSLSDeflectionCheckByLimitSpanToDepthEC2?.Result ?? CheckResult.NotCalculated;

		/// <summary>Gets or sets the kind of check or calculation the result belongs to (set by whoever makes it).</summary>
		public CalculationType Check { get; set; }

		public Guid CalculatorId { get; set; }

		public INonConformityInSection NonConformityInSection { get; set; } = new NonConformityInSection();
	}
}
