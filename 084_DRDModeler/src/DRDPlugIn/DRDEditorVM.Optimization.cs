/*
 * Exposes the reinforcement-design and check settings of the DRD editor as bindable properties,
 * mostly forwarding to two child view models held in myChildVM: the Design task (a
 * TaskReinforcementVM) and the Check task (a TaskCheckVM). Setters store the value on the child
 * and then flag the matching CondId on Context, and many also call SetupContext so that conditions
 * depending on the new value are re-evaluated. Stress limits are kept on the children in internal
 * units and converted through ConverterStress for display, with Double.MaxValue shown as 0.
 * Several visibility flags are derived from the selected check table, the summary result type and
 * AdvancedUserEnabled.
 */
using CI.Common.UnitConverters;
using CI.SceneDrw2D;
using DRDModeler.Controller;
using DRDModeler.ModelerCommands;
using SyneLin.BasicTypes;
using SyneLin.Common.CRSC;
using SyneLin.Common.DRDesign;
using SyneLin.Common.DRDesign.BasicTypes;
using SyneLin.Common.DRDesign.Checks.SpringBreakageCheck;
using SyneLin.Common.DRDesign.DataConfig;
using SyneLin.Common.DRDesign.Model;
using SyneLin.Common.EC2;
using SyneLin.IdeaProject;
using SyneLin.IdeaProject.Plugin;
using SyneLin.IdeaProject.Plugin.MprlEditor;
using SyneLin.IdeaProject.Plugin.MprlEditor.Model;
using SyneLin.IdeaProject.Services;
using SyneLin.IdeaProject.Tasks.TaskEditor;
using SyneLin.IdeaProject.Tasks.TaskEditor.DRDEditor;
using SyneLin.Primitives.BasicTypes;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLibCss;
using SyneLin.WsLibDesign;
using System;
using System.Linq;
using System.Text;
using System.Windows;

