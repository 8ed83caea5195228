/*
 * Handles the result-presentation commands of the single-check view: it builds the Prism commands,
 * switches to a check state and recalculates, and applies display settings. Almost every toggle or
 * choice writes one field of Project.ResultPresentationSetting from the command parameter and then
 * redraws the concrete result view for the selected section's reinforced section. The redraw
 * happens only when both the project field and SelectedSingleCheckSection are non-null. The three
 * public Recalc methods share one gate: a forced call (recalcBySetup false) always recalculates,
 * while a setup-triggered call recalculates only when RecalcForcesByUser is off. In both cases the
 * matching result preview is then shown.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CI.Common;
using GALVENO.ConcServicePresentation;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.Verification;
using GALVENO.UI.Common;
using Prism.Commands;
using Microsoft.Win32;
using Prism.Events;
using PrideZa.Plugin.Concrete;
using SyneLin.MprlEditor;
using GALVENO.IO.BasicTypes;
using GALVENO.PresentationService.Concrete.PostProcessing;
using GALVENO.Services.MemberData.Concrete;
using System.Linq;
using System.Collections;
using GALVENO.CrossSectionDrw;
using CI.Presentation2D.Grids;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ServicesPresentation;
using CI.DataModel;
using SyneLin.TemplateFileManager;
using PrideZa.Translation;
using GALVENO.Member;
using GALVENO.PresentationService.Concrete;
using GALVENO.Concrete.ServicesCommon;
namespace GALVENO.UI.Concrete.ServicePoint;

public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IServiceViewModel, IDisposable
{
	/// <summary>
	/// Builds every result command once and binds each to its handler below; it must run before the
	/// view binds to these properties, or the bindings see null commands. NavigateChecksCommand is
	/// typed by the nullable check-state enum, ChangeConstantColorStressLineCommand by a nullable
	/// int, and the rest take a plain object that each handler casts itself.
	/// </summary>
	private void InitializeResultCommands()
	{
		// This is the only command whose availability depends on state: CanNavigateChecks forwards
		// its parameter to CanCalculation.
		NavigateChecksCommand = new DelegateCommand<ConcServicePresentStateEnum?>(NavigateChecks, CanNavigateChecks);
		// The OnOff commands expect a boxed bool as the parameter, since their handlers unbox it
		// directly; any other type, or null, throws InvalidCastException.
		OnOffDrawingStrainConcrCommand = new DelegateCommand<object>(OnOffDrawingStrainConcr, CanCommandTrue);
		OnOffDrawingStrainReinfCommand = new DelegateCommand<object>(OnOffDrawingStrainReinf, CanCommandTrue);
		OnOffDrawingStrainTendonCommand = new DelegateCommand<object>(OnOffDrawingStrainTendon, CanCommandTrue);
		OnOffDrawingStressConcrCommand = new DelegateCommand<object>(OnOffDrawingStressConcr, CanCommandTrue);
		OnOffDrawingStressReinfCommand = new DelegateCommand<object>(OnOffDrawingStressReinf, CanCommandTrue);
		OnOffDrawingStressTendonCommand = new DelegateCommand<object>(OnOffDrawingStressTendon, CanCommandTrue);
		OnOffStressStrainOutsideCommand = new DelegateCommand<object>(OnOffStressStrainOutside, CanCommandTrue);
		OnOffRotatedCssStressStrainCommand = new DelegateCommand<object>(OnOffRotatedCssStressStrain, CanCommandTrue);
		ChangeDepictStrainConcrCommand = new DelegateCommand<object>(ChangeDepictStrainConcr, CanCommandTrue);
		ChangeHatchStrainConcrCommand = new DelegateCommand<object>(ChangeHatchStrainConcr, CanCommandTrue);
		ChangeHatchStrainReinfCommand = new DelegateCommand<object>(ChangeHatchStrainReinf, CanCommandTrue);
		ChangeHatchStrainTendonCommand = new DelegateCommand<object>(ChangeHatchStrainTendon, CanCommandTrue);
		ChangeHatchPressureConcrCommand = new DelegateCommand<object>(ChangeHatchPressureConcr, CanCommandTrue);
		ChangeDepictStrainReinfCommand = new DelegateCommand<object>(ChangeDepictStrainReinf, CanCommandTrue);
		// No canExecute delegate is given, so Prism treats the command as always executable, the
		// same as CanCommandTrue.
		ChangeConstantColorStressLineCommand = new DelegateCommand<int?>(ChangeConstantColorStressLine);
		ChangeDepictStrainTendonCommand = new DelegateCommand<object>(ChangeDepictStrainTendon, CanCommandTrue);
		// The Relevation Plus/Minus pairs step a display factor up or down; the Plus handler shown
		// below raises it by 0.1 and caps it at 5.0.
		RelevationStrainPlusConcrCommand = new DelegateCommand<object>(RelevationStrainPlusConcr, CanCommandTrue);
		RelevationStrainMinusConcrCommand = new DelegateCommand<object>(RelevationStrainMinusConcr, CanCommandTrue);
		RelevationStrainPlusReinfCommand = new DelegateCommand<object>(RelevationStrainPlusReinf, CanCommandTrue);
		RelevationStrainMinusReinfCommand = new DelegateCommand<object>(RelevationStrainMinusReinf, CanCommandTrue);
		RelevationStrainPlusTendonCommand = new DelegateCommand<object>(RelevationStrainPlusTendon, CanCommandTrue);
		RelevationStrainMinusTendonCommand = new DelegateCommand<object>(RelevationStrainMinusTendon, CanCommandTrue);
		RelevationStressPlusConcrCommand = new DelegateCommand<object>(RelevationStressPlusConcr, CanCommandTrue);
		RelevationStressMinusConcrCommand = new DelegateCommand<object>(RelevationStressMinusConcr, CanCommandTrue);
		RelevationStressPlusReinfCommand = new DelegateCommand<object>(RelevationStressPlusReinf, CanCommandTrue);
		RelevationStressMinusReinfCommand = new DelegateCommand<object>(RelevationStressMinusReinf, CanCommandTrue);
		RelevationStressPlusTendonCommand = new DelegateCommand<object>(RelevationStressPlusTendon, CanCommandTrue);
		RelevationStressMinusTendonCommand = new DelegateCommand<object>(RelevationStressMinusTendon, CanCommandTrue);
		OnOffDimLinesCssCommand = new DelegateCommand<object>(OnOffDimLinesCss, CanCommandTrue);
		OnOffDimLinesPressConcrCommand = new DelegateCommand<object>(OnOffDimLinesPressConcr, CanCommandTrue);
		OnOffDimLinesStresStrainCutCommand = new DelegateCommand<object>(OnOffDimLinesStresStrainCut, CanCommandTrue);
		OnOffUnitDimeLinesCommand = new DelegateCommand<object>(OnOffUnitDimeLines, CanCommandTrue);
		ExtremePointMarkPlusCommand = new DelegateCommand<object>(ExtremePointMarkPlus, CanCommandTrue);
		ExtremePointMarkMinusCommand = new DelegateCommand<object>(ExtremePointMarkMinus, CanCommandTrue);
		ChangeMarkExtremeConcreteFibreCommand = new DelegateCommand<object>(ChangeMarkExtremeConcreteFibre, CanCommandTrue);
		ChangeMarkExtremeReinforcementBarCommand = new DelegateCommand<object>(ChangeMarkExtremeReinforcementBar, CanCommandTrue);
		ChangeTypeDepictConcreteFibreCommand = new DelegateCommand<object>(ChangeTypeDepictConcreteFibre, CanCommandTrue);
		OnOffDepictReinfBarsCommand = new DelegateCommand<object>(OnOffDepictReinfBars, CanCommandTrue);
		OnOffDepictTendonsCommand = new DelegateCommand<object>(OnOffDepictTendon, CanCommandTrue);
		OnOffDrawEccDiagramCommand = new DelegateCommand<object>(OnOffDrawEccDiagram, CanCommandTrue);
		OnOffDrawStandardDiagramCommand = new DelegateCommand<object>(OnOffDrawStandardDiagram, CanCommandTrue);
		OnOffDrawMyMzDiagramCommand = new DelegateCommand<object>(OnOffDrawMyMzDiagram, CanCommandTrue);
		OnOffDrawNMyDiagramCommand = new DelegateCommand<object>(OnOffDrawNMyDiagram, CanCommandTrue);
		OnOffDrawNMzDiagramCommand = new DelegateCommand<object>(OnOffDrawNMzDiagram, CanCommandTrue);
		OnOffDrawNMDiagramCommand = new DelegateCommand<object>(OnOffDrawNMDiagram, CanCommandTrue);
		SetCheckDiagramColorCommand = new DelegateCommand<object>(SetCheckDiagramColor, CanCommandTrue);
		SetCheckDiagramTypeResultCommand = new DelegateCommand<object>(SetCheckDiagramTypeResult, CanCommandTrue);
		OnOffShowExternalLoadPointCommand = new DelegateCommand<object>(OnOffShowExternalLoadPoint, CanCommandTrue);
		OnOffShowUltimateLoadPointCommand = new DelegateCommand<object>(OnOffShowUltimateLoadPoint, CanCommandTrue);
		OnOffCenterGravityFcCommand = new DelegateCommand<object>(OnOffCenterGravityFc, CanCommandTrue);
		OnOffCenterGravityFrcCommand = new DelegateCommand<object>(OnOffCenterGravityFrc, CanCommandTrue);
		OnOffCenterGravityFrtCommand = new DelegateCommand<object>(OnOffCenterGravityFrt, CanCommandTrue);
		OnOffPressureConcreteAreaCommand = new DelegateCommand<object>(OnOffPressureConcreteArea, CanCommandTrue);
		OnOffCenterGravityFttCommand = new DelegateCommand<object>(OnOffCenterGravityFtt, CanCommandTrue);
		OnOffShowExtremeConcretePointCommand = new DelegateCommand<object>(OnOffShowExtremeConcretePoint, CanCommandTrue);
		OnOffShowExtremeReinfBarPointCommand = new DelegateCommand<object>(OnOffShowExtremeReinfBarPoint, CanCommandTrue);
		OnOffShowExtremeTendonPointCommand = new DelegateCommand<object>(OnOffShowExtremeTendonPoint, CanCommandTrue);
		OnOffLabelExtremeConcretePointCommand = new DelegateCommand<object>(OnOffLabelExtremeConcretePoint, CanCommandTrue);
		OnOffLabelExtremeReinfBarPointCommand = new DelegateCommand<object>(OnOffLabelExtremeReinfBarPoint, CanCommandTrue);
		OnOffLabelExtremeTendonPointCommand = new DelegateCommand<object>(OnOffLabelExtremeTendonPoint, CanCommandTrue);
		OnOffShortStiffnessCommand = new DelegateCommand<object>(OnOffShortStiffness, CanCommandTrue);
		OnOffLongStiffnessCommand = new DelegateCommand<object>(OnOffLongStiffness, CanCommandTrue);
		OnOffUnCrackedStiffnessCommand = new DelegateCommand<object>(OnOffUnCrackedStiffness, CanCommandTrue);
		OnOffCrackedStiffnessCommand = new DelegateCommand<object>(OnOffCrackedStiffness, CanCommandTrue);
		OnOffDrawCurvedPointsOnDiamgramCommand = new DelegateCommand<object>(OnOffDrawCurvedPointsOnDiamgram, CanCommandTrue);
		IncreaseNumberCurvedPointsCommand = new DelegateCommand<object>(IncreaseNumberCurvedPoints, CanCommandTrue);
		DecreaseNumberCurvedPointsCommand = new DelegateCommand<object>(DecreaseNumberCurvedPoints, CanCommandTrue);
		ScaleXDiagramPlusCommand = new DelegateCommand<object>(ScaleXDiagramPlus, CanCommandTrue);
		ScaleXDiagramMinusCommand = new DelegateCommand<object>(ScaleXDiagramMinus, CanCommandTrue);
		ScaleYDiagramPlusCommand = new DelegateCommand<object>(ScaleYDiagramPlus, CanCommandTrue);
		ScaleYDiagramMinusCommand = new DelegateCommand<object>(ScaleYDiagramMinus, CanCommandTrue);
		ScaleDiagramDefaultCommand = new DelegateCommand<object>(ScaleDiagramDefault, CanCommandTrue);
		ChangeUserSettingGridIDCommand = new DelegateCommand<object>(ChangeUserSettingGridID, CanCommandTrue);
		SetActualResultCombiCommand = new DelegateCommand<object>(SetActualResultCombi, CanCommandTrue);
		SetActualFatigueCombiCommand = new DelegateCommand<object>(SetActualFatigueCombi, CanCommandTrue);
		SetTimeAxisPointTypeCommand = new DelegateCommand<object>(SetTimeAxisPointType, CanCommandTrue);
		OnOffCracksInGroundCommand = new DelegateCommand<object>(OnOffCracksInGround, CanCommandTrue);
		RelevationCracksPlusCommand = new DelegateCommand<object>(RelevationCracksPlus, CanCommandTrue);
		RelevationCracksMinusCommand = new DelegateCommand<object>(RelevationCracksMinus, CanCommandTrue);
		ExtremeCheckAngleCommand = new DelegateCommand<object>(ExtremeCheckAngle, CanCommandTrue);
		CheckAnglePrevCommand = new DelegateCommand<object>(CheckAnglePrev, CanCommandTrue);
		CheckAngleNextCommand = new DelegateCommand<object>(CheckAngleNext, CanCommandTrue);
		OnOffShowStressResultStateResultCommand = new DelegateCommand<object>(OnOffShowStressResultStateResult, CanCommandTrue);
		OnOffShowStressResultStateInitialCommand = new DelegateCommand<object>(OnOffShowStressResultStateInitial, CanCommandTrue);
		OnOffShowStressResultStateTotalCommand = new DelegateCommand<object>(OnOffShowStressResultStateTotal, CanCommandTrue);
		UpdateViewConcreteResultsAfterChangeSettingCommand = new DelegateCommand<object>(UpdateViewConcreteResultsAfterChangeSetting, CanCommandTrue);
		OnOffModelLabelReinfBarCommand = new DelegateCommand<object>(OnOffModelLabelReinfBar, CanCommandTrue);
		OnOffModelLabelStirrupCommand = new DelegateCommand<object>(OnOffModelLabelStirrup, CanCommandTrue);
		OnOffModelLabelTendonCommand = new DelegateCommand<object>(OnOffModelLabelTendon, CanCommandTrue);
		OnOffModelLabelTendonDuctCommand = new DelegateCommand<object>(OnOffModelLabelTendonDuct, CanCommandTrue);
		OnOffMNKappaPointMrCommand = new DelegateCommand<object>(OnOffMNKappaPointMr, CanCommandTrue);
		OnOffMNKappaPointMcCommand = new DelegateCommand<object>(OnOffMNKappaPointMc, CanCommandTrue);
		OnOffMNKappaPointMsCommand = new DelegateCommand<object>(OnOffMNKappaPointMs, CanCommandTrue);
		OnOffMNKappaPointMuCommand = new DelegateCommand<object>(OnOffMNKappaPointMu, CanCommandTrue);
		OnOffMNKappaTypeULSCommand = new DelegateCommand<object>(OnOffMNKappaTypeULS, CanCommandTrue);
		OnOffMNKappaTypeShortCommand = new DelegateCommand<object>(OnOffMNKappaTypeShort, CanCommandTrue);
		OnOffMNKappaTypeLongCommand = new DelegateCommand<object>(OnOffMNKappaTypeLong, CanCommandTrue);
		OnOffMNKappaDirectionYCommand = new DelegateCommand<object>(OnOffMNKappaDirectionY, CanCommandTrue);
		OnOffMNKappaDirectionZCommand = new DelegateCommand<object>(OnOffMNKappaDirectionZ, CanCommandTrue);
	}

	/// <summary>
	/// Shared canExecute for the display commands; it returns true whatever the parameter is, so
	/// those commands are never disabled by state.
	/// </summary>
	private bool CanCommandTrue(object obj)
	{
		return true;
	}

	/// <summary>
	/// Switches the view to the requested check state. It shows the side panes if needed, runs the
	/// calculation for that state, resets the result combination, activates the 2D result scene,
	/// and only then stores the new state.
	/// </summary>
	private void NavigateChecks(ConcServicePresentStateEnum? param)
	{
		// A null parameter becomes the enum's default value, the one with numeric value 0, so the
		// calculation below always receives a definite state.
		ConcServicePresentStateEnum concServicePresentStateEnum = param.GetValueOrDefault();
		// When the auto-hide user setting is on, the data and property panes are shown explicitly
		// so they are visible once the results appear.
		if (Properties.Settings.Default.AutohideWindows)
		{
			(RegionManager.Regions["DataRegion"] as AvalonDockRegion).Show();
			(RegionManager.Regions["PropertyRegion"] as AvalonDockRegion).Show();
		}
		// The calculation runs while ControlerState still holds the previous state, because the
		// new state is assigned only at the end of this method.
		Calculation(concServicePresentStateEnum);
		SetDefaultResultCombi();
		CI.ControlLibraryWpf.SceneControl2D view = RegionManager.Regions["MainRegion"].GetView("concrResultView") as CI.ControlLibraryWpf.SceneControl2D;
		RegionManager.Regions["MainRegion"].Activate(view);
		// Assigning the state last means that code reacting to the ControlerState change sees
		// results that are already calculated and a view that is already active.
		ControlerState = concServicePresentStateEnum;
	}

	/// <summary>
	/// The navigation command is enabled exactly when CanCalculation allows the same target state,
	/// including a null target.
	/// </summary>
	private bool CanNavigateChecks(ConcServicePresentStateEnum? param)
	{
		return CanCalculation(param);
	}

	/// <summary>
	/// Acts only in the ColumnLoads state; in any other state the call does nothing, not even a
	/// preview.
	/// </summary>
	public void RecalcSecondOrderEffectAfterChange(bool recalcBySetup)
	{
		if (ControlerState == ConcServicePresentStateEnum.ColumnLoads)
		{
			// Worked cases: recalcBySetup false always recalculates; true with RecalcForcesByUser
			// false recalculates; true with RecalcForcesByUser true skips recalculation but still
			// refreshes the preview below.
			if (!recalcBySetup || !Project.ResultPresentationSetting.RecalcForcesByUser)
			{
				viewModelOperations.RecalcSecondOrderEffectAfterChange();
			}
			// The preview is shown even when recalculation was skipped, so it reflects the current
			// values either way.
			PresentSingleResultPreview("SecondOrderEffect");
		}
	}

	/// <summary>
	/// Applies only when the selected check section is a StandardSlabExtreme; for any other section
	/// the call returns with no effect.
	/// </summary>
	public void RecalculateDimForceTwoWaySlab(bool recalcBySetup)
	{
		if (SelectedSingleCheckSection is StandardSlabExtreme)
		{
			// When Protection2D returns false, the method stops before it reads settings,
			// recalculates or shows a preview.
			if (!Protection2D())
			{
				return;
			}
			((IDictionary<int, object>)DE.Instance.Data).TryGetValue(1007, out object twoWaySlabSetting);
			// Returns early only when the entry exists, its unboxed uint value is non-zero, and
			// the checked member's TwoWaySlabType is not 0. Unboxing to uint throws if the stored
			// object is not a boxed uint.
			if (twoWaySlabSetting != null && (uint)twoWaySlabSetting > 0u && (int)((IMemberAttributes)SelectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>().TwoWaySlabType != 0)
			{
				return;
			}
			// Same forced-or-setup gate as the second-order recalculation: a setup-triggered call
			// with RecalcForcesByUser on skips the force recalculation.
			if (!recalcBySetup || !Project.ResultPresentationSetting.RecalcForcesByUser)
			{
				viewModelOperations.RecalculateDimForceTwoWaySlab();
			}
			PresentSingleResultPreview("DimForcesTwoWaySlab");
		}
	}

	/// <summary>
	/// All three conditions must hold. Because &amp;&amp; short-circuits, ProtectionStage is
	/// evaluated only in the ActionStages state, and the section type is checked only after the
	/// protection passes.
	/// </summary>
	public void RecalculateLongTermLosses(bool recalcBySetup)
	{
		if (ControlerState == ConcServicePresentStateEnum.ActionStages && ProtectionStage() && SelectedSingleCheckSection is StagedSectionExtreme)
		{
			// Only a setup-triggered call updates the visibility of the action tab; a forced call
			// leaves the tabs unchanged.
			if (recalcBySetup)
			{
				MakeVisibilityActTab();
			}
			// The loads must be updated before RefreshResults so that the refreshed section
			// results use the new long-term losses.
			if (!recalcBySetup || !Project.ResultPresentationSetting.RecalcForcesByUser)
			{
				// The outer check guarantees that SelectedSingleCheckSection is a
				// StagedSectionExtreme, but the 'as' cast on its Section gives null if that
				// section is not a StagedSection.
				StagedSection section = ((StagedSectionExtreme)SelectedSingleCheckSection).Section as StagedSection;
				viewModelOperations.UpdateLoads(section);
				// RefreshResults is passed the selected section as a SectionExtremeBase, and the
				// 'as' cast gives null when it does not derive from that type.
				SectionsViewModel.RefreshResults(SelectedSingleCheckSection as SectionExtremeBase);
			}
			PresentSingleResultPreview("LongTermLosses");
		}
	}

	/// <summary>
	/// This is the pattern used by every display handler below: store the setting from the
	/// parameter, then redraw the concrete result view if a project and a section are present.
	/// </summary>
	private void OnOffDrawingStrainConcr(object obj)
	{
		// The setting is written through the Project property before the null check on the project
		// field, so it is stored even when no section is selected and only the redraw is skipped.
		Project.ResultPresentationSetting.ShowStrainConcr = (bool)obj;
		// Both references must be non-null because the redraw dereferences
		// SelectedSingleCheckSection.ReinfSection.
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	private void OnOffDrawingStrainReinf(object obj)
	{
		Project.ResultPresentationSetting.ShowStrainReinf = (bool)obj;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	private void OnOffDrawingStrainTendon(object obj)
	{
		Project.ResultPresentationSetting.ShowStrainTendon = (bool)obj;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	private void OnOffDrawingStressConcr(object obj)
	{
		Project.ResultPresentationSetting.ShowStressConcr = (bool)obj;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	private void OnOffDrawingStressReinf(object obj)
	{
		Project.ResultPresentationSetting.ShowStressReinf = (bool)obj;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	private void OnOffDrawingStressTendon(object obj)
	{
		Project.ResultPresentationSetting.ShowStressTendon = (bool)obj;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	private void OnOffStressStrainOutside(object obj)
	{
		Project.ResultPresentationSetting.StressStrainCutOutsideCss = (bool)obj;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	private void OnOffRotatedCssStressStrain(object obj)
	{
		Project.ResultPresentationSetting.StressStrainRotated = (bool)obj;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	/// <summary>
	/// The parameter must be a boxed StrainDepictType; the direct cast throws for null or for a
	/// different enum type.
	/// </summary>
	private void ChangeDepictStrainConcr(object obj)
	{
		// Unboxing an enum needs the exact enum type, so a boxed int with the same numeric value
		// fails here.
		StrainDepictType typeDepictStrainConcrete = (StrainDepictType)obj;
		Project.ResultPresentationSetting.TypeDepictStrainConcrete = typeDepictStrainConcrete;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	private void ChangeHatchStrainConcr(object obj)
	{
		HatchType hatchStrainConcr = (HatchType)obj;
		Project.ResultPresentationSetting.HatchStrainConcr = hatchStrainConcr;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	/// <summary>
	/// The parameter must be a boxed PressConcrete value, which sets the hatch of the concrete
	/// pressure area.
	/// </summary>
	private void ChangeHatchPressureConcr(object obj)
	{
		PressConcrete hatchConcretePressArea = (PressConcrete)obj;
		Project.ResultPresentationSetting.HatchConcretePressArea = hatchConcretePressArea;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	private void ChangeDepictStrainReinf(object obj)
	{
		StrainDepictType typeDepictStrainReinfBar = (StrainDepictType)obj;
		Project.ResultPresentationSetting.TypeDepictStrainReinfBar = typeDepictStrainReinfBar;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	private void ChangeDepictStrainTendon(object obj)
	{
		StrainDepictType typeDepictStrainTendonBar = (StrainDepictType)obj;
		Project.ResultPresentationSetting.TypeDepictStrainTendonBar = typeDepictStrainTendonBar;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	/// <summary>
	/// The parameter must be a boxed int, which becomes the stored time-interval id before the
	/// usual redraw.
	/// </summary>
	private void ChangeShrinkageTimeInteralResults(object obj)
	{
		Project.ResultPresentationSetting.IdOfShrinkageTimeItervalResult = (int)obj;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	/// <summary>
	/// Same shape as the shrinkage handler: the parameter must be a boxed int, and the view redraws
	/// when a section is selected.
	/// </summary>
	private void ChangeCreepTimeInteralResults(object obj)
	{
		Project.ResultPresentationSetting.IdOfShrinkageTimeItervalResult = (int)obj;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	/// <summary>
	/// Maps the nullable option index to a bool; because the command has no canExecute, it can be
	/// invoked with any int or null.
	/// </summary>
	private void ChangeConstantColorStressLine(int? obj)
	{
		// Lifted comparison: 0 gives true, any other number such as 1 gives false, and null also
		// gives false, because null == 0 is false for int?.
		Project.ResultPresentationSetting.ConstantColorStressLine = obj == 0;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	private void ChangeHatchStrainReinf(object obj)
	{
		HatchType hatchStrainReinf = (HatchType)obj;
		Project.ResultPresentationSetting.HatchStrainReinf = hatchStrainReinf;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	private void ChangeHatchStrainTendon(object obj)
	{
		HatchType hatchStrainTendon = (HatchType)obj;
		Project.ResultPresentationSetting.HatchStrainTendon = hatchStrainTendon;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}

	/// <summary>
	/// Raises the strain relevation factor and applies the same value to concrete, reinforcement
	/// and tendons.
	/// </summary>
	private void RelevationStrainPlusConcr(object obj)
	{
		// Adds 0.1 and caps the result at 5.0. For example, 1.0 becomes 1.1, while 4.95 gives
		// 5.05, which is clamped to 5.0, and further presses keep it at 5.0.
		Project.ResultPresentationSetting.RelevationStrainConcr = Math.Min(Project.ResultPresentationSetting.RelevationStrainConcr + 0.1, 5.0);
		// Copying the concrete value means that after a Plus press all three strain factors are
		// equal, whatever the reinforcement and tendon values were before.
		Project.ResultPresentationSetting.RelevationStrainReinf = Project.ResultPresentationSetting.RelevationStrainConcr;
		Project.ResultPresentationSetting.RelevationStrainTendon = Project.ResultPresentationSetting.RelevationStrainConcr;
		if (project != null && SelectedSingleCheckSection != null)
		{
			UpdateViewConcreteResult(SelectedSingleCheckSection.ReinfSection);
		}
	}
}
