using System;
using System.Collections.Generic;
using CI.Common;
using GALVENO.Analysis;
using GALVENO.Results.Checks;
using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The brittle failure check of a prestressed section by EN 1992-2 6.1(109) and (110), as its
	/// calculation fills it.
	/// </summary>
	public class ResSLSBrittleFailureEC2 : IResSLSBrittleFailure
	{
		public InternalForce Fd { get; set; }

		public InternalForce CrackingForces { get; set; }

		public InternalForce OriginalPrestressForce { get; set; }

		public double OriginalPrestressArea { get; set; }

		public InternalForce ReducedPrestressForce { get; set; }

		public double ReducedPrestressArea { get; set; }

		public double PrestressReductionFactor { get; set; }

		public InternalForce ForcesWithReducedPrestress { get; set; }

		public InternalForce UltimiteForcesWithReducedPrestress { get; set; }

		public double SigmaCt { get; set; }

		public double Fctm { get; set; }

		public double Z { get; set; }

		public double Fyk { get; set; }

		public double Asinp { get; set; }

		public double Asreq { get; set; }

		public double Asmin { get; set; }

		/// <summary>Gets or sets whether the prestress was reduced (the area of 6.1(110) then worked out).</summary>
		public ResultReducedPrestress CalculationResult { get; set; }

		/// <summary>Gets the kinds of combination the check needs, each marked true where none of that kind was input.</summary>
		public Dictionary<CombinationType, bool> NotInputCombinations { get; } = new Dictionary<CombinationType, bool>();

		public double CheckValue { get; set; }

		public double LimitCheckValue { get; set; }

		public CheckResult Result { get; set; }

		/// <summary>Gets or sets the kind of check or calculation the result belongs to (set by whoever makes it).</summary>
		public CalculationType Check { get; set; }

		public Guid CalculatorId { get; set; }

		public INonConformityInSection NonConformityInSection { get; set; } = new NonConformityInSection();
	}
}