namespace DRDModeler.DRDPlugIn
{
	public partial class DRDEditorVM : SyneLin.Common.PlugIn.VMControllerMulti<DRDDataContract, DRDDrawingSetupWr, TaskIdent>, IDRDEditorVM
	{
		/// <summary>
		/// Every Design-task property relies on myChildVM[TaskIdent.Design] being a
		/// TaskReinforcementVM; otherwise the as cast gives null and the member access throws.
		/// </summary>
		public CalcCaseDataVM DesignCalcCase
		{
			get 
			{
				var taskRenderVM = myChildVM[TaskIdent.Design] as TaskReinforcementVM;
				var reinfeorcement = taskRenderVM.DRDDesign;
				// If the applied calc case id matches no entry in CalcCases, the first calc case
				// is returned instead, or null when CalcCases is empty.
				if (!CalcCases.Any(x => x.Id == reinfeorcement.AppliedCalcCaseId))
				{
					return CalcCases.FirstOrDefault();
				}
				else
				{
					return CalcCases.FirstOrDefault(x => x.Id == reinfeorcement.AppliedCalcCaseId);
				}
			}
			set
			{
				// A null selection is ignored, so the current load case stays unchanged.
				if (value != null)
				{
					var taskRenderVM = (myChildVM[TaskIdent.Design] as TaskReinforcementVM);
					//Vykreslení randerovacího modelu s vybraným zatížením
					taskRenderVM.ChangeLoadCase(value.Id);
				}
			}
		}
		public bool ReinforcementModeColor
		{
			get
			{
				return (myChildVM[TaskIdent.Design] as TaskReinforcementVM).ReinforcementModeColor;
			}
			set
			{
				(myChildVM[TaskIdent.Design] as TaskReinforcementVM).ReinforcementModeColor = value;
				// Flagging the condition before SetupContext lets the refreshed context see the
				// new colour mode.
				Context.SetCondition(this, CondId.ReinforcementModeColor);
				SetupContext();
			}

		}
		public eDRReinforcementMode ReinforcementMode
		{
			get
			{
				return (myChildVM[TaskIdent.Design] as TaskReinforcementVM).ReinforcementMode;
			}
			set
			{
				(myChildVM[TaskIdent.Design] as TaskReinforcementVM).ReinforcementMode = value;
				Context.SetCondition(this, CondId.ReinforcementMode);
				SetupContext();
			}
		}
		/// <summary>
		/// The four optimization toggles ignore the assigned value and flip one flag. If the flag
		/// is set, it is cleared and the other flags are kept; if not, OnChangeOptimization gets
		/// that flag alone, replacing any others. Example: with Linear set, setting
		/// TopologyOptmimization passes just Topology.
		/// </summary>
		public bool TopologyOptmimization
		{
			get
			{
				// Reads OptimizationResult, which may differ from the Optimization value stored on
				// the Design task.
				return OptimizationResult.HasFlag(eDRDesignOptimization.TopologyOptimization);
			}
			set
			{
				if (this.OptimizationResult.HasFlag(eDRDesignOptimization.TopologyOptimization)) OnChangeOptimization(this.OptimizationResult & ~eDRDesignOptimization.TopologyOptimization);
				else OnChangeOptimization(eDRDesignOptimization.TopologyOptimization);
			}
		}
		public bool LinearOptmimization
		{
			get
			{
				return this.OptimizationResult.HasFlag(eDRDesignOptimization.LinearOptimization);
			}
			set
			{
				if (this.OptimizationResult.HasFlag(eDRDesignOptimization.LinearOptimization)) OnChangeOptimization(this.OptimizationResult & ~eDRDesignOptimization.LinearOptimization);
				else OnChangeOptimization(eDRDesignOptimization.LinearOptimization);
			}
		}
		public bool NonlinearTopologyOptmimization
		{
			get
			{
				return this.OptimizationResult.HasFlag(eDRDesignOptimization.NonlinearTopologyOptimization);
			}
			set
			{
				if (this.OptimizationResult.HasFlag(eDRDesignOptimization.NonlinearTopologyOptimization)) OnChangeOptimization(this.OptimizationResult & ~eDRDesignOptimization.NonlinearTopologyOptimization);
				else OnChangeOptimization(eDRDesignOptimization.NonlinearTopologyOptimization);
			}
		}
		public bool AreaOptmimization
		{
			get
			{
				return this.OptimizationResult.HasFlag(eDRDesignOptimization.AreaOptimization);
			}
			set
			{
				if (this.OptimizationResult.HasFlag(eDRDesignOptimization.AreaOptimization)) OnChangeOptimization(this.OptimizationResult & ~eDRDesignOptimization.AreaOptimization);
				else OnChangeOptimization(eDRDesignOptimization.AreaOptimization);
			}
		}
		public eDRDesignOptimization Optimization
		{
			get
			{
				return (myChildVM[TaskIdent.Design] as TaskReinforcementVM).Optimization;
			}
			set
			{
				(myChildVM[TaskIdent.Design] as TaskReinforcementVM).Optimization = value;
				// Changing the optimization affects several dependent conditions, so all four are
				// flagged before SetupContext runs once.
				Context.SetCondition(this, CondId.Optimization);
				Context.SetCondition(this, CondId.OptimizationLinear);
				Context.SetCondition(this, CondId.OptimizationTopology);
				Context.SetCondition(this, CondId.OptimizationNonlinearTopology);
				SetupContext();
			}
		}
		public eDRSettingsOptimizationDraw DrawOptimizationResults
		{
			get
			{
				return (myChildVM[TaskIdent.Design] as TaskReinforcementVM).DrawOptimizationResult;
			}
			set
			{
				// Outside renderer mode the two single-direction values act as a swap. If the
				// current value is OnlyCompression, the incoming value becomes OnlyTension. The
				// second check then looks at the unchanged current value, so a current OnlyTension
				// turns the incoming value into OnlyCompression. Any other current value lets the
				// incoming value through.
				if (!IsRenderer)
				{
					if ((myChildVM[TaskIdent.Design] as TaskReinforcementVM).DrawOptimizationResult == eDRSettingsOptimizationDraw.OnlyCompression) value = eDRSettingsOptimizationDraw.OnlyTension;
					if ((myChildVM[TaskIdent.Design] as TaskReinforcementVM).DrawOptimizationResult == eDRSettingsOptimizationDraw.OnlyTension) value = eDRSettingsOptimizationDraw.OnlyCompression;
				}
				(myChildVM[TaskIdent.Design] as TaskReinforcementVM).DrawOptimizationResult = value;
				Context.SetCondition(this, CondId.DrawOptimizationResult);
				SetupContext();
			}
		}
		public bool DrawCompression
		{
			get
			{
				return DrawOptimizationResults.HasFlag(eDRSettingsOptimizationDraw.OnlyCompression);
			}
			set
			{
				// In design mode the compression bit is toggled with XOR. Otherwise it is only
				// ever added with OR, so the setter cannot clear it there.
				if (IsDesign) DrawOptimizationResults = DrawOptimizationResults ^ eDRSettingsOptimizationDraw.OnlyCompression;
				else DrawOptimizationResults = DrawOptimizationResults | eDRSettingsOptimizationDraw.OnlyCompression;
			}
		}
		public bool DrawTension
		{
			get
			{
				return DrawOptimizationResults.HasFlag(eDRSettingsOptimizationDraw.OnlyTension);
			}
			set
			{
				// The same pattern as DrawCompression, but keyed on IsConcrete: XOR toggles the
				// tension bit, and OR only adds it.
				if (IsConcrete) DrawOptimizationResults = DrawOptimizationResults ^ eDRSettingsOptimizationDraw.OnlyTension;
				else DrawOptimizationResults = DrawOptimizationResults | eDRSettingsOptimizationDraw.OnlyTension;

			}
		}

