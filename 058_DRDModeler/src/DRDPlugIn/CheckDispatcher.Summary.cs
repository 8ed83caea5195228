/*
 * Finds the governing ultimate-limit-state criterion at one load increment of a nonlinear result.
 * It searches four candidates: concrete in walls, reinforcement strain, bond (only when the setup
 * enables it) and tendon strain. It keeps the largest of them and turns it into a summary record
 * whose check value is the reciprocal of that increment's load coefficient. It also reads the
 * per-subcase load coefficients for an increment. It resolves the display name of the group that
 * owns a given reinforcement bar or tendon by searching the model's groups and their parameter
 * attributes.
 */
using GALVENO;
using CI.Geometry2D;
using CI.Geometry3D;
using DRDModeler.Properties;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Linq;
using System.Windows;

namespace DRDModeler.DRDPlugIn
{
	public partial class CheckDispatcher
	{
		#region Private methods

		/// <summary>
		/// Candidates are tested in the order concrete, reinforcement, bond, tendon. A later one
		/// replaces the current winner only if nothing has been set yet or its value is strictly
		/// greater by Extension.IsGreater, so on a tie the earlier kind is kept. Returns null when
		/// drdResult is null or none of the searches yields a value.
		/// </summary>
		private SummaryCheckResData GetSummaryCheckCriticalData(IDRDResultNonLinear drdResult, int increment, bool summaryInfo)
		{
			if (drdResult == null)
				return null;

			// NaN together with the AppliedLoad type means that no candidate has been found yet.
			// The test before building the result relies on both.
			double limCheckValue = double.NaN;
			Point limCheckPnt = new Point();
			SummaryCheckResData.SummaryCheckType limCheckType = SummaryCheckResData.SummaryCheckType.AppliedLoad;
			int operationId = 0;
			int uniqueId = 0;
			string limCheckMessage = Resources.UlsStrength;
			string longCheckMessage = string.Empty;

			// The null-conditional chain yields null when no model or member is loaded.
			var walls = ModelProvider.ModelDR2D?.Member?.Parts.OfType<Wall2D>();
			var minMaxValueCrit = GetMaxCriteriaConrete(walls, drdResult, increment, Element2DValue.EpsilonCC, true);
			if (minMaxValueCrit != null)
			{
				limCheckValue = minMaxValueCrit.Value;
				limCheckPnt = minMaxValueCrit.Point;
				limCheckType = SummaryCheckResData.SummaryCheckType.Concrete;
				operationId = minMaxValueCrit.Part.OperationId;
				uniqueId = minMaxValueCrit.Part.OperationId;
				// With summaryInfo the short message stays the generic strength text, while the
				// long message always names the material that governs.
				limCheckMessage = summaryInfo ? Resources.UlsStrength : Resources.UlsStrengthConcrete;
				longCheckMessage = Resources.UlsStrengthConcrete;
			}

			var reinforcements = ModelProvider.ModelDR2D?.Member?.AllReinforcements;
			var minMaxValueCritReinf = GetMaxCriteriaReinforcement(reinforcements, drdResult, increment, Element1DValue.StrainSSReduction, true);
			if (minMaxValueCritReinf != null)
			{
				// NaN means the concrete search found nothing, so any reinforcement value wins
				// outright.
				if (double.IsNaN(limCheckValue) || Extension.IsGreater(minMaxValueCritReinf.Value, limCheckValue))
				{
					limCheckValue = minMaxValueCritReinf.Value;
					// The point is reset so that a reinforcement candidate without geometry does
					// not keep the point left by the concrete candidate.
					limCheckPnt = new Point();
					if (minMaxValueCritReinf.Reinforcement != null && minMaxValueCritReinf.Reinforcement.Geometry != null)
					{
						// Maps the result's Position along the bar's polyline to a 2D point,
						// written back through the ref argument.
						GeomTools2D.GetPointOnPolyLine(minMaxValueCritReinf.Reinforcement.Geometry, minMaxValueCritReinf.Position, ref limCheckPnt);
					}
					limCheckType = SummaryCheckResData.SummaryCheckType.Reinforcement;
					// When the candidate carries no reinforcement, both ids fall back to 0.
					operationId = minMaxValueCritReinf.Reinforcement != null ? minMaxValueCritReinf.Reinforcement.OperationId : 0;
					uniqueId = minMaxValueCritReinf.Reinforcement != null ? minMaxValueCritReinf.Reinforcement.UniqueId : 0;
					limCheckMessage = summaryInfo ? Resources.UlsStrength : Resources.UlsStrengthReinforcement;
					longCheckMessage = Resources.UlsStrengthReinforcement;
				}
			}

			// The bond criterion is only searched when a design setup exists and UseBondModel is
			// set. Otherwise the value is null and this candidate is skipped.
			var minMaxBondModelValue = drDesignSetup != null && drDesignSetup.UseBondModel ?
				GetMaxCriteriaReinforcement(reinforcements, drdResult, increment, Element1DValue.BondModelCheck, true) : null;
			if (minMaxBondModelValue != null)
			{
				if (double.IsNaN(limCheckValue) || Extension.IsGreater(minMaxBondModelValue.Value, limCheckValue))
				{
					limCheckValue = minMaxBondModelValue.Value;
					limCheckPnt = new Point();
					if (minMaxBondModelValue.Reinforcement != null && minMaxBondModelValue.Reinforcement.Geometry != null)
					{
						GeomTools2D.GetPointOnPolyLine(minMaxBondModelValue.Reinforcement.Geometry, minMaxBondModelValue.Position, ref limCheckPnt);
					}
					limCheckType = SummaryCheckResData.SummaryCheckType.BondModel;
					operationId = minMaxBondModelValue.Reinforcement != null ? minMaxBondModelValue.Reinforcement.OperationId : 0;
					uniqueId = minMaxBondModelValue.Reinforcement != null ? minMaxBondModelValue.Reinforcement.UniqueId : 0;
					// Unlike the other kinds, the bond check uses the same message for the short
					// and long text, whatever summaryInfo is.
					limCheckMessage = Resources.BondModelCheck;
					longCheckMessage = Resources.BondModelCheck;
				}
			}

			var tendons = ModelProvider.ModelDR2D?.Member?.AllTendons;
			// Tendons are rated by the same strain criterion as ordinary reinforcement. The
			// returned object exposes the tendon through its Reinforcement property.
			var minMaxValueTendonReinf = GetMaxCriteriaTendon(tendons, drdResult, increment, Element1DValue.StrainSSReduction, true);
			if (minMaxValueTendonReinf != null)
			{
				if (double.IsNaN(limCheckValue) || Extension.IsGreater(minMaxValueTendonReinf.Value, limCheckValue))
				{
					limCheckValue = minMaxValueTendonReinf.Value;
					limCheckPnt = new Point();
					if (minMaxValueTendonReinf.Reinforcement != null && minMaxValueTendonReinf.Reinforcement.Geometry != null)
					{
						GeomTools2D.GetPointOnPolyLine(minMaxValueTendonReinf.Reinforcement.Geometry, minMaxValueTendonReinf.Position, ref limCheckPnt);
					}
					limCheckType = SummaryCheckResData.SummaryCheckType.Tendon;
					operationId = minMaxValueTendonReinf.Reinforcement != null ? minMaxValueTendonReinf.Reinforcement.OperationId : 0;
					uniqueId = minMaxValueTendonReinf.Reinforcement != null ? minMaxValueTendonReinf.Reinforcement.UniqueId : 0;
					limCheckMessage = summaryInfo ? Resources.UlsStrength : Resources.UlsStrengthTendon;
					longCheckMessage = Resources.UlsStrengthTendon;
				}
			}

			if (!double.IsNaN(limCheckValue) && limCheckType != SummaryCheckResData.SummaryCheckType.AppliedLoad)
			{
				var res = new SummaryCheckResData { Name = Resources.CriticalCheckType };
				// Takes the load coefficient reached at this increment. It is NaN when the
				// increment index is past the end of the coefficient list.
				var coeff = increment < drdResult.IncrementCoeffs.Count() ? drdResult.IncrementCoeffs.ElementAt(increment) : double.NaN;
				res.SubCaseType = GetDrdResultSubCaseType(drdResult, increment, drDesignSetup.SolverCalculationMethod);
				res.CalcCaseType = drdResult != null ? drdResult.CalcCase.CalcCaseType : 0;
				res.IncludePrestressing = drdResult != null ? drdResult.CalcCase.Tendons.Any() : false;
				// The check value is the inverse of the load coefficient. For example, a
				// coefficient of 1.25 gives 0.8 against the limit of 1, and 0.5 gives 2. A
				// coefficient within 0.001 of zero is capped at 1000 rather than divided.
				res.CheckValue = coeff.IsZero(0.001) ? 1000.0 : 1 / coeff;
				res.LimitCheckValue = 1;
				res.IsCalculated = true;
				res.CalcCaseId = drdResult.CalcCase.Id;
				res.CalcCaseName = drdResult.CalcCase.Name;
				res.Increment = coeff;
				res.CalcCaseType = drdResult.CalcCase.CalcCaseType;
				res.CheckMessage = limCheckMessage;
				res.LongCheckMessage = longCheckMessage;
				// The item name shown for the critical row is the long message, which names the
				// governing material or the bond check.
				res.ItemName = longCheckMessage;
				res.OperationId = operationId;
				res.UniqueId = uniqueId;
				res.CheckType = SummaryCheckResData.SummaryCheckType.CriticalCheckType;
				res.CheckPoint = limCheckPnt;
				return res;
			}
			return null;
		}

