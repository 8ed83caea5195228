/*
 * Supplies the headers, visibility flags and result lists for the check results summary tables.
 * Header properties read the first item of a loaded result list and build a label from its calc
 * case, increment name and localized format strings. When no usable item exists, they return null
 * or the no-results text. Most list properties return null when HasResults reports nothing for
 * myResultsWr, and otherwise reload their cached list when its item count differs from the
 * matching collection in myResultsWr. Visibility flags combine ShowChecksData, the controller's
 * case selection mode, mesh setup and whether the DAL has ULS or SLS combinations.
 */
using SyneLin.OpenModel.Model;
using SyneLin.WsBase;
using DRDModeler.DRDPlugIn.ImperfectionFM;
using DRDModeler.DRDPlugIn.ImperfectionPC;
using System;
using System.Linq;
using System.Collections.Generic;
using SyneLin.Common.PlugIn;
using SyneLin.DRDesign;
using CI.Common.UnitConverters;
using CI.Common.UnitConverters.UnitTemplates;
using System.Windows;
using DRDModeler.DRDModelView;
using DRDModeler.DRDPlugIn.ImperfectionMCG;
using SyneLin.OpenModel.Result;
using SyneLin.Controls;
using SyneLin.TaskItems;
using DRDModeler.DRDPlugIn.PartiallyLoadedArea;
using SyneLin.Common;
using CI.DataTypes;
using CI.Geometry2D;

namespace DRDModeler.DRDPlugIn
{
	public partial class TaskCheckVM : VMControllerChild<DRDEditorVM, CheckSetupDataWr, IDRDEditorDAL>
	{
		/// <summary>
		/// Shown only when stress limitation results exist and at least one item is a reinforcement
		/// result; with no StressLimitation list the column stays hidden.
		/// </summary>
		public bool StressLimitationCheckReinforcementHeaderVisibility
		{
			get
			{
				if (StressLimitation != null)
				{
					return StressLimitation.Items.Any(re => re.IsReinforcement);
				}

				return false;
			}
		}

		/// <summary>
		/// Returns a header only when there are reinforcement items but no concrete item. A list
		/// holding only reinforcement rows gets the calc-case text, while a single concrete row
		/// makes this null.
		/// </summary>
		public string StressLimitationCheckReinforcementHeaderResultFor
		{
			get
			{
				StressCheckResDataVM a = StressLimitation != null && StressLimitation.Items.Any() ? StressLimitation.Items.FirstOrDefault(re => re.IsConcrete) : null;
				StressCheckResDataVM b = StressLimitation != null && StressLimitation.Items.Any() ? StressLimitation.Items.FirstOrDefault(re => re.IsReinforcement) : null;
				if (a == null && b != null)
				{
					return string.Format(StringTable.Get(69393), ModelResultsViewResx.CalcCase);
				}
				return null;
			}
		}
		
