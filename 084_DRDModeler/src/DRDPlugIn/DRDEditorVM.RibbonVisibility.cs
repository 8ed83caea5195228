/*
 * Exposes the editor's ribbon state for check results: when result controls are shown, the drawing
 * options behind them, and the density and load-case pickers. Each visibility getter computes its
 * answer on every read. It uses the check task child view model, the selected check type and the
 * current result-type settings, and two of them also ask myService.CheckResult. Each setter writes
 * into DrawingSetup or a child view model's settings, and most of them redraw through
 * CheckResultTab only when the value actually changes. The density list is built from the setup
 * that myService.ReadSetup supplies, and DensityItem maps the reinforcement task's selected
 * graphic index onto that list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Common.PlugIn;
using SyneLin.DRDesignPresenter;
using SyneLin.WsBase;

namespace DRDModeler.DRDPlugIn;

/// <summary>
/// Model and Result editor
/// </summary>
public partial class DRDEditorVM : VMControllerMulti<DRDDataContract, DRDDrawingSetupWr, TaskIdent>, IDRDEditorVM
{
	#region Result VisibilityChecks.

	/// <summary>
	/// True only when the reinforcement ULS result is visible, a first disk is selected, the result
	/// type is one of the two tendon types, and the service then reports the check setup as OK.
	/// </summary>
	public bool RibbonResultUlsStrengthReinforcementDispersedVisible
	{
		get
		{
			if (this.RibbonResultUlsStrengthReinforcementVisible)
			{
				// Assumes the check task child is a TaskCheckVM; any other type makes taskCheckVM
				// null and the next line throws.
				TaskCheckVM taskCheckVM = this.myChildVM[TaskIdent.CheckTask] as TaskCheckVM;
				if (taskCheckVM.DisksList != null && taskCheckVM.DisksList.SelectedItems != null && taskCheckVM.DisksList.SelectedItems.FirstSelected != null)
				{
					if (this.ReinforcementUlsResultType == ReinforcementUlsResultType.TENDON_DESIGN || this.ReinforcementUlsResultType == ReinforcementUlsResultType.TENDON_ANALYSIS)
					{
						bool resOK = false;
						// The getter returns whatever the callback has stored by the time
						// CheckResult returns. If the callback has not run by then, resOK keeps
						// its initial false.
						this.myService.CheckResult(taskCheckVM.UlsCheckSetupData, delegate(bool ok)
						{
							resOK = ok;
						});
						return resOK;
					}
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Needs an ULS strength check and a last-selected disk; unlike the dispersed variants it makes
	/// no service call and ignores the result type.
	/// </summary>
	public bool RibbonResultUlsStrengthTendonVisible
	{
		get
		{
			TaskCheckVM taskCheckVM = this.myChildVM[TaskIdent.CheckTask] as TaskCheckVM;
			return taskCheckVM.CheckType == CheckSetupData.TypeTable.UlsStrength && taskCheckVM.DisksList != null && taskCheckVM.DisksList.SelectedItems != null && taskCheckVM.DisksList.SelectedItems.LastSelected != null;
		}
	}

	/// <summary>
	/// Follows the same steps as the reinforcement variant, with three differences: it depends on
	/// the prestressing result being visible, it tests both SelectedItem and LastSelected, and it
	/// sends the tendon setup data to the service.
	/// </summary>
	public bool RibbonResultUlsStrengthTendonDispersedVisible
	{
		get
		{
			if (this.RibbonResultUlsStrengthPrestressingVisible)
			{
				TaskCheckVM taskCheckVM = this.myChildVM[TaskIdent.CheckTask] as TaskCheckVM;
				DiViewModelList<UlsStrengthCheckResDataVM> disksList = taskCheckVM.DisksList;
				UlsStrengthCheckResDataVM selectedDisk = (disksList != null) ? disksList.SelectedItem : null;
				if (selectedDisk != null && taskCheckVM.DisksList.SelectedItems.LastSelected != null)
				{
					if (this.ReinforcementUlsResultType == ReinforcementUlsResultType.TENDON_DESIGN || this.ReinforcementUlsResultType == ReinforcementUlsResultType.TENDON_ANALYSIS)
					{
						bool resOK = false;
						// As above, false stays the answer unless the callback sets ok before
						// CheckResult returns.
						this.myService.CheckResult(taskCheckVM.TendonCheckSetupData, delegate(bool ok)
						{
							resOK = ok;
						});
						return resOK;
					}
				}
			}
			return false;
		}
	}

	public bool BondModelCheckVisible
	{
		get
		{
			return this.SelectedCheckType == CheckSetupData.TypeTable.BondLength;
		}
	}

	/// <summary>
	/// Needs both the bond model result to be visible and UseLoadCaseSolution to return true.
	/// </summary>
	public bool BondModelCheckDeltaVisible
	{
		get
		{
			return this.RibbonResultBondModelVisible && UseLoadCaseSolution();
		}
	}

	/// <summary>
	/// For bond length checks, shown only when the bond result type is Forces or Stress.
	/// </summary>
	public bool BondStressAverageVisible
	{
		get
		{
			return this.SelectedCheckType == CheckSetupData.TypeTable.BondLength && (this.BondModelResultType == BondModelResultType.Forces || this.BondModelResultType == BondModelResultType.Stress);
		}
	}

	public bool DeflectionCheckVisible
	{
		get
		{
			return this.SelectedCheckType == CheckSetupData.TypeTable.Deflection;
		}
	}

	/// <summary>
	/// Shown when any of the five concrete-side results is visible; MeshReinfSettingVisible below
	/// covers the reinforcement-side results.
	/// </summary>
	public bool MeshSettingVisible
	{
		get
		{
			return this.RibbonResultConcreteVisible || this.RibbonResultStrainVisible || this.RibbonResultStressVisible || this.RibbonResultDeformationVisible || this.RibbonResultCrackVisible;
		}
	}

	public bool MeshReinfSettingVisible
	{
		get
		{
			return this.RibbonResultBondModelVisible || this.RibbonResultUlsStrengthReinforcementVisible || this.RibbonResultUlsStrengthPrestressingVisible || this.RibbonResultStressLimitationVisible || this.RibbonResultReinforcementVisible;
		}
	}

	/// <summary>
	/// Availability of the load control depends on the check type.
	/// </summary>
	public bool LoadCheckVisible
	{
		get
		{
			switch (this.SelectedCheckType)
			{
			// For analysis checks it also needs the Load summary type; for example, an Analysis
			// check with a LoadReaction summary returns false even when results exist.
			case CheckSetupData.TypeTable.Analysis:
				return this.SummaryResultType == SummaryResultType.Load && this.HaveResult;
			case CheckSetupData.TypeTable.UlsStrength:
			case CheckSetupData.TypeTable.BondLength:
			case CheckSetupData.TypeTable.SlsCrackWidth:
			case CheckSetupData.TypeTable.SlsStressLimitation:
			case CheckSetupData.TypeTable.SlsLimitMaterial:
				return this.HaveResult;
			// Check types not listed above, such as Deflection, never show the control.
			default:
				return false;
			}
		}
	}

	/// <summary>
	/// Unlike LoadCheckVisible and LoadStrutAndTieVisible, this does not require HaveResult.
	/// </summary>
	public bool LoadReactionCheckVisible
	{
		get
		{
			return this.SelectedCheckType == CheckSetupData.TypeTable.Analysis && this.SummaryResultType == SummaryResultType.LoadReaction;
		}
	}

	public bool LoadStrutAndTieVisible
	{
		get
		{
			return this.SelectedCheckType == CheckSetupData.TypeTable.Analysis && this.SummaryResultType == SummaryResultType.StrutAndTie && this.HaveResult;
		}
	}

	/// <summary>
	/// Beyond the check type, the whole chain down to DataServer.OptionsData must be non-null; the
	/// reinforcement variant below tests DataServer.DisksList instead.
	/// </summary>
	public bool RibbonResultStressLimitationConcreteVisible
	{
		get
		{
			TaskCheckVM taskCheckVM = this.myChildVM[TaskIdent.CheckTask] as TaskCheckVM;
			return taskCheckVM.CheckType == CheckSetupData.TypeTable.SlsStressLimitation && taskCheckVM.ViewModelDataBase != null && taskCheckVM.ViewModelDataBase.DataServer != null && taskCheckVM.ViewModelDataBase.DataServer.OptionsData != null;
		}
	}

	public bool RibbonSLSModelGroupVisible
	{
		get
		{
			return (this.myChildVM[TaskIdent.CheckTask] as TaskCheckVM).CheckType == CheckSetupData.TypeTable.SlsStressLimitation;
		}
	}

	public bool RibbonResultCrackWidthVisible
	{
		get
		{
			return (this.myChildVM[TaskIdent.CheckTask] as TaskCheckVM).CheckType == CheckSetupData.TypeTable.SlsCrackWidth;
		}
	}

	/// <summary>
	/// Shown in two cases: whenever the reinforcement result is visible, or for an analysis
	/// strut-and-tie summary whose setup item type is Reinforcement.
	/// </summary>
	public bool CrackWidthScaleVisible
	{
		get
		{
			TaskCheckVM taskCheckVM = this.myChildVM[TaskIdent.CheckTask] as TaskCheckVM;
			return this.RibbonResultReinforcementVisible || (taskCheckVM.CheckType == CheckSetupData.TypeTable.Analysis && this.SummaryResultType == SummaryResultType.StrutAndTie && taskCheckVM.SetupData.ItemType == CheckSetupData.ItemTableType.Reinforcement);
		}
	}

	public bool RibbonResultStressLimitationReinforcementVisible
	{
		get
		{
			TaskCheckVM taskCheckVM = this.myChildVM[TaskIdent.CheckTask] as TaskCheckVM;
			return taskCheckVM.CheckType == CheckSetupData.TypeTable.SlsStressLimitation && taskCheckVM.ViewModelDataBase != null && taskCheckVM.ViewModelDataBase.DataServer != null && taskCheckVM.ViewModelDataBase.DataServer.DisksList != null;
		}
	}

	/// <summary>
	/// For analysis checks, every summary type except LoadReaction shows the palette. UlsStrength,
	/// Detailing and BondLength checks always show it.
	/// </summary>
	public bool PaletteSettingsGroupVisible
	{
		get
		{
			TaskCheckVM taskCheckVM = this.myChildVM[TaskIdent.CheckTask] as TaskCheckVM;
			switch (taskCheckVM.CheckType)
			{
			case CheckSetupData.TypeTable.Analysis:
				return this.SummaryResultType != SummaryResultType.LoadReaction;
			case CheckSetupData.TypeTable.UlsStrength:
			case CheckSetupData.TypeTable.Detailing:
			case CheckSetupData.TypeTable.BondLength:
				return true;
			// Every other check type shows the palette only when the task reports that result sets
			// are supported.
			default:
				return taskCheckVM.ResultSetSupported;
			}
		}
	}

	#endregion

	/// <summary>
	/// This and the following drawing-option setters share one pattern: compare with the stored
	/// value, store, then redraw. Writing the same value again triggers no redraw.
	/// </summary>
	public BondModelResultType BondModelResultType
	{
		get
		{
			return this.DrawingSetup.BondResultType;
		}
		set
		{
			if (value != this.DrawingSetup.BondResultType)
			{
				this.DrawingSetup.BondResultType = value;
				this.Redraw(CheckResultTab(26206));
			}
		}
	}

	public bool AverageValueBond
	{
		get
		{
			return this.DrawingSetup.AverageValueBond;
		}
		set
		{
			if (value != this.DrawingSetup.AverageValueBond)
			{
				this.DrawingSetup.AverageValueBond = value;
				// Result data is recomputed before the redraw so that the drawing uses the new
				// averaging setting; the scale and weight setters below follow the same order.
				this.UpdateResultData();
				this.Redraw(CheckResultTab(26245));
			}
		}
	}

	public DeflectionResultType DeflectionResultType
	{
		get
		{
			return this.DrawingSetup.DeflectionType;
		}
		set
		{
			if (value != this.DrawingSetup.DeflectionType)
			{
				this.DrawingSetup.DeflectionType = value;
				this.Redraw(CheckResultTab(26278));
			}
		}
	}

	/// <summary>
	/// Reads and writes the check task's setup data directly. Unlike the other setters, it has no
	/// change test and no redraw.
	/// </summary>
	public double ReinforcementResultScale
	{
		get
		{
			return (this.myChildVM[TaskIdent.CheckTask] as TaskCheckVM).SetupData.ReinforcementScale;
		}
		set
		{
			(this.myChildVM[TaskIdent.CheckTask] as TaskCheckVM).SetupData.ReinforcementScale = value;
		}
	}

	public double DeflectionScale
	{
		get
		{
			return this.DrawingSetup.DeflectionScale;
		}
		set
		{
			// The doubles are compared exactly, so only a value that differs by some amount
			// triggers the update and redraw.
			if (value != this.DrawingSetup.DeflectionScale)
			{
				this.DrawingSetup.DeflectionScale = value;
				this.UpdateResultData();
				this.Redraw(CheckResultTab(26319));
			}
		}
	}

	public double LoadReactionScale
	{
		get
		{
			return this.DrawingSetup.LoadReactionScale;
		}
		set
		{
			if (value != this.DrawingSetup.LoadReactionScale)
			{
				this.DrawingSetup.LoadReactionScale = value;
				this.UpdateResultData();
				this.Redraw(CheckResultTab(26350));
			}
		}
	}

	public double LoadReactionWeight
	{
		get
		{
			return this.DrawingSetup.LoadReactionWeight;
		}
		set
		{
			if (value != this.DrawingSetup.LoadReactionWeight)
			{
				this.DrawingSetup.LoadReactionWeight = value;
				this.UpdateResultData();
				this.Redraw(CheckResultTab(26385));
			}
		}
	}

	/// <summary>
	/// Each of the three draw-item properties maps to one bit of the LoadReactionDrawItems flags
	/// and shares SetLoadReactionDrawItem for writes.
	/// </summary>
	public bool LoadReactionDrawItemFx
	{
		get
		{
			return (this.DrawingSetup.LoadReactionDrawItems & eLoadReactionDrawItem.Fx) != 0;
		}
		set
		{
			this.SetLoadReactionDrawItem(value, eLoadReactionDrawItem.Fx);
		}
	}

	public bool LoadReactionDrawItemFz
	{
		get
		{
			return (this.DrawingSetup.LoadReactionDrawItems & eLoadReactionDrawItem.Fz) != 0;
		}
		set
		{
			this.SetLoadReactionDrawItem(value, eLoadReactionDrawItem.Fz);
		}
	}

	public bool LoadReactionDrawItemMy
	{
		get
		{
			return (this.DrawingSetup.LoadReactionDrawItems & eLoadReactionDrawItem.My) != 0;
		}
		set
		{
			this.SetLoadReactionDrawItem(value, eLoadReactionDrawItem.My);
		}
	}

	/// <summary>
	/// Sets or clears a single flag bit and redraws only when the bit actually changes. Setting an
	/// already-set bit, or clearing an already-clear bit, does nothing.
	/// </summary>
	private void SetLoadReactionDrawItem(bool value, eLoadReactionDrawItem item)
	{
		if (value)
		{
			// OR runs only when the bit is clear, so it always adds exactly this item.
			if ((this.DrawingSetup.LoadReactionDrawItems & item) == 0)
			{
				DRDDrawingSetupWr drawingSetup = this.DrawingSetup;
				drawingSetup.LoadReactionDrawItems |= item;
				this.Redraw(CheckResultTab(26385));
				return;
			}
		}
		else if ((this.DrawingSetup.LoadReactionDrawItems & item) != 0)
		{
			DRDDrawingSetupWr drawingSetup2 = this.DrawingSetup;
			// XOR runs only when the bit is known to be set, so it acts as a clear: Fx|Fz with Fz
			// toggled leaves Fx.
			drawingSetup2.LoadReactionDrawItems ^= item;
			// Uses the same CheckResultTab argument as the LoadReactionWeight setter.
			this.Redraw(CheckResultTab(26385));
		}
	}

	public bool OneScaleAllLoads
	{
		get
		{
			return this.DrawingSetup.LoadReactionUnifiedScale;
		}
		set
		{
			if (value != this.DrawingSetup.LoadReactionUnifiedScale)
			{
				this.DrawingSetup.LoadReactionUnifiedScale = value;
				this.Redraw(CheckResultTab(26422));
			}
		}
	}

	public bool DrawMesh
	{
		get
		{
			return this.DrawingSetup.DrawMesh;
		}
		set
		{
			if (value != this.DrawingSetup.DrawMesh)
			{
				this.DrawingSetup.DrawMesh = value;
				this.Redraw(CheckResultTab(26455));
			}
		}
	}

	public bool DrawMeshReinf
	{
		get
		{
			return this.DrawingSetup.DrawMeshReinf;
		}
		set
		{
			if (value != this.DrawingSetup.DrawMeshReinf)
			{
				this.DrawingSetup.DrawMeshReinf = value;
				this.Redraw(CheckResultTab(26472));
			}
		}
	}

	public bool DrawMeshReinfMemberLabel
	{
		get
		{
			return this.DrawingSetup.DrawMeshReinfMemberLabel;
		}
		set
		{
			if (value != this.DrawingSetup.DrawMeshReinfMemberLabel)
			{
				this.DrawingSetup.DrawMeshReinfMemberLabel = value;
				this.Redraw(CheckResultTab(26499));
			}
		}
	}

	public bool DrawMeshMemberLabel
	{
		get
		{
			return this.DrawingSetup.DrawMeshMemberLabel;
		}
		set
		{
			if (value != this.DrawingSetup.DrawMeshMemberLabel)
			{
				this.DrawingSetup.DrawMeshMemberLabel = value;
				this.Redraw(CheckResultTab(26548));
			}
		}
	}

	public bool DrawMeshNodeLabel
	{
		get
		{
			return this.DrawingSetup.DrawMeshNodeLabel;
		}
		set
		{
			if (value != this.DrawingSetup.DrawMeshNodeLabel)
			{
				this.DrawingSetup.DrawMeshNodeLabel = value;
				this.Redraw(CheckResultTab(26587));
			}
		}
	}

	public bool DrawMeshReinfNodeLabel
	{
		get
		{
			return this.DrawingSetup.DrawMeshReinfNodeLabel;
		}
		set
		{
			if (value != this.DrawingSetup.DrawMeshReinfNodeLabel)
			{
				this.DrawingSetup.DrawMeshReinfNodeLabel = value;
				this.Redraw(CheckResultTab(26622));
			}
		}
	}

	public eResultNodesElements ResultNodesElements
	{
		get
		{
			return this.DrawingSetup.ResultNodesElements;
		}
		set
		{
			if (value != this.DrawingSetup.ResultNodesElements)
			{
				this.DrawingSetup.ResultNodesElements = value;
				this.Redraw(CheckResultTab(26667));
			}
		}
	}

	/// <summary>
	/// Avg2, Avg2R and Avg2PhiR are exposed under member names here; each has its own redraw
	/// argument.
	/// </summary>
	public bool MemberAvg2
	{
		get
		{
			return this.DrawingSetup.Avg2;
		}
		set
		{
			if (value != this.DrawingSetup.Avg2)
			{
				this.DrawingSetup.Avg2 = value;
				this.Redraw(CheckResultTab(26706));
			}
		}
	}

	public double MemberAvg2Radius
	{
		get
		{
			return this.DrawingSetup.Avg2R;
		}
		set
		{
			if (value != this.DrawingSetup.Avg2R)
			{
				this.DrawingSetup.Avg2R = value;
				this.Redraw(CheckResultTab(26727));
			}
		}
	}

	public double MemberAvg2MinRatio
	{
		get
		{
			return this.DrawingSetup.Avg2PhiR;
		}
		set
		{
			if (value != this.DrawingSetup.Avg2PhiR)
			{
				this.DrawingSetup.Avg2PhiR = value;
				this.Redraw(CheckResultTab(26760));
			}
		}
	}

	/// <summary>
	/// The getter delegates to the workspace, and the setter passes changes back to it.
	/// </summary>
	public CalcCaseDataVM ActualItemLoadCase
	{
		get
		{
			return this.myWorkspace.SelectedLoadCase;
		}
		set
		{
			// Null assignments are ignored, so the selection can't be cleared through this
			// property.
			if (value != null)
			{
				this.myWorkspace.SelectedLoadCase = value;
				// The workspace value is read back rather than relying on value. Options are
				// refreshed only if the workspace now holds a selection.
				if (this.myWorkspace.SelectedLoadCase != null)
				{
					this.myWorkspace.SelectedLoadCase.RefreshOptions();
					// Only in checker-solution mode is the formula selection re-run, with false as
					// its argument.
					if (this.mySolutionProvider.SolutionType == CaseCaseSelectType.CheckerSolution)
					{
						this.SelectByFormula(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Built on first read and cached in allDensities. Every later read returns the same instance.
	/// </summary>
	public IEnumerable<TopoDensitySource> DensityCollection
	{
		get
		{
			if (this.allDensities == null)
			{
				this.allDensities = this.GetDensityCollection();
			}
			return this.allDensities;
		}
	}

	/// <summary>
	/// Fills the list inside the ReadSetup callback, choosing the values by the runtime type of the
	/// setup. A setup of none of the four types leaves the list empty.
	/// </summary>
	private IList<TopoDensitySource> GetDensityCollection()
	{
		List<TopoDensitySource> density = new List<TopoDensitySource>();
		this.myService.ReadSetup(delegate(IDRDSetup temp)
		{
			// The first matching type wins and returns at once. The analysis values are kept in
			// their insertion order, whereas the ULS and crack lists are sorted.
			if (temp as drdANALYSIS_SetupData != null)
			{
				density.Add(new TopoDensitySource(0.2));
				density.Add(new TopoDensitySource(0.15));
				density.Add(new TopoDensitySource(0.09));
				density.Add(new TopoDensitySource(0.06));
				density.Add(new TopoDensitySource(0.035));
				density.Add(new TopoDensitySource(0.025));
				density.Add(new TopoDensitySource(0.017));
				density.Add(new TopoDensitySource(0.01));
				return;
			}
			if (temp as drdULS_STRENGTH_SetupData != null)
			{
				density.Add(new TopoDensitySource(0.2));
				density.Add(new TopoDensitySource(0.15));
				density.Add(new TopoDensitySource(0.09));
				density.Add(new TopoDensitySource(0.06));
				density.Add(new TopoDensitySource(0.035));
				density.Add(new TopoDensitySource(0.025));
				density.Add(new TopoDensitySource(0.017));
				density.Add(new TopoDensitySource(0.01));
				density.Sort();
				return;
			}
			if (temp as drdSLS_CRACK_SetupData != null)
			{
				density.Add(new TopoDensitySource(750.0));
				density.Add(new TopoDensitySource(100.0));
				density.Add(new TopoDensitySource(25.0));
				density.Add(new TopoDensitySource(50.0));
				density.Add(new TopoDensitySource(10.0));
				density.Add(new TopoDensitySource(25.0));
				density.Add(new TopoDensitySource(1.0));
				density.Add(new TopoDensitySource(0.1));
				density.Add(new TopoDensitySource(0.5));
				density.Add(new TopoDensitySource(0.001));
				density.Add(new TopoDensitySource(0.02));
				density.Add(new TopoDensitySource(5E-05));
				density.Sort();
				return;
			}
			if (temp as drdBOND_LENGTH_SetupData != null)
			{
				density.Add(new TopoDensitySource(12.0));
				density.Add(new TopoDensitySource(16.0));
				density.Add(new TopoDensitySource(20.0));
				density.Add(new TopoDensitySource(24.0));
				density.Add(new TopoDensitySource(28.0));
				density.Add(new TopoDensitySource(32.0));
				density.Add(new TopoDensitySource(36.0));
				density.Add(new TopoDensitySource(40.0));
				density.Add(new TopoDensitySource(50.0));
				density.Add(new TopoDensitySource(56.0));
				density.Add(new TopoDensitySource(75.0));
				density.Add(new TopoDensitySource(100.0));
				density.Add(new TopoDensitySource(125.0));
				density.Add(new TopoDensitySource(150.0));
				density.Add(new TopoDensitySource(200.0));
				density.Add(new TopoDensitySource(250.0));
				density.Add(new TopoDensitySource(300.0));
				density.Add(new TopoDensitySource(350.0));
				density.Add(new TopoDensitySource(400.0));
				density.Add(new TopoDensitySource(450.0));
				density.Add(new TopoDensitySource(500.0));
			}
		});
		// The result holds items only if ReadSetup invoked the callback before returning.
		return density;
	}

	/// <summary>
	/// Translates between the reinforcement task's graphic SelectedIndex and a TopoDensitySource
	/// whose Id equals that index.
	/// </summary>
	public TopoDensitySource DensityItem
	{
		get
		{
			// With no densities at all, a new fallback item is returned, built from 0.2 and 0,
			// rather than null.
			if (!this.DensityCollection.Any<TopoDensitySource>())
			{
				return new TopoDensitySource(0.2, 0);
			}
			int actualIndex = (this.myChildVM[TaskIdent.ReinforcementTask] as TaskReinforcementVM).DrdGraphicSettings().SelectedIndex;
			// An index outside 0..Count-1, for example -1 when nothing is selected, falls back to
			// the first item.
			if (actualIndex < 0 || actualIndex >= this.DensityCollection.Count<TopoDensitySource>())
			{
				return this.DensityCollection.FirstOrDefault<TopoDensitySource>();
			}
			// Matches on Id, not position, so the result is null if no item carries that Id.
			return this.DensityCollection.FirstOrDefault((TopoDensitySource td) => td.Id == actualIndex);
		}
		// Stores the item's Id as the task's selected index and redraws without a change test; a
		// null value throws here.
		set
		{
			(this.myChildVM[TaskIdent.ReinforcementTask] as TaskReinforcementVM).DrdGraphicSettings().SelectedIndex = value.Id;
			this.Redraw(CheckResultTab(26797));
		}
	}

	/// <summary>
	/// Exposes the workspace's load list as an untyped sequence.
	/// </summary>
	public IEnumerable LoadsCollection
	{
		get
		{
			return this.myWorkspace.Loads;
		}
	}
}