		#endregion

		/// <summary>
		/// GetResultIncrements
		/// </summary>
		internal static void GetResultIncrements(IDRDResultNonLinear drdResult, int actualIncrementIndex, out float coeffLoadPre,
			out float coeffLoadPerm, out float coeffLoadVar)
		{
			// Each coefficient stays NaN when there is no result or when the result has no
			// increment coefficients for that subcase type.
			coeffLoadPre = float.NaN;
			coeffLoadPerm = float.NaN;
			coeffLoadVar = float.NaN;
			if (drdResult != null)
			{
				coeffLoadPre = drdResult.IsAnyIncrementCoeff(SubCaseType.Prestress) ?
					drdResult.GetIncrementCoeff(actualIncrementIndex, SubCaseType.Prestress) : float.NaN;
				coeffLoadPerm = drdResult.IsAnyIncrementCoeff(SubCaseType.Permanent) ?
					drdResult.GetIncrementCoeff(actualIncrementIndex, SubCaseType.Permanent) : float.NaN;
				coeffLoadVar = drdResult.IsAnyIncrementCoeff(SubCaseType.Variable) ?
					drdResult.GetIncrementCoeff(actualIncrementIndex, SubCaseType.Variable) : float.NaN;

				// In a combination, a subcase type that the case lists but that has no increment
				// coefficient is reported as 0 instead of NaN. For example, a combination listing
				// Permanent and Variable but with no Variable coefficients returns coeffLoadVar =
				// 0. A Prestress type that is not listed stays NaN.
				if (drdResult.CalcCase.CalcCaseType == CalcCaseType.Combination)
				{
					var subCaseTypes = drdResult.CalcCase.SubCaseTypes;
					if (double.IsNaN(coeffLoadPre) && subCaseTypes.Contains(CalcCaseType.Prestress))
						coeffLoadPre = 0;
					if (double.IsNaN(coeffLoadPerm) && subCaseTypes.Contains(CalcCaseType.Permanent))
						coeffLoadPerm = 0;
					if (double.IsNaN(coeffLoadVar) && subCaseTypes.Contains(CalcCaseType.Variable))
						coeffLoadVar = 0;
				}
			}
		}