		/// <summary>
		/// Takes the label from the first reinforcement item; a missing item or a result case Id of
		/// 0 or less gives null.
		/// </summary>
		public string StressLimitationCheckReinforcementHeaderCombiName
		{
			get
			{
				StressCheckResDataVM a = StressLimitation != null && StressLimitation.Items.Any() ? StressLimitation.Items.FirstOrDefault(re => re.IsReinforcement) : null;
				if (a != null)
				{
					if (a.Data.ResultCase.Id > 0)
					{
						// When an increment name is present, it is folded into the case name
						// before the final format, so the label carries the combination text, case
						// type and extended prefix.
						string prefix = GetResultCaseName(a.Data.ResultCase.CaseKey);
						{
							if (!string.IsNullOrEmpty(a.Data.ResultCase.IncrementName))
								prefix = string.Format(StringTable.Get(68955), prefix, a.Data.ResultCase.IncrementName);
							return string.Format(StringTable.Get(69431), ModelResultsViewResx.Combination, a.Data.ResultCase.Type, prefix);
						}
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Uses only the first deflection item. An empty or missing list shows the no-results text
		/// instead of null, unlike the stress headers.
		/// </summary>
		public string CalcCaseCheckDeflectionName
		{
			get
			{
				DeflectionCheckResDataVM a = DeflectionCheck != null && DeflectionCheck.Items.Any() ? DeflectionCheck.Items.FirstOrDefault() : null;
				if (a == null)
				{
					return ModelResultsViewResx.NoResults;
				}
				return GetCalcCaseName(a.CalcCase.Name, a.IncrementName, a.LoadCaseId);
			}
		}

		/// <summary>
		/// A load case id of 0 or less counts as no results, so callers need no separate check.
		/// With id 3 and increment "2", the calc-case prefix is built first and then extended with
		/// the increment.
		/// </summary>
		private string GetCalcCaseName(string calcCaseName, string incrementString, int loadCaseId)
		{
			if (loadCaseId > 0)
			{
				string prefix = string.Format(StringTable.Get(69460), ModelResultsViewResx.CalcCase, calcCaseName);
				{
					if (!string.IsNullOrEmpty(incrementString))
						prefix = string.Format(StringTable.Get(68859), prefix, incrementString);
					return prefix;
				}
			}
			return ModelResultsViewResx.NoResults;
		}

		/// <summary>
		/// Built from the first Summary item through GetCheckResultTableHeader.
		/// </summary>
		public string CodeAssessment
		{
			get
			{
				return GetCheckResultTableHeader(ModelResultsViewResx.CodeAssessment);
			}
		}

		/// <summary>
		/// Shown only in Selected case mode, and then only when ShowChecksData is set.
		/// </summary>
		public bool CodeAssessmentVisibility
		{
			get
			{
				if (Controller.CaseSelectType == CaseCaseSelectType.Selected)
				{
					return ShowChecksData;
				}
				return false;
			}
		}

		/// <summary>
		/// Reads the OverallCheck list instead of Summary, and uses a different format that adds
		/// overall-check text when an increment is present.
		/// </summary>
		public string SummaryReaction
		{
			get
			{
				return GetOveralCheckResultTableHeader(ModelResultsViewResx.SummaryReaction);
			}
		}

		/// <summary>
		/// Only the Standard and Detailed summary types show the group table; any other type hides
		/// it.
		/// </summary>
		public bool SummaryGroupTableVisibility
		{
			get
			{
				return DAL.SummaryResultType == SummaryResultType.Standard || DAL.SummaryResultType == SummaryResultType.Detailed;
			}
		}

		/// <summary>
		/// Warns when checks are shown but no ULS combination exists across all cases.
		/// </summary>
		public bool CombiWarningULSChecksVisible
		{
			get
			{
				return ShowChecksData && !DAL.HasCombinations(CombinationType.ULS, CaseCaseSelectType.All);
			}
		}

		/// <summary>
		/// Same rule as the ULS warning, applied to SLS combinations.
		/// </summary>
		public bool CombiWarningSLSChecksVisible
		{
			get
			{
				if (ShowChecksData)
				{
					return !DAL.HasCombinations(CombinationType.SLS, CaseCaseSelectType.All);
				}
				return false;
			}
		}

		/// <summary>
		/// Formats the element size through GLConverter together with a converted value of 1.
		/// Without a mesh setup the text is empty.
		/// </summary>
		public string ElementSize
		{
			get
			{
				if (MeshSetup != null)
				{
					GLConverter system = new GLConverter();
					string value1 = system.Convert(MeshSetup.ElementSize, typeof(double), StringTable.Get(547), null).ToString();
					string value2 = system.Convert(1d, typeof(string), StringTable.Get(15371), null).ToString();
					return string.Format(StringTable.Get(69477), ModelResultsViewResx.ElementSize, value1, value2);
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Always false, so the multiplier row stays hidden whatever MeshMultiplier holds.
		/// </summary>
		public bool MeshMultiplierVisible
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Formats the multiplier with NumberConverter; empty text without a mesh setup.
		/// </summary>
		public string MeshMultiplier
		{
			get
			{
				if (MeshSetup != null)
				{
					string value1 = new NumberConverter().Convert(MeshSetup.MeshMultiplier, typeof(double), StringTable.Get(547), null).ToString();
					return string.Format(StringTable.Get(69500), ModelResultsViewResx.MeshMultiplier, value1);
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns true at the first geometry made by the partially loaded area command. It also
		/// returns true at a distributed point support whose named command parameter matches the
		/// expected text, ignoring case. Without a mesh setup it stays false.
		/// </summary>
		public bool PartiallyLoadedAreaResistanceVisible
		{
			get
			{
				if (MeshSetup != null)
				{
					foreach (GeomVM geomVm in DAL.Model.Geometries)
					{
						Guid guid = geomVm.Item.CommandGuid;
						if (guid.CompareTo(SyneLin.DRDesign.DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid) == 0)
						{
							if (DAL != null)
							{
								string prefix3 = DAL.GetCommandParameter(SyneLin.DRDesign.DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid, geomVm.Item.Id, StringTable.Get(47096));
								if (prefix3 != null)
								{
									if (string.Compare(prefix3, StringTable.Get(47139), StringComparison.OrdinalIgnoreCase) == 0)
									{
										return true;
									}
								}
							}
						}
						guid = geomVm.Item.CommandGuid;
						if (guid.CompareTo(SyneLin.DRDesign.DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid) == 0)
						{
							return true;
						}
					}
				}
				return false;
			}
		}

		public string PartiallyLoadedAreaResistance
		{
			get
			{
				if (MeshSetup != null)
				{
					return ModelResultsViewResx.PartiallyLoadedAreaResistance.ToString();
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// In Selected mode, warns when the selected cases lack either ULS or SLS combinations.
		/// Having only one of the two kinds still shows the warning.
		/// </summary>
		public bool CombiWarningSummarySelectedResult
		{
			get
			{
				if (ShowChecksData)
				{
					if (Controller.CaseSelectType == CaseCaseSelectType.Selected)
					{
						return !DAL.HasCombinations(CombinationType.ULS, CaseCaseSelectType.Selected) || !DAL.HasCombinations(CombinationType.SLS, CaseCaseSelectType.Selected);
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Reads Summary through its getter, so building the header may reload the cached list. A
		/// first item with load case id 0 or less yields the no-results text.
		/// </summary>
		private string GetCheckResultTableHeader(string checkName)
		{
			if (Summary != null)
			{
				if (Summary.Items.Any())
				{
					SummaryCheckResDataVM data = Summary.Items.FirstOrDefault();
					if (data != null)
					{
						if (data.LoadCaseId > 0)
						{
							string header = string.Format(StringTable.Get(69460), checkName, GetCaseName(data.CalcCase));
							string addInHeader = data.IncrementName;
							if (!string.IsNullOrEmpty(addInHeader))
								header = string.Format(StringTable.Get(68859), header, addInHeader);
							return header;
						}
					}
				}
			}
			return ModelResultsViewResx.NoResults;
		}

		/// <summary>
		/// Mirrors GetCheckResultTableHeader but reads OverallCheck and formats the increment
		/// together with overall-check text.
		/// </summary>
		private string GetOveralCheckResultTableHeader(string checkName)
		{
			DiViewModelList<SummaryCheckResDataVM> data = OverallCheck;
			if (data != null)
			{
				if (data.Items.Any())
				{
					SummaryCheckResDataVM mFirstItem = data.Items.FirstOrDefault();
					if (mFirstItem != null)
					{
						if (mFirstItem.LoadCaseId > 0)
						{
							string header = string.Format(StringTable.Get(69460), checkName, GetCaseName(mFirstItem.CalcCase));
							string addInHeader = mFirstItem.IncrementName;
							if (!string.IsNullOrEmpty(addInHeader))
								header = string.Format(StringTable.Get(69515), header, ModelResultsViewResx.OverallCheck, addInHeader);
							return header;
						}
					}
				}
			}
			return ModelResultsViewResx.NoResults;
		}

		/// <summary>
		/// Maps an item to a table number by its first non-null result in the order concrete 1,
		/// reinforcement 2, tendon 3, and 0 when none is set. An item holding both concrete and
		/// reinforcement results maps to 1.
		/// </summary>
		private int GetActualItemTableId(UlsStrengthCheckResDataVM ulsStrengthVM)
		{
			if (ulsStrengthVM.ConcreteResult != null)
			{
				return 1;
			}

			if (ulsStrengthVM.ReinforcementResult != null)
			{
				return 2;
			}

			if (ulsStrengthVM.TendonResult != null)
			{
				return 3;
			}

			return 0;
		}

		/// <summary>
		/// Reload happens only on a count mismatch; an equal count returns the cached list as it
		/// stands.
		/// </summary>
		public DiViewModelList<SummaryCheckResDataVM> Summary
		{
			get
			{
				if (!HasResults(this.myResultsWr))
				{
					return null;
				}
				if (myResultsWr.Summary.Count != mySummary.Items.Count)
				{
					this.mySummary.Reload(null);
				}
				return this.mySummary;
			}
		}

		/// <summary>
		/// Group rows follow the same count-compare reload as Summary.
		/// </summary>
		public DiViewModelList<SummaryCheckGroupResDataVM> SummaryGroup
		{
			get
			{
				if (!HasResults(this.myResultsWr))
				{
					return null;
				}
				if (myResultsWr.SummaryGroup.Count != mySummaryGroup.Items.Count)
				{
					this.mySummaryGroup.Reload(null);
				}
				return this.mySummaryGroup;
			}
		}

		/// <summary>
		/// Unlike OverallCheck, this builds and reloads a new list from myResultsWr.OverallCheck on
		/// every read, so each access returns a different instance.
		/// </summary>
		public DiViewModelList<SummaryCheckResDataVM> OverallCheckGroup
		{
			get
			{
				if (!HasResults(this.myResultsWr))
				{
					return null;
				}
				DiViewModelList<SummaryCheckResDataVM> addIn = ViewModelFactory.CreateSummaryList(this.myResultsWr.OverallCheck, null);
				addIn.Reload(null);
				return addIn;
			}
		}

		/// <summary>
		/// Cached counterpart of OverallCheckGroup, used by the summary reaction header.
		/// </summary>
		public DiViewModelList<SummaryCheckResDataVM> OverallCheck
		{
			get
			{
				if (!HasResults(this.myResultsWr))
				{
					return null;
				}
				if (myResultsWr.OverallCheck.Count != myOverallCheck.Items.Count)
				{
					myOverallCheck.Reload(null);
				}
				return myOverallCheck;
			}
		}

		/// <summary>
		/// Also feeds GetActualItemTableId, which picks the concrete, reinforcement or tendon table
		/// for an item.
		/// </summary>
		public DiViewModelList<UlsStrengthCheckResDataVM> UlsStrength
		{
			get
			{
				if (!HasResults(this.myResultsWr))
				{
					return null;
				}
				if (myResultsWr.UlsStrength.Count != myUlsStrength.Items.Count)
				{
					this.myUlsStrength.Reload(null);
				}
				return this.myUlsStrength;
			}
		}

		/// <summary>
		/// Reading this sets ActualUlsStrengthConcrete as a side effect. That setter selects an
		/// element and raises notifications, so each read can change the controller's selection.
		/// </summary>
		public IList<UlsStrengthCheckConcreteResData> UlsStrengthConcrete
		{
			get
			{
				if (!HasResults(this.myResultsWr))
				{
					return null;
				}
				// Only the first ULS item with a concrete result is used; later concrete results
				// are ignored.
				UlsStrengthCheckResDataWr checkResult = HasResults(this.myResultsWr) ? myResultsWr.UlsStrength.Items.FirstOrDefault(c => c.ConcreteResult != null) : null;

				if (checkResult != null && checkResult.ConcreteResult.DetailResultsNonAverage != null && checkResult.ConcreteResult.DetailResultsNonAverage.Any(c => c.IsValid))
				{
					// The first detail row is chosen even when it is not valid; validity only
					// decides whether the list is returned at all.
					ActualUlsStrengthConcrete = checkResult.ConcreteResult.DetailResultsNonAverage.FirstOrDefault();
					return checkResult.ConcreteResult.DetailResultsNonAverage.AsReadOnly();
				}
				// Clearing here happens whenever no valid concrete detail exists, which also
				// clears dependent bindings.
				ActualUlsStrengthConcrete = null;
				return null;
			}
		}

		/// <summary>
		/// Backs the selected concrete detail row shown next to the UlsStrengthConcrete list.
		/// </summary>
		public UlsStrengthCheckConcreteResData ActualUlsStrengthConcrete
		{
			get { 
				return this.actualUlsStrengthConcrete;
			}
			set
			{
				this.actualUlsStrengthConcrete = value;
				// A null value skips element selection, but the notifications below are still
				// raised so bound views refresh.
				if (value != null)
				{
					Controller.SelectElement(this.actualUlsStrengthConcrete.ElementId);
				}
				OnPropertyChanged(StringTable.Get(69542));
				OnPropertyChanged(StringTable.Get(4272));
				OnPropertyChanged(StringTable.Get(7988));
				OnPropertyChanged(StringTable.Get(69593));
				OnPropertyChanged(StringTable.Get(69636));
			}
		}

		/// <summary>
		/// Concrete ULS rows are reloaded only when their count differs from
		/// myResultsWr.ConcreteUls.
		/// </summary>
		public DiViewModelList<ConcreteULSCheckResDataVM> ConcreteUls
		{
			get
			{
				if (!HasResults(this.myResultsWr))
				{
					return null;
				}
				if (myResultsWr.ConcreteUls.Count != myConcreteUls.Items.Count)
				{
					this.myConcreteUls.Reload(null);
				}
				return this.myConcreteUls;
			}
		}

		/// <summary>
		/// Reinforcement ULS rows use the same count-compare reload.
		/// </summary>
		public DiViewModelList<ReinforcementULSCheckResDataVM> ReinforcementUls
		{
			get
			{
				if (!HasResults(this.myResultsWr))
				{
					return null;
				}
				if (myResultsWr.ReinforcementUls.Count != myReinforcementUls.Items.Count)
				{
					this.myReinforcementUls.Reload(null);
				}
				return this.myReinforcementUls;
			}
		}

		/// <summary>
		/// Tendon rows share the reinforcement item type but keep their own cached list and count
		/// check against TendonUls.
		/// </summary>
		public DiViewModelList<ReinforcementULSCheckResDataVM> TendonUls
		{
			get
			{
				if (!HasResults(this.myResultsWr))
				{
					return null;
				}
				if (myResultsWr.TendonUls.Count != myTendonUls.Items.Count)
				{
					this.myTendonUls.Reload(null);
				}
				return this.myTendonUls;
			}
		}

		/// <summary>
		/// Bond model rows follow the same null-or-reload rule.
		/// </summary>
		public DiViewModelList<BondModelCheckResDataVM> BondModel
		{
			get
			{
				if (!HasResults(this.myResultsWr))
				{
					return null;
				}
				if (myResultsWr.BondModel.Count != myBondModel.Items.Count)
				{
					this.myBondModel.Reload(null);
				}
				return this.myBondModel;
			}
		}

		/// <summary>
		/// Deflection rows here are separate from DeflectionCheck, which feeds the deflection
		/// header.
		/// </summary>
		public DiViewModelList<DeflectionResDataVM> Deflection
		{
			get
			{
				if (!HasResults(this.myResultsWr))
				{
					return null;
				}
				if (myResultsWr.Deflection.Count != myDeflection.Items.Count)
				{
					this.myDeflection.Reload(null);
				}
				return this.myDeflection;
			}
		}

		/// <summary>
		/// Tensile strain rows reload when their count changes.
		/// </summary>
		public DiViewModelList<TensileStrainResDataVM> TensileStrain
		{
			get
			{
				if (!HasResults(this.myResultsWr))
				{
					return null;
				}
				if (myResultsWr.TensileStrain.Count != myTensileStrain.Items.Count)
				{
					this.myTensileStrain.Reload(null);
				}
				return this.myTensileStrain;
			}
		}

		/// <summary>
		/// Achievement rows use the summary item type but compare against
		/// myResultsWr.AchievementSummary.
		/// </summary>
		public DiViewModelList<SummaryCheckResDataVM> AchievementSummary
		{
			get
			{
				if (!HasResults(this.myResultsWr))
				{
					return null;
				}
				if (myResultsWr.AchievementSummary.Count != myAchievementSummary.Items.Count)
				{
					this.myAchievementSummary.Reload(null);
				}
				return this.myAchievementSummary;
			}
		}

		/// <summary>
		/// Reinforcement ratio rows follow the same null-or-reload rule.
		/// </summary>
		public DiViewModelList<ReinforcementRatioResDataVM> ReinforcementRatio
		{
			get
			{
				if (!HasResults(this.myResultsWr))
				{
					return null;
				}
				if (myResultsWr.ReinforcementRatio.Count != myReinforcementRatio.Items.Count)
				{
					this.myReinforcementRatio.Reload(null);
				}
				return this.myReinforcementRatio;
			}
		}
	}
}