		public bool LinearOptimizationResults
		{
			get
			{
				// Result flags are true only while result reinforcement is shown and Optimization
				// equals exactly that one value. A combined flag value never matches.
				if ((myChildVM[TaskIdent.Design] as TaskReinforcementVM).ReinforcementMode == eDRReinforcementMode.ResultReinforcement)
				{
					return (myChildVM[TaskIdent.Design] as TaskReinforcementVM).Optimization == eDRDesignOptimization.LinearOptimization;
				}
				return false;
			}
		}
		public bool TopologyOptimizationResults
		{
			get
			{
				if ((myChildVM[TaskIdent.Design] as TaskReinforcementVM).ReinforcementMode == eDRReinforcementMode.ResultReinforcement)
				{
					return (myChildVM[TaskIdent.Design] as TaskReinforcementVM).Optimization == eDRDesignOptimization.TopologyOptimization;
				}
				return false;
			}
		}
		public bool NonlinearTopologyOptimizationResults
		{
			get
			{
				if ((myChildVM[TaskIdent.Design] as TaskReinforcementVM).ReinforcementMode == eDRReinforcementMode.ResultReinforcement)
				{
					return ((myChildVM[TaskIdent.Design] as TaskReinforcementVM).Optimization == eDRDesignOptimization.NonlinearTopologyOptimization);
				}
				return false;
			}
		}
		public bool OptimizationResultsAvailable
		{
			get
			{
				// The switch matches single values only, so a combination of flags or any unlisted
				// value throws NotSupportedException. Area optimization never reports results as
				// available.
				switch (OptimizationResult)
				{
					case eDRDesignOptimization.LinearOptimization:
						return LinearOptimizationResult;
					case eDRDesignOptimization.TopologyOptimization:
						return TopologyOptimizationResult;
					case eDRDesignOptimization.NonlinearTopologyOptimization:
						return NonlinearTopologyOptimizationResult;
					case eDRDesignOptimization.AreaOptimization:
						return false;
					default:
						throw new NotSupportedException("OptimizationResultsAvailable-undefined optimization");
				}
			}

		}
		public ReinforSetupData.DesignPresentationType DesignResultType
		{
			get
			{
				return (myChildVM[TaskIdent.Design] as TaskReinforcementVM).DesignResult;
			}
			set
			{
				(myChildVM[TaskIdent.Design] as TaskReinforcementVM).DesignResult = value;
				// Design result type controls whether design results and main directions are
				// drawn, so all three conditions are flagged. No SetupContext call follows here.
				Context.SetCondition(this, CondId.DesignResultType);
				Context.SetCondition(this, CondId.DrawDesignResults);
				Context.SetCondition(this, CondId.DrawMainDirections);

			}
		}
		public bool DrawMainDirections
		{
			get
			{
				return (myChildVM[TaskIdent.Design] as TaskReinforcementVM).DrawMainDirections;
			}
			set
			{
				(myChildVM[TaskIdent.Design] as TaskReinforcementVM).DrawMainDirections = value;
				Context.SetCondition(this, CondId.DrawMainDirections);
			}
		}
		public bool DrawMainDirectionsVisible
		{
			get
			{
				// Main directions are offered only for the DesignRequired presentation.
				return (myChildVM[TaskIdent.Design] as TaskReinforcementVM).DesignResult == ReinforSetupData.DesignPresentationType.DesignRequired;
			}
			set
			{

			}
		}
		public bool LimitDesignValues
		{
			get
			{
				// Always true, and the setter discards assignments.
				return true;
			}
			set
			{
			}
		}
		public double LimitPressureValue
		{
			get
			{
				StressConverter converter = ConverterStress;
				var value = (myChildVM[TaskIdent.Design] as TaskReinforcementVM).LimitPressure;
				// Double.MaxValue on the task marks an unset limit and is shown as 0. Any other
				// value is converted from internal units into the display unit.
				value = value == Double.MaxValue ? 0 : (double)converter.Convert((object)value, typeof(double), AppInfo.AppFreeConverter);
				return value;
			}
			set
			{
				StressConverter converter = ConverterStress;
				// The display value is converted back to internal units before it is compared with
				// the stored limit.
				double limitPressure = (double)converter.ConvertBack((object)value, typeof(double), AppInfo.AppFreeConverter);
				double limitPressureDif = (myChildVM[TaskIdent.Design] as TaskReinforcementVM).LimitPressure - limitPressure;
				// A difference of magnitude 200e3 in internal units, within 1e-3, is treated as
				// one step. The difference is added to the stored value, not the entered one, and
				// the result is clamped to at most 0. Example: stored -1e6, entered -1.2e6 gives a
				// difference of 200e3 and stores -800e3.
				if (MathPrimitives.EpsEq(Math.Abs(limitPressureDif), 200e3, 1e-3))
				{
					double limit = (myChildVM[TaskIdent.Design] as TaskReinforcementVM).LimitPressure + limitPressureDif;
					(myChildVM[TaskIdent.Design] as TaskReinforcementVM).LimitPressure = (limit > 0 ? 0 : limit);
				}
				else
				{
					// Any other entry is stored only when it converts to 0 within 1e-10; all other
					// values are discarded.
					if (MathPrimitives.EpsEq(limitPressure, 0, 1e-10))
					{
						(myChildVM[TaskIdent.Design] as TaskReinforcementVM).LimitPressure = limitPressure;
					}
				}
			}
		}
		public double LimitTensionValue
		{
			get
			{
				StressConverter converter = ConverterStress;
				var value = (myChildVM[TaskIdent.Design] as TaskReinforcementVM).LimitTension;
				value = value == Double.MaxValue ? 0 : (double)converter.Convert((object)value, typeof(double), AppInfo.AppFreeConverter);
				return value;
			}
			set
			{
				// Unlike the pressure limit, the tension limit stores any converted value
				// directly, without step or zero handling.
				StressConverter converter = ConverterStress;
				(myChildVM[TaskIdent.Design] as TaskReinforcementVM).LimitTension = (double)converter.ConvertBack((object)value, typeof(double), AppInfo.AppFreeConverter);
			}
		}
		public string LimitPressureUnit
		{
			get
			{
				// Returns whatever string the stress converter produces for 1.0 when asked for a
				// string. The setter is an empty stub, so the binding stays read-only in effect.
				return (string)ConverterStress.Convert((object)1.0, typeof(string), AppInfo.AppFreeConverter);
			}
			set
			{ }
		}
		public double DirectionScale
		{
			get
			{
				return (myChildVM[TaskIdent.Design] as TaskReinforcementVM).DirectionScale;
			}
			set
			{
				(myChildVM[TaskIdent.Design] as TaskReinforcementVM).DirectionScale = value;
			}
		}
		public bool DirectionScaleVisible
		{
			get
			{
				// For the MainReinforcement and AdditionalReinforcement presentations the scale is
				// always visible. For the other presentations it follows DrawMainDirections.
				if ((myChildVM[TaskIdent.Design] as TaskReinforcementVM).DesignResult != ReinforSetupData.DesignPresentationType.MainReinforcement
					&& (myChildVM[TaskIdent.Design] as TaskReinforcementVM).DesignResult != ReinforSetupData.DesignPresentationType.AdditionalReinforcement)
					return (myChildVM[TaskIdent.Design] as TaskReinforcementVM).DrawMainDirections;
				return true;
			}
			set
			{ }
		}
		public CheckSetupData.TypeTable SelectedCheckTable
		{
			get { return this.selectedCheckTable; }
			set
			{
				// Reassigning the same table does nothing. A real change refreshes conditions, the
				// context and the menu, and then notifies the Check task.
				if (value != this.selectedCheckTable)
				{
					this.selectedCheckTable = value;
					Context.SetCondition(this, CondId.SelectedCheckTable);
					SetupContext();
					MenuContext();
					NotifyTask(myChildVM[TaskIdent.Check] as TaskCheckVM);
				}
			}
		}
		public bool SummaryCheckVisible
		{
			get
			{
				if (SelectedCheckTable == CheckSetupData.TypeTable.SummaryCheck)
				{
					// Shown only in the summary table, and only when the Check task's summary type
					// is Limit. The SLS variant below checks LimitSLS instead.
					return (myChildVM[TaskIdent.Check] as TaskCheckVM).SummaryCheck == CheckSetupData.ItemTableType.Limit;
				}
				return false;
			}
		}
		public bool SummaryCheckSLSVisible
		{
			get
			{
				if (SelectedCheckTable == CheckSetupData.TypeTable.SummaryCheck)
				{
					return (myChildVM[TaskIdent.Check] as TaskCheckVM).SummaryCheck == CheckSetupData.ItemTableType.LimitSLS;
				}
				return false;
			}
		}
		public bool LimitSettingVisible
		{
			get
			{
				// Reads the backing field directly, which gives the same result as the
				// SelectedCheckTable getter.
				if (selectedCheckTable == CheckSetupData.TypeTable.SummaryCheck)
				{
					if (SummaryResultType == SummaryResultType.StrutAndTie)
					{
						// Limit settings need both the summary table and the strut-and-tie result
						// type, and then they follow the advanced-user setting.
						return AdvancedUserEnabled;
					}
				}
				return false;
			}
		}
		public bool LowerLimitSatisfyCheckVisible
		{
			get
			{
				if (AdvancedUserEnabled)
				{
					return SummaryResultType == SummaryResultType.Tension;
				}
				return false;
			}
		}
		public bool StrutAndTieSettingVisible
		{
			get
			{
				if (AdvancedUserEnabled)
				{
					return SummaryResultType == SummaryResultType.StrutAndTie;
				}
				return false;
			}
		}
		public double LowerLimitSatisfyCheck
		{
			get
			{
				// USR is stored as a fraction and shown multiplied by 100. Example: a stored 0.95
				// shows as 95, and entering 80 stores 0.8.
				return (myChildVM[TaskIdent.Check] as TaskCheckVM).USR * 100;
			}
			set
			{
				(myChildVM[TaskIdent.Check] as TaskCheckVM).USR = value / 100;
				Context.SetCondition(this, CondId.LowerLimitSatisfyCheck);
			}
		}
		public ReinforSetupData.DesignPresentationType StrutAndTieResultType
		{
			get
			{
				return (myChildVM[TaskIdent.Check] as TaskCheckVM).StrutAndTieResult;
			}
			set
			{
				(myChildVM[TaskIdent.Check] as TaskCheckVM).StrutAndTieResult = value;
				// Reuses the DesignResultType condition rather than a separate one for
				// strut-and-tie.
				Context.SetCondition(this, CondId.DesignResultType);
			}
		}
		public double LimitPressureSaTValue
		{
			get
			{
				StressConverter converter = ConverterStress;
				var value = (myChildVM[TaskIdent.Check] as TaskCheckVM).ConcreteCompression;
				// Same sentinel and conversion as LimitPressureValue, applied to the Check task's
				// concrete compression.
				value = value == Double.MaxValue ? 0 : (double)converter.Convert((object)value, typeof(double), AppInfo.AppFreeConverter);
				return value;
			}
			set
			{
				StressConverter converter = ConverterStress;
				double limitPressure = (double)converter.ConvertBack((object)value, typeof(double), AppInfo.AppFreeConverter);

				double limitPressureDif = (myChildVM[TaskIdent.Check] as TaskCheckVM).ConcreteCompression - limitPressure;
				// Mirrors the LimitPressureValue setter: a ±200e3 step adds the difference to the
				// stored value and clamps the result to at most 0. Otherwise only a zero entry is
				// stored.
				if (MathPrimitives.EpsEq(Math.Abs(limitPressureDif), 200e3, 1e-3))
				{
					double limit = (myChildVM[TaskIdent.Check] as TaskCheckVM).ConcreteCompression + limitPressureDif;
					(myChildVM[TaskIdent.Check] as TaskCheckVM).ConcreteCompression = (limit > 0 ? 0 : limit);
				}
				else
				{
					if (MathPrimitives.EpsEq(limitPressure, 0, 1e-10))
					{
						(myChildVM[TaskIdent.Check] as TaskCheckVM).ConcreteCompression = limitPressure;
					}
				}

			}
		}
		public double LimitTensionSaTValue
		{
			get
			{
				StressConverter converter = ConverterStress;
				var value = (myChildVM[TaskIdent.Check] as TaskCheckVM).ReinforcementTension;
				value = value == Double.MaxValue ? 0 : (double)converter.Convert((object)value, typeof(double), AppInfo.AppFreeConverter);
				return value;
			}
			set
			{
				StressConverter converter = ConverterStress;
				(myChildVM[TaskIdent.Check] as TaskCheckVM).ReinforcementTension = (double)converter.ConvertBack((object)value, typeof(double), AppInfo.AppFreeConverter);
			}
		}
		public bool DrawReinfStressAboveYeild
		{
			get
			{
				// Unlike most setters here, this pair and the scale properties below flag no
				// condition and do not call SetupContext.
				return (myChildVM[TaskIdent.Check] as TaskCheckVM).DrawReinfStressAboveYield;
			}
			set
			{
				(myChildVM[TaskIdent.Check] as TaskCheckVM).DrawReinfStressAboveYield = value;
			}
		}
		public bool DrawBondStressAboveLimit
		{
			get
			{
				return (myChildVM[TaskIdent.Check] as TaskCheckVM).DrawBondStressAboveLimit;
			}
			set
			{
				(myChildVM[TaskIdent.Check] as TaskCheckVM).DrawBondStressAboveLimit = value;
			}
		}
		public double StrutAndTieConcreteScale
		{
			get
			{
				return (myChildVM[TaskIdent.Check] as TaskCheckVM).StrutAndTieConcreteScale;
				
			}
			set
			{
				(myChildVM[TaskIdent.Check] as TaskCheckVM).StrutAndTieConcreteScale = value;
			}
		}
		public double StrutAndTieReinforcementScale
		{
			get
			{
				return (myChildVM[TaskIdent.Check] as TaskCheckVM).StrutAndTieReinforcementScale;
				
			}
			set
			{
				(myChildVM[TaskIdent.Check] as TaskCheckVM).StrutAndTieReinforcementScale = value;
			}
		}
		public bool CrackControlSettingVisible
		{
			get
			{
				// Each of these visibility flags is true exactly when its check table is selected.
				return SelectedCheckTable == CheckSetupData.TypeTable.CrackControl;
			}
		}
		public bool StressLimitationControlSettingVisible
		{
			get
			{
				return SelectedCheckTable == CheckSetupData.TypeTable.StressLimitationControl;
			}
		}
		public double CrackWidthLimitTension
		{
			get
			{
				// The crack width limit is shown as its stored value times 100. Example: a stored
				// 0.003 shows as 0.3, and entering 0.4 stores 0.004.
				return (myChildVM[TaskIdent.Check] as TaskCheckVM).CrackWidthLimit * 100;
			}
			set
			{
				(myChildVM[TaskIdent.Check] as TaskCheckVM).CrackWidthLimit = value / 100;
				Context.SetCondition(this, CondId.CrackWidth);
			}
		}
		public bool CheckDeflectionSettingVisible
		{
			get
			{
				return SelectedCheckTable == CheckSetupData.TypeTable.CheckDeflection;
			}
		}
		public bool CheckDeflectionValuesVisible
		{
			get
			{
				// Deflection values are shown only to advanced users, and only when the full
				// procedure is the selected deflection result type.
				if (AdvancedUserEnabled)
				{
					return DeflectionCheckResultType == DeflectionCheckResultType.FullProcedure;
				}
				return false;
			}
		}

	}
}
