/*
 * Builds the summary rows of ultimate-limit-state checks for a set of calculation cases and adds
 * them to a dictionary the caller supplies, keyed by a running counter. One extreme ULS result is
 * chosen first. Two increment indices are derived from it: the one the caller requests and the one
 * at failure. Each row reads its governing value at the first index and a capped last-increment
 * value at the second. Rows are added in a fixed order (applied load, concrete, concrete in
 * tension, reinforcement, tendons, bond), and all but the concrete and reinforcement rows depend
 * on flags or on values being found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SyneLin.DRDesignCalculator.Result;
using CI.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using DRDModeler.ViewModels;
using System.Collections;
using PrideZa.Diagnostics;
using System.Windows;
using static GALVENO.Extension;
using DRDModeler.ViewModels.CheckTables;
using CI.Common.UnitConverters;
using SyneLin.DRDesign.SolverLogger;

namespace DRDModeler.DRDPlugIn
{
	public partial class CheckDispatcher
	{
		/// <summary>
		/// Adds rows with keys 1, 2, 3 and so on to summaryDict. Dictionary.Add throws on an
		/// existing key, so the dictionary must not already hold those keys. The flags switch the
		/// applied-load and concrete-tension rows on. summaryInfo chooses between short and long
		/// captions, and achievementSummary chooses the concrete quantity used to find the
		/// governing element.
		/// </summary>
		private void SetCheckResultSummary(Dictionary<int, SummaryCheckResData> summaryDict, CheckResultsData checkData, IDictionary<int, DRCalcCase> calcCases, int actualIncrementIndex, ArcLengthIncremetType arcLengthIncremetType, bool summaryInfo,
				bool appliedLoad, bool concreteTension, bool achievementSummary)
		{
			// Extreme ULS result over all the given cases; every row below reads from this one
			// result.
			var drdResultULS = GetExtremeDRDResultForCalcCases(calcCases, CombinationType.ULS);
			// Nothing is added when there is no extreme ULS result and no ULS combination is
			// available. If a combination is available but there is no result, the method goes on
			// and builds every row from zero values with empty names.
			if (drdResultULS == null && !IsAvailableCombination(calcCases, CombinationType.ULS))
			{
				return;
			}

			// Running key shared by all rows; each row advances it just before it is stored.
			int id = 0;

			//index for limit states on Increments of Maximum Loads (2D model)
			int incrementIndex = GetActualIncrementIndex(drdResultULS, actualIncrementIndex, arcLengthIncremetType);
			// Load coefficient reached at the requested increment. It is NaN when there is no
			// result or when the index is not below the count of coefficients. For example,
			// coefficients {0.2, 0.5, 0.8} with index 2 give 0.8.
			double actualIncrement = drdResultULS != null && incrementIndex < drdResultULS.IncrementCoeffs.Count() ? drdResultULS.IncrementCoeffs.ElementAt(incrementIndex) : double.NaN;			
			// The cached critical data supplies the item name and the check point for the
			// applied-load row only.
			SummaryCheckResData checkChachedResult = GetSummaryCheckCriticalData(drdResultULS, incrementIndex, summaryInfo);

			//index for limit state Failure (2D model)
			int failturelIndex = GetActualIncrementIndex(drdResultULS, -1, ArcLengthIncremetType.Failure);
			// The same read at the failure increment; a missing value becomes NaN in the same way
			// and is handled by the NaN tests below.
			double incrementLastIncrement = drdResultULS != null &&  failturelIndex < drdResultULS.IncrementCoeffs.Count() ? drdResultULS.IncrementCoeffs.ElementAt(failturelIndex) : double.NaN;
			// True when the failure coefficient is known and lies below 1 under a tolerance of
			// 0.01. A coefficient of 0.92 gives true, while 1.0 or NaN gives false. Every later
			// row copies this flag.
			bool notAppliedAllLoadLastIncrement = !double.IsNaN(incrementLastIncrement) && IsLesser(incrementLastIncrement, 1, 0.01);

			if (appliedLoad)
			{
				SummaryCheckResData check = new SummaryCheckResData();
				check.Name = Properties.Resources.AppLoad;
				if (drdResultULS != null)
				{
					check.SubCaseType = GetDrdResultSubCaseType(drdResultULS, incrementIndex, drDesignSetup.SolverCalculationMethod);
					check.CalcCaseType = drdResultULS != null ? drdResultULS.CalcCase.CalcCaseType : CalcCaseType.None;
					check.IncludePrestressing = drdResultULS != null ? drdResultULS.CalcCase.Tendons.Any() : false;
					// The check value is the reciprocal of the load coefficient, so reaching 0.8
					// of the load gives 1.25 against the limit of 1. A coefficient within 1e-3 of
					// zero, or NaN, gives 1000 instead, so no division by zero occurs.
					check.CheckValue = IsZero(actualIncrement, 1e-3) || double.IsNaN(actualIncrement) ? 1000 : 1 / actualIncrement;
					// The same rule at the failure increment: a coefficient of 0.95 gives about
					// 1.053, and NaN gives 1000.
					check.CheckValueLastIncrement = IsZero(incrementLastIncrement, 1e-3) || double.IsNaN(incrementLastIncrement) ? 1000 : 1 / incrementLastIncrement;
					check.LimitCheckValue = 1;
					check.IsCalculated = true;
					check.CalcCaseId = drdResultULS.CalcCase.Id;
					check.CalcCaseName = drdResultULS.CalcCase.Name;
					check.Increment = actualIncrement;
					check.CalcCaseType = drdResultULS.CalcCase.CalcCaseType;
					check.ItemName = checkChachedResult != null ? checkChachedResult.ItemName : null;
					check.CheckPoint = checkChachedResult != null ? checkChachedResult.CheckPoint : new Point();
					StraightConverter converter = new CheckValueConverter();
					// The message is the coefficient formatted in "default" mode followed by 1.0
					// formatted in "signOnly" mode. Call this pair X; the prefixed messages below
					// repeat X for each load group.
					check.CheckMessage = string.Format("{0}{1}", (string)converter.Convert(actualIncrement, typeof(string), "default", null),
						converter.Convert(1.0, typeof(string), "signOnly", null));
					// Only characteristic-resistance cases get a message per load group; every
					// other case type keeps the plain message.
					if (drdResultULS.CalcCase.CalcCaseType == CalcCaseType.CharacteristicResistance)
					{
						bool isPrestressing = check.IncludePrestressing;

						// Tendon gives PX. Other gives GX, or PX, GX when the case has tendons.
						// Live gives GX, VX, or PX, GX, VX with tendons. Any other sub-case leaves
						// X unchanged.
						switch (check.SubCaseType)
						{
							case SubCaseType.Tendon:
								check.CheckMessage = string.Format("P{0}", check.CheckMessage);
								break;

							case SubCaseType.Other:
								if (isPrestressing)
								{
									check.CheckMessage = string.Format("P{0}{1}, G{2}", (string)converter.Convert(actualIncrement, typeof(string), "default", null),
									converter.Convert(1.0, typeof(string), "signOnly", null), check.CheckMessage);
								}
								else
								{
									check.CheckMessage = string.Format("G{0}", check.CheckMessage);
								}
								break;

							case SubCaseType.Live:
								if (isPrestressing)
								{
									check.CheckMessage = string.Format("P{0}{1}, G{2}{3}, V{4}", (string)converter.Convert(actualIncrement, typeof(string), "default", null),
										converter.Convert(1.0, typeof(string), "signOnly", null), (string)converter.Convert(actualIncrement, typeof(string), "default", null),
										converter.Convert(1.0, typeof(string), "signOnly", null), check.CheckMessage);
								}
								else
								{
									check.CheckMessage = string.Format("G{0}{1}, V{2}", (string)converter.Convert(actualIncrement, typeof(string), "default", null),
										converter.Convert(1.0, typeof(string), "signOnly", null), check.CheckMessage);
								}
								break;
						}
					}
					// The long message copies the final short message, prefixes included.
					check.LongCheckMessage = check.CheckMessage;
				}
				else
				{
					// Without a result the applied-load row is still added, marked not calculated
					// and with empty texts.
					check.IsCalculated = false;
					check.CheckMessage = string.Empty;
					check.CalcCaseName = string.Empty;
				}
				// The check type is set on both branches, so the row is recognisable even when it
				// holds no result.
				check.CheckType = SummaryCheckResData.SummaryCheckType.AppliedLoad;
				check.Id = ++id;
				summaryDict.Add(id, check);
			}

			//concrete max ratios
			Element2DValue concreteRatioElem = achievementSummary ? Element2DValue.CheckTimeElement : Element2DValue.NormalConcreteStrainAverage;
			// Null when there is no 2D model or member. Walls, reinforcements and tendons are all
			// gathered this way and passed to the maximum searches.
			IEnumerable<Wall2D> walls = ModelProvider.ModelDR2D != null && ModelProvider.ModelDR2D.Member != null ? ModelProvider.ModelDR2D.Member.Parts.OfType<Wall2D>() : null;
			// Governing concrete element at the requested increment. It is found by the check-time
			// value for achievement summaries and by the average normal strain otherwise; with no
			// result the search is skipped.
			MinMaxValue2D maxConcreteCriteria = drdResultULS != null ? GetMaxCriteriaConrete(walls, drdResultULS, incrementIndex, concreteRatioElem, true) : null;
			// All stored values of that governing element, read below for the strain and stress
			// ratios.
			Element2DValues maxConcreteCriteriaValues = maxConcreteCriteria != null ? drdResultULS.GetElement2DValues(maxConcreteCriteria) : null;
			//reinforcement max ratios						
			IEnumerable<IReinforcement2D> allReinforcements = ModelProvider.ModelDR2D != null && ModelProvider.ModelDR2D.Member != null ? ModelProvider.ModelDR2D.Member.AllReinforcements : null;
			MinMaxValue1D maxReinforcementCriteria = drdResultULS != null ? GetMaxCriteriaReinforcement(allReinforcements, drdResultULS, incrementIndex, Element1DValue.SteelStress, true) : null;
			Element1DValues maxReinforcementCriteriaValues = maxReinforcementCriteria != null ? drdResultULS.GetElement1DValues(maxReinforcementCriteria) : null;
			//tendon max ratios
			IEnumerable<ITendon2D> allTendons = ModelProvider.ModelDR2D != null && ModelProvider.ModelDR2D.Member != null ? ModelProvider.ModelDR2D.Member.AllTendons : null;
			MinMaxTendonValue1D maxTendonCriteria = drdResultULS != null ? GetMaxCriteriaTendon(allTendons, drdResultULS, incrementIndex, Element1DValue.SteelStress, true) : null;
			Element1DTendonValues maxTendonCriteriaValues = maxTendonCriteria != null ? drdResultULS.GetElement1DValues(maxTendonCriteria) : null;

			//averaging using
			bool isAveragingCheck = !drDesignSetup.UseAveragingOnConcreteStrain;

			//concrete max ratio CheckResData				
			SummaryCheckResData concreteCheck = null;

			// Short captions are used when summaryInfo is set and the ULS strength captions
			// otherwise; each later row picks its caption the same way.
			string checkType = summaryInfo ? Properties.Resources.Concrete : Properties.Resources.UlsStrengthConcrete;
			// A maximum at or above zero, within a tolerance of 1e-6, counts as found. A negative
			// value or a missing maximum takes the else branch, which uses zeros.
			if (maxConcreteCriteria != null && IsGreaterOrEqual(maxConcreteCriteria.Value, 0, 0.000001))
			{
				string concretePart = maxConcreteCriteria.Part!=null ? maxConcreteCriteria.Part.Name :string.Empty;
				double concreteEpsLimitPercentage = 0;
				// A missing value list or a missing key leaves the ratio at 0 rather than failing.
				if (maxConcreteCriteriaValues == null || !(maxConcreteCriteriaValues.Values.TryGetValue(Element2DValue.NormalConcreteStrainAverage, out concreteEpsLimitPercentage))) concreteEpsLimitPercentage = 0;
				double concreteSigmaLimitPercentage = 0;
				if (maxConcreteCriteriaValues == null || !(maxConcreteCriteriaValues.Values.TryGetValue(Element2DValue.CheckTimeElement, out concreteSigmaLimitPercentage))) concreteSigmaLimitPercentage = 0;
				// The strain-ratio caption is passed only when averaging of concrete strain is on.
				// isAveragingCheck holds the inverse of that same setting.
				bool additionalDisplayResult = drDesignSetup.UseAveragingOnConcreteStrain;
				string additionalDisplayCaption = additionalDisplayResult ? @"εc/εc,lim:" : null;
				concreteCheck = GetSummaryCheckResData(drdResultULS, maxConcreteCriteria.Value, concreteEpsLimitPercentage, concreteSigmaLimitPercentage, actualIncrement, checkType, concretePart, true, isAveragingCheck, additionalDisplayCaption, @"σc/σc,lim:");
			}
			else
			{
				// The same row is built with zero values, an empty part and the flag false instead
				// of true, so a concrete row is added in every case that gets this far.
				concreteCheck = GetSummaryCheckResData(drdResultULS, 0.0, 0.0, 0.0, actualIncrement, checkType, string.Empty, false, isAveragingCheck, null, @"σc/σc,lim:");
			}

			// The failure-increment search always uses the average normal strain, whichever
			// quantity chose the governing element above.
			MinMaxValue2D maxConcreteCriteriaLastIncrement = drdResultULS != null ? GetMaxCriteriaConrete(walls, drdResultULS, failturelIndex, Element2DValue.NormalConcreteStrainAverage, true) : null;
			// The value is capped at 10, so a ratio of 12.5 is stored as 10. When no maximum is
			// found the value is 0.
			concreteCheck.CheckValueLastIncrement = maxConcreteCriteriaLastIncrement != null ? Math.Min(maxConcreteCriteriaLastIncrement.Value, 10.0) : 0;
			concreteCheck.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
			concreteCheck.SubCaseType = GetDrdResultSubCaseType(drdResultULS, incrementIndex, drDesignSetup.SolverCalculationMethod);
			concreteCheck.CalcCaseType = drdResultULS != null ? drdResultULS.CalcCase.CalcCaseType : CalcCaseType.None;
			concreteCheck.IncludePrestressing = drdResultULS != null ? drdResultULS.CalcCase.Tendons.Any() : false;
			concreteCheck.CheckType = SummaryCheckResData.SummaryCheckType.Concrete;
			// Identified by the governing wall part, or 0 when there is none; UniqueId takes the
			// same value.
			concreteCheck.OperationId = (maxConcreteCriteria != null && maxConcreteCriteria.Part != null) ? maxConcreteCriteria.Part.OperationId : 0;
			concreteCheck.UniqueId = concreteCheck.OperationId;
			// The counter advances first and Id takes the advanced value. The dictionary key is
			// the same value, so keys run on from the applied-load key without repeating.
			concreteCheck.Id = ++id;
			summaryDict.Add(id, concreteCheck);

			// The tension row is optional. When present it takes the key between the concrete and
			// reinforcement rows, so every later key moves up by one.
			if (concreteTension)
			{
				//maximum value of  concrete tension 
				SummaryCheckResData concreteTensionCheck = null;

				// The governing element is chosen by concrete stress at the requested increment.
				MinMaxValue2D maxConcreteTensionCriteria = drdResultULS != null ? GetMaxCriteriaConrete(walls, drdResultULS, incrementIndex, Element2DValue.ConcreteStress, true) : null;
				checkType = Properties.Resources.ConcreteInTension;
				if (maxConcreteTensionCriteria != null && IsGreaterOrEqual(maxConcreteTensionCriteria.Value, 0, 0.000001))
				{
					string concretePart = maxConcreteTensionCriteria.Part != null ? maxConcreteTensionCriteria.Part.Name : string.Empty;
					Element2DValues maxConcreteTensionCriteriaValues = maxConcreteTensionCriteria != null ? drdResultULS.GetElement2DValues(maxConcreteTensionCriteria) : null;
					double concreteEpsLimitPercentage = 0;
					if (maxConcreteTensionCriteriaValues == null || !(maxConcreteTensionCriteriaValues.Values.TryGetValue(Element2DValue.NormalConcreteStrainAverage, out concreteEpsLimitPercentage))) concreteEpsLimitPercentage = 0;
					double concreteSigmaLimitPercentage = 0;
					// The stress ratio is read from ConcreteStress here, not from the check-time
					// value used by the compression row.
					if (maxConcreteTensionCriteriaValues == null || !(maxConcreteTensionCriteriaValues.Values.TryGetValue(Element2DValue.ConcreteStress, out concreteSigmaLimitPercentage))) concreteSigmaLimitPercentage = 0;

					concreteTensionCheck = GetSummaryCheckResData(drdResultULS, maxConcreteTensionCriteria.Value, concreteEpsLimitPercentage, concreteSigmaLimitPercentage,
						actualIncrement, checkType, concretePart, true, isAveragingCheck, null, @"σc/σc,lim:");

				}
				else
				{
					concreteTensionCheck = GetSummaryCheckResData(drdResultULS, 0.0, 0.0, 0.0, actualIncrement, checkType, string.Empty, false, isAveragingCheck, null, @"σc/σc,lim:");
				}
				// The last-increment value reuses the current-increment maximum found above,
				// capped at 10; tension has no search at the failure index.
				concreteTensionCheck.CheckValueLastIncrement = maxConcreteTensionCriteria != null ? Math.Min(maxConcreteTensionCriteria.Value, 10.0) : 0;
				concreteTensionCheck.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
				concreteTensionCheck.SubCaseType = GetDrdResultSubCaseType(drdResultULS, incrementIndex, drDesignSetup.SolverCalculationMethod);
				concreteTensionCheck.CalcCaseType = drdResultULS != null ? drdResultULS.CalcCase.CalcCaseType : CalcCaseType.None;
				concreteTensionCheck.IncludePrestressing = drdResultULS != null ? drdResultULS.CalcCase.Tendons.Any() : false;
				concreteTensionCheck.CheckType = SummaryCheckResData.SummaryCheckType.ConcreteTension;
				concreteTensionCheck.OperationId = (maxConcreteTensionCriteria != null && maxConcreteTensionCriteria.Part != null) ? maxConcreteTensionCriteria.Part.OperationId : 0;
				concreteTensionCheck.UniqueId = concreteTensionCheck.OperationId;
				concreteTensionCheck.Id = ++id;
				// This is set after the builder runs, so the tension row is always marked not
				// calculated, whatever GetSummaryCheckResData set.
				concreteTensionCheck.IsCalculated = false;
				
				summaryDict.Add(id, concreteTensionCheck);
			}

			//reinforcement max ratio CheckResData			
			SummaryCheckResData reinforcementCheck = null;

			checkType = summaryInfo ? Properties.Resources.Reinforcement : Properties.Resources.UlsStrengthReinforcement;
			if (maxReinforcementCriteria != null && IsGreaterOrEqual(maxReinforcementCriteria.Value, 0, 0.000001))
			{
				// The name of the governing reinforcement item comes from GetMinMaxValue1DItem,
				// which the tendon and bond rows also use.
				string rePart = GetMinMaxValue1DItem(maxReinforcementCriteria);

				double reinforcementEpsLimitPercentage = 0;
				// The strain ratio comes from SteelStrain and the stress ratio from SteelStress; a
				// missing entry gives 0.
				if (maxReinforcementCriteriaValues == null || !(maxReinforcementCriteriaValues.Values.TryGetValue(Element1DValue.SteelStrain, out reinforcementEpsLimitPercentage))) reinforcementEpsLimitPercentage = 0;
				double reinforcementSigmaLimitPercentage = 0;
				if (maxReinforcementCriteriaValues == null || !(maxReinforcementCriteriaValues.Values.TryGetValue(Element1DValue.SteelStress, out reinforcementSigmaLimitPercentage))) reinforcementSigmaLimitPercentage = 0;
				reinforcementCheck = GetSummaryCheckResData(drdResultULS, maxReinforcementCriteria.Value, reinforcementEpsLimitPercentage, reinforcementSigmaLimitPercentage,
					actualIncrement, checkType, rePart, true, isAveragingCheck, @"εs/εs,lim:", @"σs/σs,lim:");
			}
			else
			{
				reinforcementCheck = GetSummaryCheckResData(drdResultULS, 0.0, 0.0, 0.0,
					actualIncrement, checkType, string.Empty, false, isAveragingCheck, @"εs/εs,lim:", @"σs/σs,lim:");
			}

			// The failure-increment search uses steel stress, the same quantity that chose the
			// governing bar.
			MinMaxValue1D maxReinforcementCriteriaLastIncrement = drdResultULS != null ? GetMaxCriteriaReinforcement(allReinforcements, drdResultULS, failturelIndex, Element1DValue.SteelStress, true) : null;
			reinforcementCheck.CheckValueLastIncrement = maxReinforcementCriteriaLastIncrement != null ? Math.Min(maxReinforcementCriteriaLastIncrement.Value, 10.0) : 0;
			reinforcementCheck.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
			reinforcementCheck.SubCaseType = GetDrdResultSubCaseType(drdResultULS, incrementIndex, drDesignSetup.SolverCalculationMethod);
			reinforcementCheck.CalcCaseType = drdResultULS != null ? drdResultULS.CalcCase.CalcCaseType : CalcCaseType.None;
			reinforcementCheck.IncludePrestressing = drdResultULS != null ? drdResultULS.CalcCase.Tendons.Any() : false;
			reinforcementCheck.CheckType = SummaryCheckResData.SummaryCheckType.Reinforcement;
			// Reinforcement rows take OperationId and UniqueId separately from the governing
			// reinforcement, whereas concrete rows copy one id into both.
			reinforcementCheck.OperationId = (maxReinforcementCriteria != null && maxReinforcementCriteria.Reinforcement != null) ? maxReinforcementCriteria.Reinforcement.OperationId : 0;
			reinforcementCheck.UniqueId = (maxReinforcementCriteria != null && maxReinforcementCriteria.Reinforcement != null) ? maxReinforcementCriteria.Reinforcement.UniqueId : 0;
			reinforcementCheck.Id = ++id;
			summaryDict.Add(id, reinforcementCheck);

			// tendon max ratio CheckResData 			
			SummaryCheckResData tendonCheck = null;

			// The tendon row follows the reinforcement pattern, with the search run over tendons
			// instead of bars.
			checkType = summaryInfo ? Properties.Resources.Tendons : Properties.Resources.UlsStrengthTendon;
			if (maxTendonCriteria != null && IsGreaterOrEqual(maxTendonCriteria.Value, 0, 0.000001))
			{
				string tePart = GetMinMaxValue1DItem(maxTendonCriteria);

				double tendonEpsLimitPercentage = 0;
				if (maxTendonCriteriaValues == null || !(maxTendonCriteriaValues.Values.TryGetValue(Element1DValue.SteelStrain, out tendonEpsLimitPercentage))) tendonEpsLimitPercentage = 0;
				double tendonSigmaLimitPercentage = 0;
				if (maxTendonCriteriaValues == null || !(maxTendonCriteriaValues.Values.TryGetValue(Element1DValue.SteelStress, out tendonSigmaLimitPercentage))) tendonSigmaLimitPercentage = 0;
				tendonCheck = GetSummaryCheckResData(drdResultULS, maxTendonCriteria.Value, tendonEpsLimitPercentage, tendonSigmaLimitPercentage
					, actualIncrement, checkType, tePart, true, isAveragingCheck, @"εs/εs,lim:", @"σs/σs,lim:");
			}
			else
			{
				tendonCheck = GetSummaryCheckResData(drdResultULS, 0.0, 0.0, 0.0,
					actualIncrement, checkType, string.Empty, false, isAveragingCheck, @"εs/εs,lim:", @"σs/σs,lim:");
			}

			// Steel stress maximum over tendons at the failure increment; it is null when there is
			// no result.
			MinMaxTendonValue1D maxTendonCriteriaLastIncrement = drdResultULS != null ? GetMaxCriteriaTendon(allTendons, drdResultULS, failturelIndex, Element1DValue.SteelStress, true) : null;
			// The tendon row is stored only when both the current and the failure-increment maxima
			// exist. Otherwise the built row is dropped, the counter does not advance, and the
			// bond row takes the next key.
			if (maxTendonCriteria != null && maxTendonCriteriaLastIncrement != null)
			{
				tendonCheck.CheckValueLastIncrement = maxTendonCriteriaLastIncrement != null ? Math.Min(maxTendonCriteriaLastIncrement.Value, 10.0) : 0;
				tendonCheck.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
				tendonCheck.SubCaseType = GetDrdResultSubCaseType(drdResultULS, incrementIndex, drDesignSetup.SolverCalculationMethod);
				tendonCheck.CalcCaseType = drdResultULS != null ? drdResultULS.CalcCase.CalcCaseType : CalcCaseType.None;
				tendonCheck.IncludePrestressing = drdResultULS != null ? drdResultULS.CalcCase.Tendons.Any() : false;
				tendonCheck.CheckType = SummaryCheckResData.SummaryCheckType.Tendon;
				tendonCheck.OperationId = (maxTendonCriteria != null && maxTendonCriteria.Tendon != null) ? maxTendonCriteria.Tendon.OperationId : 0;
				tendonCheck.UniqueId = (maxTendonCriteria != null && maxTendonCriteria.Tendon != null) ? maxTendonCriteria.Tendon.UniqueId : 0;
				tendonCheck.Id = ++id;
				summaryDict.Add(id, tendonCheck);
			}

			// bond check
			if (drDesignSetup != null && drDesignSetup.UseBondModel)
			{
				// The bond row exists only when the setup enables the bond model. Its governing
				// reinforcement has the largest maximal bond ratio at the requested increment.
				MinMaxValue1D maxBondCheck = drdResultULS != null ? GetMaxCriteriaReinforcement(allReinforcements, drdResultULS, incrementIndex, Element1DValue.MaximalBondRatio, true) : null;
				Element1DValues maxBondValues = maxBondCheck != null ? drdResultULS.GetElement1DValues(maxBondCheck) : null;
				SummaryCheckResData bondCheck = null;
				checkType = summaryInfo ? Properties.Resources.Bond : Properties.Resources.BondModelCheck;
				if (maxBondCheck != null && IsGreaterOrEqual(maxBondCheck.Value, 0, 0.000001))
				{
					string itemName = GetMinMaxValue1DItem(maxBondCheck);
					double bondEpsLimitPercentage = 0;
					// Bond slip fills the strain-ratio slot and the maximal bond ratio fills the
					// stress-ratio slot, shown under the caption τb/fbd.
					if (maxBondValues == null || !(maxBondValues.Values.TryGetValue(Element1DValue.BondSlip, out bondEpsLimitPercentage))) bondEpsLimitPercentage = 0;
					double bondSigmaLimitPercentage = 0;
					if (maxBondValues == null || !(maxBondValues.Values.TryGetValue(Element1DValue.MaximalBondRatio, out bondSigmaLimitPercentage))) bondSigmaLimitPercentage = 0;
					bondCheck = GetSummaryCheckResData(drdResultULS, maxBondCheck.Value, bondEpsLimitPercentage, bondSigmaLimitPercentage, actualIncrement,
						checkType, itemName, true, isAveragingCheck, null, @"τb/fbd:");
				}
				else
				{
					bondCheck = GetSummaryCheckResData(drdResultULS, 0.0, 0.0, 0.0, actualIncrement, checkType, string.Empty, false, isAveragingCheck, null, @"τb/fbd:");
				}

				// The failure-increment search uses the same bond ratio, and the result is capped
				// at 10 below.
				MinMaxValue1D maxBondCriteriaLastIncrement = drdResultULS != null ? GetMaxCriteriaReinforcement(allReinforcements, drdResultULS, failturelIndex, Element1DValue.MaximalBondRatio, true) : null;
				bondCheck.CheckValueLastIncrement = maxBondCriteriaLastIncrement != null ? Math.Min(maxBondCriteriaLastIncrement.Value, 10.0) : 0;
				bondCheck.NotAppliedAllLoadLastIncrement = notAppliedAllLoadLastIncrement;
				bondCheck.SubCaseType = GetDrdResultSubCaseType(drdResultULS, incrementIndex, drDesignSetup.SolverCalculationMethod);
				bondCheck.CalcCaseType = drdResultULS != null ? drdResultULS.CalcCase.CalcCaseType : CalcCaseType.None;
				bondCheck.IncludePrestressing = drdResultULS != null ? drdResultULS.CalcCase.Tendons.Any() : false;
				bondCheck.CheckType = SummaryCheckResData.SummaryCheckType.BondModel;
				bondCheck.OperationId = (maxBondCheck != null && maxBondCheck.Reinforcement != null) ? maxBondCheck.Reinforcement.OperationId : 0;
				bondCheck.UniqueId = (maxBondCheck != null && maxBondCheck.Reinforcement != null) ? maxBondCheck.Reinforcement.UniqueId : 0;
				bondCheck.Id = ++id;
				// The bond row always comes last, so its key equals the total number of rows
				// added.
				summaryDict.Add(id, bondCheck);
			}
		}

		/// <summary>
		/// Returns the sub-case type of the result at the given increment, or None when there is no
		/// result.
		/// </summary>
		private static SubCaseType GetDrdResultSubCaseType(IDRDResultNonLinear drdResult, int increment, SolverCalculationMethod solverCalculationMethod)
		{
			return drdResult != null ? drdResult.GetSubCaseTypeByIncrement(increment) : SubCaseType.None;
		}

		/// <summary>
		/// Calls GetActualIncrementIndexSLS with -1 and then looks up the sub-case at the increment
		/// passed in. Returns None when there is no result.
		/// </summary>
		private static SubCaseType GetDrdResultSubCaseTypeSLS(IDRDResultNonLinear drdResult, int increment, SLSModelType modelType)
		{
			if (drdResult != null)
			{
				GetActualIncrementIndexSLS(drdResult, -1, modelType);
				return drdResult.GetSubCaseTypeByIncrement(increment);
			}
			return SubCaseType.None;
		}
	}
}
