/*
 * Runs the concrete section check commands, removes unused materials, and fills staged load
 * combinations with internal forces for the selected single-check section. Calculation either
 * checks every section or builds a one-section SectionSelection for DoSectionCheck, and
 * CanCalculation gates it through viewModelOperations. LoadInternalForces sums the staged action
 * loads at the selected extreme's time, scales one copy by LoadCoeffULS, and
 * FillLoadedInternalForces writes copies into the combination loads picked by the command
 * parameter. The two preview methods map a result name to a result object, first from the current
 * section's results and then from the project results, before PresentResult shows it.
 */
using GALVENO.Analysis;
using CI.Common;
using GALVENO.ConcServicePresentation;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.ControlLibraryWpf;
using CI.DataModel;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.UI.Concrete.ServicePoint
{
	public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, IDisposable, IServiceViewModel
	{
		/// <summary>
		/// A null parameter counts as None. CheckAll goes straight to CheckAllSections; any other
		/// state needs a SelectedCheckSection, and without one nothing happens.
		/// </summary>
		private void Calculation(ConcServicePresentStateEnum? param)
		{
			ConcServicePresentStateEnum presentState;
			if (param.HasValue)
				presentState = param.Value;
			else
				presentState = ConcServicePresentStateEnum.None;
			ConcServicePresentStateEnum concServicePresentStateEnum = presentState;
			if (concServicePresentStateEnum == ConcServicePresentStateEnum.CheckAll)
			{
				this.CheckAllSections();
			}
			else
			{
				bool noSectionSelected = this.SelectedCheckSection == null;
				if (!noSectionSelected)
				{
					IReinforcedSection reinfSection = this.SelectedCheckSection.ReinfSection;
					// A reinforced section with no cross-section is only checkable when it is 2D.
					// Otherwise the strain scene in the "concrResultView" view of "MainRegion" is
					// replaced by an empty Scene2D, the section data is refreshed, and the method
					// returns without running a check.
					if (reinfSection.CrossSection == null && !(reinfSection is IReinforcedSection2D))
					{
						SceneControl2D sceneControl2D = this.RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D;
						this.SceneStrain = new Scene2D();
						sceneControl2D.PresenterScene.RewriteScene(this.SceneStrain, true);
                        if (this.SelectedSingleCheckSection != null)
                        {
							this.UpdateSectionDataProp(this.SelectedSingleCheckSection.ReinfSection ,false ,false);

						}
						return;
					}
					// The selected extreme is passed on only when extremes are presented as All;
					// in every other mode the second SectionSelection argument stays null.
					ISingleCheckSection section = null;
					if (this.Project.ResultPresentationSetting.TypePresentExtremes == TypePresentResult.All)
					{
						section = this.SelectedSingleCheckSection;
					}
					SectionSelection param2 = new SectionSelection(new List<ISingleCheckSection>
					{
						this.SelectedCheckSection
					}, section == null ? null : new[] { section });
					// The state is passed through, so a state other than CheckAll still reaches
					// DoSectionCheck, scoped to the one selected section.
					this.DoSectionCheck(concServicePresentStateEnum, param2);
					// The section data is refreshed after the check, so it shows the state that
					// DoSectionCheck produced.
					if (this.SelectedSingleCheckSection != null)
					{
						this.UpdateSectionDataProp(this.SelectedSingleCheckSection.ReinfSection, false, false);

					}
				}
			}
		}

		/// <summary>
		/// Returns false when there are no operations or when canRebuildProject is set; otherwise
		/// viewModelOperations makes the decision, after the extra AllResults test.
		/// </summary>
		private bool CanCalculation(ConcServicePresentStateEnum? arg)
		{
			bool result;
			if (this.viewModelOperations == null)
			{
				result = false;
			}
			else
			{
				if (this.canRebuildProject)
				{
					result = false;
				}
				else
				{
					// The state's enum name is compared as text. For AllResults there must be a
					// selected extreme with a reinforced section that is either 2D or has a
					// cross-section, which is the same rule Calculation applies before checking.
					if (arg.ToString().Equals("AllResults"))
					{
						if (this.SelectedSingleCheckSection == null || this.SelectedSingleCheckSection.ReinfSection == null)
						{
							result = false;
							return result;
						}
						if (!(this.SelectedSingleCheckSection.ReinfSection is IReinforcedSection2D) && this.SelectedSingleCheckSection.ReinfSection.CrossSection == null)
						{
							result = false;
							return result;
						}
					}
					// A null argument is passed on as None, as in Calculation.
					result = this.viewModelOperations.CanCalculation((arg != null) ? arg.Value : ConcServicePresentStateEnum.None);
				}
			}
			return result;
		}

		private void CleanMaterials(object obj)
		{
			// Gathers the materials used by every reinforced section of the project into one flat
			// list; ToList runs the query once, so the three removal passes share the same
			// snapshot.
			IEnumerable<IEnumerable<IMaterial>> materialLists = from reinfSection in this.Project.ReinfSections.OfType<IReinforcedSection>()
			                                    select reinfSection.GetUsedReinfSectionMaterialList();
			IEnumerable<IMaterial> usedMaterials = materialLists.SelectMany((IEnumerable<IMaterial> ss) => ss).ToList<IMaterial>();
			// Concrete and prestressing steel are pruned only when the modeller offers
			// EditMaterial; reinforcement is pruned in every case.
			bool canEditMaterial = this.Project.RcsModeler.GetFunctionality().Contains(RcsFuncion.EditMaterial);
			if (canEditMaterial)
			{
				this.RemoveUnusedMaterials<IMatConcrete, IMaterial>(usedMaterials);
				// Runs right after the concrete pass, so conversion pairs whose material was just
				// removed are dropped before the listeners are notified.
				this.UpdateConcreteConversionTable();
				this.RemoveUnusedMaterials<IMatPrestressSteel, IMatPrestressSteel>(usedMaterials);
			}
			this.RemoveUnusedMaterials<IMatReinforcement, IMatReinforcement>(usedMaterials);
			// Tells the materials view model that the containers changed after all passes have
			// finished.
			this.materialsVM.OnMaterialsChanged();
		}

		/// <summary>
		/// T selects which used materials contribute ids to the kept set, and C selects the
		/// container that is pruned. For concrete, C is IMaterial, so every key in that container
		/// outside the kept set is removed. Example: used T ids {3,5}, default id 1, container keys
		/// {1,2,3,5}; the kept set is {1,3,5} and key 2 is removed.
		/// </summary>
		private void RemoveUnusedMaterials<T, C>(IEnumerable<IMaterial> allUsedMaterials) where T : class, IMaterial where C : class, IMaterial
		{
			HashSet<int> usedId = new HashSet<int>(from material in allUsedMaterials.OfType<T>()
			                                       select material.Id);
            // The project's default material id for T is always kept, even when no section uses
            // it.
            usedId.Add(this.Project.ProjectOperations.GetDefaultMaterialId(typeof(T)));

            // ToList takes the keys to delete before any Remove call, so removal does not run
            // while the key sequence is still being enumerated.
            foreach (int materialIdForDelete in this.Project.ContainerStorage.GetContainer<C>().GetElements().Keys.Except(usedId).ToList<int>())
			{
				this.Project.ContainerStorage.GetContainer<C>().Remove(materialIdForDelete);
			}
			// Refresh is called once, after all removals.
			this.Project.ContainerStorage.GetContainer<C>().Refresh(true);
		}

		/// <summary>
		/// Drops conversion-table pairs whose structural-model material is no longer in the
		/// IMaterial container. Nothing happens when there is no structural model or no table.
		/// </summary>
		private void UpdateConcreteConversionTable()
		{
			bool condition = this.Project.StructuralModelFake == null;
			if (!condition)
			{
				IMaterialContainerConversionTable conversionTableForMaterial = this.Project.StructuralModelFake.GetConversionTableForMaterial();
				bool noConversionTable = conversionTableForMaterial == null;
				if (!noConversionTable)
				{
					IContainer<IMaterial> container = this.Project.ContainerStorage.GetContainer<IMaterial>();
					// Modeller entries that map to no material, or to a null one, are left
					// untouched.
					foreach (int openSmMat in conversionTableForMaterial.GetModellerMaterialsList())
					{
						IMaterial smMaterial;
						bool materialGone;
						if (conversionTableForMaterial.TryGetSMMaterial(openSmMat, out smMaterial))
						{
							if (smMaterial != null)
							{
								// The operands are interface types, so == compares references
								// here; a container element equal in value but a different
								// instance would not count as present.
								condition = container.Any<IMaterial>(material => material == smMaterial);
								materialGone = !condition;
								if (materialGone)
								{
									conversionTableForMaterial.RemoveMaterialPair(smMaterial);
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Acts only when the selected section is a StagedSection and the selected extreme is a
        /// StagedSectionExtreme. It refreshes the staged load view model and raises change
        /// notifications on both objects without touching any forces.
        /// </summary>
        private void InternalForcesToCSS(object obj)
		{
			bool notStaged = !(this.SelectedCheckSection is StagedSection);
			if (!notStaged)
			{
				StagedSection stagedSection = (StagedSection)this.SelectedCheckSection;
				bool notStagedExtreme = !(this.SelectedSingleCheckSection is StagedSectionExtreme);
				if (!notStagedExtreme)
				{
					StagedSectionExtreme stagedExtreme = (StagedSectionExtreme)this.SelectedSingleCheckSection;
					this.UpdateSectionDataPropVM();
					stagedExtreme.NotifyPropertyChanged(null);
					stagedSection.NotifyPropertyChanged(null);
				}
			}
		}

        /// <summary>
        /// Does nothing until both the section-data view model and its staged load view model
        /// exist.
        /// </summary>
        public void UpdateSectionDataPropVM()
        {
			if (this.sectDataPropVM != null && this.sectDataPropVM.StagedSectionLoadVM != null )
            {
				this.sectDataPropVM.StagedSectionLoadVM.NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// The command is always enabled.
		/// </summary>
		private bool CanLoadInternalForcesToCss(object arg)
		{
			return true;
		}

		/// <summary>
		/// Needs the same staged section and extreme pair as InternalForcesToCSS. How the forces
		/// are gathered depends on the action stages' InitialDetermination; the two ifs test
		/// different values, so at most one branch runs.
		/// </summary>
		private void LoadInternalForces(object obj)
		{
			bool notStaged = !(this.SelectedCheckSection is StagedSection);
			if (!notStaged)
			{
				StagedSection stagedSection = (StagedSection)this.SelectedCheckSection;
				bool notStagedExtreme = !(this.SelectedSingleCheckSection is StagedSectionExtreme);
				if (!notStagedExtreme)
				{
					StagedSectionExtreme stagedExtreme = (StagedSectionExtreme)this.SelectedSingleCheckSection;
					if (stagedSection.ActionStages.InitialDetermination == InitialDetermination.FinalValues)
					{
						InternalForce finalForce = new InternalForce();
						// FinalValues adds every permanent load whose time is at or before the
						// extreme's time, within 1E-10. Example: permanent loads at t=0 (N=-100)
						// and t=28 (N=-50) give -150 for an extreme at t=28, and -100 for one at
						// t=10.
						foreach (InputLoad inputLoad in stagedSection.ActionStages.PermanentLoad)
						{
							if (Extension.IsLesserOrEqual(inputLoad.Time, stagedExtreme.Time, 1E-10))
							{
								finalForce.AddAssign(inputLoad.LoadImpulse as InternalForce);
							}
						}
						// The ULS argument is the summed force multiplied by LoadCoeffULS; the SLS
						// argument is the unscaled sum.
						SingleCheckViewModel.FillLoadedInternalForces(obj, stagedExtreme, finalForce.Multiply(this.LoadCoeffULS), finalForce);
						stagedExtreme.NotifyPropertyChanged(null);
						stagedSection.NotifyPropertyChanged(null);
					}
					if (stagedSection.ActionStages.InitialDetermination == InitialDetermination.Increments)
					{
						InternalForce internalForce = new InternalForce();
						// Increments uses only concrete forces that are InternalForce and whose
						// time matches the extreme's time exactly within 1E-10; earlier increments
						// are not accumulated.
						foreach (InputLoadInComponent inputLoadInComponent in stagedSection.ActionStages.ConcreteForces)
						{
							if (inputLoadInComponent.LoadImpulse is InternalForce && Extension.IsEqual(inputLoadInComponent.Time, stagedExtreme.Time, 1E-10))
							{
								internalForce.AddAssign(inputLoadInComponent.LoadImpulse as InternalForce);
							}
						}
						// Prestress loads at the same time are subtracted from that sum.
						foreach (InputLoad inputLoad2 in stagedSection.ActionStages.PrestressLoad)
						{
							if (Extension.IsEqual(inputLoad2.Time, stagedExtreme.Time, 1E-10))
							{
								internalForce.SubtractAssign(inputLoad2.LoadImpulse as InternalForce);
							}
						}
						SingleCheckViewModel.FillLoadedInternalForces(obj, stagedExtreme, internalForce.Multiply(this.LoadCoeffULS), internalForce);
						stagedExtreme.NotifyPropertyChanged(null);
						stagedSection.NotifyPropertyChanged(null);
					}
				}
			}
		}

		/// <summary>
		/// Copies the given forces and assigns them to the UltimateBearingCapacity-type loads of
		/// the extreme, using the parameter text to choose the set. "LoadInternalForces" fills all
		/// eight combinations, "LoadULSInternalForces" fills Common, Frequent and the three seismic
		/// ones, and "LoadSLSInternalForces" fills Characteristic, QuasiPermanent and Fire. Each
		/// combination named in the chosen set must exist among the loads, because the
		/// FirstOrDefault result is dereferenced.
		/// </summary>
		private static void FillLoadedInternalForces(object obj, StagedSectionExtreme stagedExtreme, InternalForce internalForceULS, InternalForce internalForceSLS)
		{
			// A single ULS copy is shared by Common, Frequent, SeismicTwelfth, HighSeismic and
			// Seismic. Characteristic, QuasiPermanent and Fire each get their own copy of the SLS
			// force.
			InternalForce frequentInternalForcesForSection = new InternalForce(internalForceULS);
			InternalForce internalForce = new InternalForce(internalForceSLS);
			InternalForce quasipermanentInternalForcesForSection = new InternalForce(internalForceSLS);
			InternalForce fireInternalForcesForSection = new InternalForce(internalForceSLS);
			if (obj.ToString() == "LoadInternalForces")
			{
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.Common
					select l).FirstOrDefault<InputLoad>().LoadImpulse = frequentInternalForcesForSection;
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.Frequent
					select l).FirstOrDefault<InputLoad>().LoadImpulse = frequentInternalForcesForSection;
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.Characteristic
					select l).FirstOrDefault<InputLoad>().LoadImpulse = internalForce;
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.QuasiPermanent
					select l).FirstOrDefault<InputLoad>().LoadImpulse = quasipermanentInternalForcesForSection;
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.Fire
					select l).FirstOrDefault<InputLoad>().LoadImpulse = fireInternalForcesForSection;
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.SeismicTwelfth
					select l).FirstOrDefault<InputLoad>().LoadImpulse = frequentInternalForcesForSection;
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.HighSeismic
					select l).FirstOrDefault<InputLoad>().LoadImpulse = frequentInternalForcesForSection;
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.Seismic
					select l).FirstOrDefault<InputLoad>().LoadImpulse = frequentInternalForcesForSection;
			}
			// Sets only the ULS-factored group, leaving the other combinations' impulses as they
			// were.
			if (obj.ToString() == "LoadULSInternalForces")
			{
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.Common
					select l).FirstOrDefault<InputLoad>().LoadImpulse = frequentInternalForcesForSection;
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.Frequent
					select l).FirstOrDefault<InputLoad>().LoadImpulse = frequentInternalForcesForSection;
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.SeismicTwelfth
					select l).FirstOrDefault<InputLoad>().LoadImpulse = frequentInternalForcesForSection;
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.HighSeismic
					select l).FirstOrDefault<InputLoad>().LoadImpulse = frequentInternalForcesForSection;
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.Seismic
					select l).FirstOrDefault<InputLoad>().LoadImpulse = frequentInternalForcesForSection;
			}
			// Sets only the unscaled group: Characteristic, QuasiPermanent and Fire.
			if (obj.ToString() == "LoadSLSInternalForces")
			{
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.Characteristic
					select l).FirstOrDefault<InputLoad>().LoadImpulse = internalForce;
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.QuasiPermanent
					select l).FirstOrDefault<InputLoad>().LoadImpulse = quasipermanentInternalForcesForSection;
				(from l in stagedExtreme.LoadingInSection.Loads
					where l.LoadType == LoadType.UltimateBearingCapacity && l.CombiType == CombinationType.Fire
					select l).FirstOrDefault<InputLoad>().LoadImpulse = fireInternalForcesForSection;
			}
		}

		/// <summary>
		/// Maps a result name to a result object for the selected extreme. It returns null when the
		/// current section has no results, when the name is not handled here, or when a check is
		/// unavailable.
		/// </summary>
		public IResultCheckBase GetResultCheckBaseToPresentPreview(object obj)
		{
			IResultCheckBase resultCheckBase = null;
			// Without a project, MostLoaded is used as the combination mode.
			ActualResultCombi currentCombi = (this.Project == null) ? ActualResultCombi.MostLoaded : this.Project.ResultPresentationSetting.ActualResultCombi;
			ActualResultCombi actualResultCombi = currentCombi;
			IResultInSectionProvider resultsInCurrectSection = this.GetResultsInCurrectSection();
			if (resultsInCurrectSection != null)
			{
				string resultName = obj.ToString();
				if (resultName != null)
				{
					switch (resultName)
					{
					// The three overall checks build ResultProviderSettings from the checked
					// member's concrete data, the project data, whether the extreme is staged, and
					// whether its reinforced section has tendons.
					case "SectionCheck":
						{
							IConcreteMemberData attribute = ((IMemberAttributes)this.SelectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>();
							ResultProviderSettings resultSettings = new ResultProviderSettings(attribute.GetCalculationSetup(), this.Project.ProjectData, this.Project.ProjectDataConcrete, attribute.MemberType, this.SelectedSingleCheckSection is IStagedSection, this.SelectedSingleCheckSection.ReinfSection.ExistTendon(), false, false);
							resultCheckBase = resultsInCurrectSection.GetOverallResult(resultSettings, true);
							break;
						}
					case "UlsCheck":
						{
							IConcreteMemberData attribute2 = ((IMemberAttributes)this.SelectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>();
							ResultProviderSettings resultSettings2 = new ResultProviderSettings(attribute2.GetCalculationSetup(), this.Project.ProjectData, this.Project.ProjectDataConcrete, attribute2.MemberType,  this.SelectedSingleCheckSection is IStagedSection, this.SelectedSingleCheckSection.ReinfSection.ExistTendon(), false, false);
							resultCheckBase = resultsInCurrectSection.GetULSResult(resultSettings2);
							break;
						}
					case "SlsCheck":
						{
							IConcreteMemberData attribute3 = ((IMemberAttributes)this.SelectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>();
							ResultProviderSettings resultSettings3 = new ResultProviderSettings(attribute3.GetCalculationSetup(), this.Project.ProjectData, this.Project.ProjectDataConcrete, attribute3.MemberType, this.SelectedSingleCheckSection is IStagedSection, this.SelectedSingleCheckSection.ReinfSection.ExistTendon(), false, false);
							resultCheckBase = resultsInCurrectSection.GetSLSResult(resultSettings3);
							break;
						}
					case "UlsCheckDiagram":
						{
							// When the capacity is presented for all results, the diagram covers
							// the whole SelectedCheckSection; otherwise it covers only the
							// selected extreme under the current combination mode.
							if (this.PresentSectionCheckCapacitty() == TypePresentResult.AllResults)
							{
								resultCheckBase = this.viewModelOperations.GetULSSectionsCapacityResults(this.SelectedCheckSection);
							}
							else
							{
								resultCheckBase = this.viewModelOperations.GetULSCapacityResult(this.SelectedSingleCheckSection, resultsInCurrectSection, actualResultCombi);
							}
							break;
						}
					// The combination mode is passed only to the capacity, response, shear,
					// torsion and interaction lookups.
					case "UlsCheckResponse":
						resultCheckBase = this.viewModelOperations.GetULSResponseResult(this.SelectedSingleCheckSection, resultsInCurrectSection, actualResultCombi);
						break;
					case "SlsCheckCrackWidth":
						resultCheckBase = this.viewModelOperations.GetSLSCrackWidthResultForDocument(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "UlsCheckShear":
						resultCheckBase = this.viewModelOperations.GetULSShearResult(this.SelectedSingleCheckSection, resultsInCurrectSection, actualResultCombi);
						break;
					case "UlsCheckTorsion":
						resultCheckBase = this.viewModelOperations.GetULSTorsionResult(this.SelectedSingleCheckSection, resultsInCurrectSection, actualResultCombi);
						break;
					case "UlsCheckInteraction":
						resultCheckBase = this.viewModelOperations.GetULSInteractionResult(this.SelectedSingleCheckSection, resultsInCurrectSection, actualResultCombi);
						break;
					case "UlsCheckLateralShear":
						resultCheckBase = this.viewModelOperations.GetULSLateralShearResult(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					// Characteristics and CrossSectionCharacteristics resolve to the same result.
					case "Characteristics":
						resultCheckBase = this.viewModelOperations.GetCharacteristicsResult(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "LinearStress":
						resultCheckBase = this.viewModelOperations.GetLinearStressResult(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "SlsCheckStressLimitation":
						resultCheckBase = this.viewModelOperations.GetSLSStressLimitationResultForDocument(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "SlsCheckStiffness":
						resultCheckBase = this.viewModelOperations.GetSLSStiffnessResultForDocument(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "UlsDetailing":
						resultCheckBase = this.viewModelOperations.GetULSDetailingResult(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "SecondOrderEffect":
						resultCheckBase = this.viewModelOperations.GetColumnsResult(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "DimForcesTwoWaySlab":
						resultCheckBase = this.viewModelOperations.GetDimForcesTwoWaySlabResult(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "SlsCheckDeflections":
						// Deflections and brittle failure stay null unless the operations report
						// that the check is available for this extreme.
						if (this.viewModelOperations.IsCheckDeflectionAvailable(this.SelectedSingleCheckSection))
						{
							resultCheckBase = this.viewModelOperations.GetSLSDeflectionResult(this.SelectedSingleCheckSection, resultsInCurrectSection);
						}
						break;
					case "SlsCheckBrittleFailure":
						if (this.viewModelOperations.IsCheckBrittleFailureAvailable(this.SelectedSingleCheckSection, true))
						{
							resultCheckBase = this.viewModelOperations.GetSLSBrittleFailureResult(this.SelectedSingleCheckSection, resultsInCurrectSection);
						}
						break;
					case "MNKappaDiagram":
						resultCheckBase = this.viewModelOperations.GetMNKappaDiagramResultForDocument(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "ConcreteCover":
						resultCheckBase = this.viewModelOperations.GetConcreteCover(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "CreepAndShrinkage":
						resultCheckBase = this.viewModelOperations.GetCreepAndShrinkage(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					// Names answered with null here are left to the fallback in
					// PresentSingleResultPreview, which handles LongTermLosses and both
					// cross-section states from the project results.
					case "AdvancedAnalysis":
						resultCheckBase = null;
						break;
					case "CrossSectionCharacteristics":
						resultCheckBase = this.viewModelOperations.GetCharacteristicsResult(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "CheckFatigue":
						resultCheckBase = this.viewModelOperations.GetFatigueResultsForDocument(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "SectionCheckDiagram":
						resultCheckBase = this.viewModelOperations.GetULSSectionsCapacityResults(this.SelectedCheckSection);
						break;
					case "Redistribution":
						resultCheckBase = this.viewModelOperations.GetRedistribution(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "LongTermLosses":
						resultCheckBase = null;
						break;
					case "StateOfCrossSection":
						resultCheckBase = null;
						break;
					case "InitialStateOfCrossSection":
						resultCheckBase = null;
						break;
					case "DesignReinforcement":
						resultCheckBase = this.viewModelOperations.GetDesignReinforcementResults(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "FireResistance":
						resultCheckBase = this.viewModelOperations.GetFireResistanceResults(this.SelectedSingleCheckSection, resultsInCurrectSection);
						break;
					case "AllResults":
							resultCheckBase = null;
						break;
					default:
							resultCheckBase = null; 
						break;
					}
				}
			}
			return resultCheckBase;
		}

		/// <summary>
		/// Tries the section-result lookup first. A null result falls back to the project's results
		/// for SelectedCheckSection, and some names then show an explanation or fail validation
		/// instead of a result.
		/// </summary>
		public void PresentSingleResultPreview(object obj)
		{
			IResultCheckBase resultCheckBase = null;
			ActualResultCombi currentCombi = (this.Project == null) ? ActualResultCombi.MostLoaded : this.Project.ResultPresentationSetting.ActualResultCombi;
			ActualResultCombi actualResultCombi = currentCombi;
			bool hasSectionResults = this.GetResultsInCurrectSection() != null;
			if (hasSectionResults)
			{
				resultCheckBase = this.GetResultCheckBaseToPresentPreview(obj);
			}
			if (resultCheckBase == null)
			{
				// The fallback is reached for any null result, including names that were handled
				// but produced nothing.
				IResultInSectionProvider resultsInSection = this.Project.ProjectResults.GetResultsInSection(this.SelectedCheckSection, false);
				if (resultsInSection != null)
				{
					string resultName = obj.ToString();
					if (resultName != null)
					{
						// In the fallback, only LongTermLosses and the two cross-section state
						// names yield a result; DesignReinforcement and every other name stay
						// null.
						if (!(resultName == "LongTermLosses"))
						{
							if (!(resultName == "DesignReinforcement"))
							{
								if (!(resultName == "StateOfCrossSection"))
								{
									if (!(resultName == "InitialStateOfCrossSection"))
									{
										resultCheckBase = null;
									}
									else
									{
										resultCheckBase = this.viewModelOperations.GetInitialStateOfCrossSectionResults(this.SelectedSingleCheckSection, resultsInSection);
									}
								}
								else
								{
									resultCheckBase = this.viewModelOperations.GetStateOfCrossSectionResults(this.SelectedSingleCheckSection, resultsInSection);
								}
							}
							else
							{
								resultCheckBase = null;
							}
						}
						else
						{
							// Long-term losses exist only for a staged extreme. When the staged
							// result has no long-term losses, validation runs, and a failed
							// validation ends the method without presenting anything.
							if (this.SelectedSingleCheckSection is StagedSectionExtreme)
							{
								resultCheckBase = this.viewModelOperations.GetLongTermLossesResult(this.SelectedSingleCheckSection, resultsInSection);
								if (resultCheckBase != null && (resultCheckBase as ResActionStagesInSection).ResLongthermLosses == null)
								{
									if (!this.ValidateLongTermLossesResult())
									{
										return;
									}
								}
							}
						}
					}
				}
				else
				{
					// With no project results, DimForcesTwoWaySlab and SecondOrderEffect show a
					// not-recalculated explanation and return, and LongTermLosses is validated;
					// every other name goes on with a null result.
					string previewName = obj.ToString();
					if (previewName != null)
					{
						if (!(previewName == "DimForcesTwoWaySlab"))
						{
							if (!(previewName == "SecondOrderEffect"))
							{
								if (previewName == "LongTermLosses")
								{
									if (!this.ValidateLongTermLossesResult())
									{
										return;
									}
								}
							}
							else
							{
								this.PresentNotRecalculatedExplanation(Resources.NotCalculatedSecondOrderExpl);
								return;
							}
						}
						else
						{
							this.PresentNotRecalculatedExplanation(Resources.NotCalculatedDesignForces2DExpl);
							return;
						}
					}
				}
			}
			// Reached with whatever was resolved, possibly null, together with the combination
			// mode read at the start.
			this.PresentResult(resultCheckBase, actualResultCombi);
		}
	}
}
