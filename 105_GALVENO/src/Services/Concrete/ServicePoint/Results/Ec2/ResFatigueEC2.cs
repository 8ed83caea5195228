using System;
using System.Linq;
using GALVENO.Analysis;
using GALVENO.Results.Checks;
using GALVENO.Services.Setup;

namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The fatigue check of a section: the result in each fatigue combination
	/// (<see cref="ResFatigueOneCombiEC2"/>) and whether annex NN was applied.
	/// </summary>
	public class ResFatigueEC2 : ResListChecks, IResFatigueEC2
	{
		/// <summary>Gets or sets whether the check was made by annex NN of EN 1992-2.</summary>
		public bool AnnexNN { get; set; }

		/// <summary>Creates the check of the calculator, made under the annex.</summary>
		public ResFatigueEC2(Guid calculatorId, NationalAnnexCode annexCode, bool annexNN)
		{
			this.CalculatorId = calculatorId;
			this.AnnexCode = annexCode;
			this.AnnexNN = annexNN;
		}

		/// <inheritdoc/>
		public NationalAnnexCode AnnexCode { get; set; }

		/// <summary>The combinations of the calculation kind and combination kind that the filter keeps, checked at the angle (all angles where none is given).</summary>
		public ResListChecks GetCombiAccAngle(double? checkAngle, CalculationType type, CombinationType combiType, Func<IResOneCombiBase, bool> combiFilter = null)
		{
			var list = new ResListChecks();
			list.AddCombiResults(this.CombiResults.Where(c => c.Check == type && c.CombiType == combiType && (combiFilter == null || combiFilter(c))
				&& (checkAngle == null || (c.CheckAngle.HasValue && System.Math.Abs(c.CheckAngle.Value - checkAngle.Value) < 1e-6))));
			return list;
		}
	}
}
