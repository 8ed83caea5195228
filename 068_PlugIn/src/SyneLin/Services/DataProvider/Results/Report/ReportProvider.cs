/*
 * Declares plain property containers for report results: stiffness values per design member and
 * span, nonconformity entries, symbol explanations, long-term loss coefficients and result
 * classes. Only StiffnessDataVM has behaviour, an IsEqual check that compares two instances field
 * by field with a fixed absolute tolerance, so near-identical stiffness rows can be recognised.
 * The other types only carry data, with no validation or logic.
 */
using System;

namespace SyneLin.Services.DataProvider.Results.Report
{
	internal class StiffnessDataVM
	{
		internal double Dx { get; set; }
		internal double DxEnd { get; set; }
		internal int DesignMemberId { get; set; }
		internal string DesignMemberName { get; set; }
		internal int BeamSpanIndex { get; set; }
		internal double ShortStiffnessLongTermEAx { get; set; }
		internal double ShortStiffnessLongTermEIy { get; set; }
		internal double ShortStiffnessLongTermEIz { get; set; }
		internal double LongStiffnessLongTermEAx { get; set; }
		internal double LongStiffnessLongTermEIy { get; set; }
		internal double LongStiffnessLongTermEIz { get; set; }
		internal double CreepCoeff { get; set; }

		internal double ShortStiffnessTotalEAx { get; set; }
		internal double ShortStiffnessTotalEIy { get; set; }
		internal double ShortStiffnessTotalEIz { get; set; }

		/// <summary>
		/// Returns false at the first field that differs; check must be non-null because its
		/// members are read directly. DesignMemberName and CreepCoeff are never compared, so rows
		/// that differ only there count as equal.
		/// </summary>
		internal bool IsEqual(StiffnessDataVM check)
		{
			// One absolute tolerance serves both positions and stiffnesses; for example, EAx
			// values of 1.000005 and 1.00001 differ by 0.000005, so they still match.
			double limitValue = 0.00001;
			if (Math.Abs(Dx - check.Dx) > limitValue)
				return false;
			if (Math.Abs(DxEnd - check.DxEnd) > limitValue)
				return false;
			if (DesignMemberId != check.DesignMemberId)
				return false;
			// The span index is compared only when this instance's index is positive; a zero or
			// negative index here matches any span. The test is therefore not symmetric, and
			// a.IsEqual(b) can differ from b.IsEqual(a).
			if (BeamSpanIndex > 0 && BeamSpanIndex != check.BeamSpanIndex)
				return false;

			if (Math.Abs(ShortStiffnessLongTermEAx - check.ShortStiffnessLongTermEAx) > limitValue)
				return false;
			if (Math.Abs(ShortStiffnessLongTermEIy - check.ShortStiffnessLongTermEIy) > limitValue)
				return false;
			if (Math.Abs(ShortStiffnessLongTermEIz - check.ShortStiffnessLongTermEIz) > limitValue)
				return false;

			if (Math.Abs(LongStiffnessLongTermEAx - check.LongStiffnessLongTermEAx) > limitValue)
				return false;
			if (Math.Abs(LongStiffnessLongTermEIy - check.LongStiffnessLongTermEIy) > limitValue)
				return false;
			if (Math.Abs(LongStiffnessLongTermEIz - check.LongStiffnessLongTermEIz) > limitValue)
				return false;

			if (Math.Abs(ShortStiffnessTotalEAx - check.ShortStiffnessTotalEAx) > limitValue)
				return false;
			if (Math.Abs(ShortStiffnessTotalEIy - check.ShortStiffnessTotalEIy) > limitValue)
				return false;
			if (Math.Abs(ShortStiffnessTotalEIz - check.ShortStiffnessTotalEIz) > limitValue)
				return false;

			return true;
		}
	}

	/// <summary>
	/// Links a design member to a combination by both id and name.
	/// </summary>
	internal class NonconformityItems
	{
		internal int DesignMemberId { get; set; }
		internal string DesignMemberName { get; set; }
		internal int CombiId { get; set; }
		internal string CombiName { get; set; }
	}

	public class DeflectionSupportNonconformity
	{
		internal string Description { get; set; }
		internal string Items { get; set; }
	}

	public class ResultExplanation
	{
		internal string Symbol { get; set; }
		internal string SymbolSub { get; set; }
		internal string Explanation { get; set; }
	}

	public class ResultLongTermLossesCoeffVM
	{
		public string DesignMember { get; set; }
		public string LoadCase { get; set; }
		public double Coeff { get; set; }
	}

	public class ResultClassVM
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public string TypeEnv { get; set; }
		public int CombiId { get; set; }

	}

}