		/// <summary>
		/// Searches the groups of the loaded member for the first one whose children include a
		/// reinforcement with the same UniqueId. It returns the name of that group's first matching
		/// parameter attribute. Returns an empty string when the value, its reinforcement or the
		/// model is null, or when no group matches. Throws NotImplementedException when the group
		/// carries none of the listed attribute kinds.
		/// </summary>
		private string GetMinMaxValue1DItem(MinMaxValue1D value)
		{
			if (value != null && value.Reinforcement != null && ModelProvider.ModelDR2D != null)
			{
				var reinfGroup = ModelProvider.ModelDR2D.Member.Groups.FirstOrDefault(group => group.Children.OfType<IReinforcement2D>().Any(r => r.UniqueId == value.Reinforcement.UniqueId));
				if (reinfGroup != null)
				{
					// The attribute kinds are tested in a fixed order, so a group carrying several
					// kinds reports the name of the earliest one listed.
					if (reinfGroup.HasAttribute<ISingleReinfBarParam>())
					{
						var singleReinfGroup = ((Model2DBase)reinfGroup).GetAttributesOfType<ISingleReinfBarParam>().FirstOrDefault();
						// If HasAttribute reports the kind but no attribute of that type is
						// returned, the result is an empty string rather than falling through to
						// the next kind.
						if (singleReinfGroup == null) { return string.Empty; }
						return singleReinfGroup.Name;
					}
					if (reinfGroup.HasAttribute<IGroupReinfBarsParam>())
					{
						var singleReinfGroup = ((Model2DBase)reinfGroup).GetAttributesOfType<IGroupReinfBarsParam>().FirstOrDefault();
						if (singleReinfGroup == null) { return string.Empty; }
						return singleReinfGroup.Name;
					}
					if (reinfGroup.HasAttribute<IReinfAroundOpeningParam>())
					{
						var singleReinfGroup = ((Model2DBase)reinfGroup).GetAttributesOfType<IReinfAroundOpeningParam>().FirstOrDefault();
						if (singleReinfGroup == null) { return string.Empty; }
						return singleReinfGroup.Name;
					}
					if (reinfGroup.HasAttribute<IGroupOfStirrupsParam>())
					{
						var singleReinfGroup = ((Model2DBase)reinfGroup).GetAttributesOfType<IGroupOfStirrupsParam>().FirstOrDefault();
						if (singleReinfGroup == null) { return string.Empty; }
						return singleReinfGroup.Name;
					}
					if (reinfGroup.HasAttribute<IReinfAroundDeviceParam>())
					{
						var singleReinfGroup = ((Model2DBase)reinfGroup).GetAttributesOfType<IReinfAroundDeviceParam>().FirstOrDefault();
						if (singleReinfGroup == null) { return string.Empty; }
						return singleReinfGroup.Name;
					}
					if (reinfGroup.HasAttribute<IReinforcementNetParam>())
					{
						var singleReinfGroup = ((Model2DBase)reinfGroup).GetAttributesOfType<IReinforcementNetParam>().FirstOrDefault();
						if (singleReinfGroup == null) { return string.Empty; }
						return singleReinfGroup.Name;
					}
					if (reinfGroup.HasAttribute<IHangingParam>())
					{
						var singleReinfGroup = ((Model2DBase)reinfGroup).GetAttributesOfType<IHangingParam>().FirstOrDefault();
						if (singleReinfGroup == null) { return string.Empty; }
						return singleReinfGroup.Name;
					}
					if (reinfGroup.HasAttribute<IInclinedReinfBarParam>())
					{
						var singleReinfGroup = ((Model2DBase)reinfGroup).GetAttributesOfType<IInclinedReinfBarParam>().FirstOrDefault();
						if (singleReinfGroup == null) { return string.Empty; }
						return singleReinfGroup.Name;
					}
					if (reinfGroup.HasAttribute<IPointSupportDistributedParam>())
					{
						var singleReinfGroup = ((Model2DBase)reinfGroup).GetAttributesOfType<IPointSupportDistributedParam>().FirstOrDefault();
						if (singleReinfGroup == null) { return string.Empty; }
						return singleReinfGroup.Name;
					}
					if (reinfGroup.HasAttribute<IPartiallyLoadedAreaParam>())
					{
						var singleReinfGroup = ((Model2DBase)reinfGroup).GetAttributesOfType<IPartiallyLoadedAreaParam>().FirstOrDefault();
						if (singleReinfGroup == null) { return string.Empty; }
						return singleReinfGroup.Name;
					}
					if (reinfGroup.HasAttribute<IPointLoadParam>())
					{
						var singleReinfGroup = ((Model2DBase)reinfGroup).GetAttributesOfType<IPointLoadParam>().FirstOrDefault();
						if (singleReinfGroup == null) { return string.Empty; }
						return singleReinfGroup.Name;
					}
					if (reinfGroup.HasAttribute<IPrestressingTendonDataParam>())
					{
						var singleReinfGroup = ((Model2DBase)reinfGroup).GetAttributesOfType<IPrestressingTendonDataParam>().FirstOrDefault();
						if (singleReinfGroup == null) { return string.Empty; }
						return singleReinfGroup.Name;
					}
					throw new NotImplementedException("GetMinMaxValue1DItem");
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Tendon variant: the owning group is found by matching UniqueId among ITendon2D children,
		/// and the first matching group wins.
		/// </summary>
		private string GetMinMaxValue1DItem(MinMaxTendonValue1D value)
		{
			if (value != null && value.Tendon != null && ModelProvider.ModelDR2D != null)
			{
				var reinfGroup = ModelProvider.ModelDR2D.Member.Groups.FirstOrDefault(group => group.Children.OfType<ITendon2D>().Any(r => r.UniqueId == value.Tendon.UniqueId));
				if (reinfGroup != null)
				{
					// Only prestressing tendon data is recognised here. A tendon group without it
					// throws NotImplementedException, while a missing group or model returns an
					// empty string.
					if (reinfGroup.HasAttribute<IPrestressingTendonDataParam>())
					{
						var singleReinfGroup = ((Model2DBase)reinfGroup).GetAttributesOfType<IPrestressingTendonDataParam>().FirstOrDefault();
						if (singleReinfGroup == null) { return string.Empty; }
						return singleReinfGroup.Name;
					}
					throw new NotImplementedException("GetMinMaxValue1DItem");
				}
			}

			return string.Empty;
		}
	}
}
