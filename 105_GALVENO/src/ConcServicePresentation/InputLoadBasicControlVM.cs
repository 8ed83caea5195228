/*
 * Supplies the data behind InputLoadBasicControl for one checked section: the reinforced section
 * and its drawing setup, the member type, one force row per load combination type, and two
 * limitation rows. The constructor wraps the section's InputLoads in eight InputLoadVM objects of
 * LoadType.Imposed. On each read, Loads picks the ones the project's design code calls for. Edit,
 * BeginMultiEdit and EndMultiEdit share canDeleteResults in the same way as
 * ColumnLoadUserValuesControlVM, so a multi-cell edit ends in a single notification.
 */
using System.Collections.Generic;
using System.Linq;
using GALVENO.Concrete.SingleCheckProject;
using elementData = GALVENO.Concrete.SingleCheckProject;
using CI.SceneDrw2D;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Analysis;

namespace GALVENO.ConcServicePresentation
{
	public class InputLoadBasicControlVM 
	{
		Services.Concrete.ServicePoint.ISingleCheckSection selectedSingleCheckSection;
		InputLoads loads;
		SingleCheckViewModel viewModel;
		/// <summary>
		/// Rotation of the local coordinate system, passed to the section drawing as given.
		/// </summary>
		double lcsRotation;
		bool canDeleteResults;

		InputLoadVM fundamentalLoad;
		InputLoadVM accidentalLoad;
		InputLoadVM fatigueLoad;
		InputLoadVM fatigueCyclicLoad;
		InputLoadVM characteristicLoad;
		InputLoadVM quasiPermanentLoad;
		InputLoadVM frequentLoad;

		InputLoadVM fireResistanceLoad;

		public InputLoadBasicControlVM(Services.Concrete.ServicePoint.ISingleCheckSection selectedSingleCheckSection, SingleCheckViewModel viewModel, double lcsRotation)
		{
			this.selectedSingleCheckSection = selectedSingleCheckSection;
			// The section is taken to be a StandardSectionExtreme, and all row view models share
			// its LoadingInSection.
			this.loads = (selectedSingleCheckSection as StandardSectionExtreme).LoadingInSection;
			this.viewModel = viewModel;
			this.lcsRotation = lcsRotation;
			this.canDeleteResults = true;

			this.fundamentalLoad = new InputLoadVM(loads, GALVENO.Analysis.CombinationType.Fundamental, LoadType.Imposed);
			this.accidentalLoad = new InputLoadVM(loads, GALVENO.Analysis.CombinationType.Accidental, LoadType.Imposed);
			this.fatigueLoad = new InputLoadVM(loads, GALVENO.Analysis.CombinationType.Fatigue, LoadType.Imposed);
			this.fatigueCyclicLoad = new InputLoadVM(loads, GALVENO.Analysis.CombinationType.FatigueCyclic, LoadType.Imposed);
			this.characteristicLoad = new InputLoadVM(loads, GALVENO.Analysis.CombinationType.Characteristic, LoadType.Imposed);
			this.quasiPermanentLoad = new InputLoadVM(loads, GALVENO.Analysis.CombinationType.QuasiPermanent, LoadType.Imposed);
			this.frequentLoad = new InputLoadVM(loads, GALVENO.Analysis.CombinationType.Frequent, LoadType.Imposed);
			this.fireResistanceLoad = new InputLoadVM(loads, GALVENO.Analysis.CombinationType.FireResistance, LoadType.Imposed);
		}

		public Services.Concrete.ReinforcedSection.IReinforcedSection ReinfSection
		{
			get { return selectedSingleCheckSection.ReinfSection; }
		}

		public double LcsRotation
		{
			get { return lcsRotation; }
		}

		public SetupPresenter SetupPresenter
		{
			get { return viewModel.Project.ResultPresentationSetting; }
		}

		/// <summary>
		/// Enable end of double click on ForceTable to effect Use of Limit state
		/// </summary>
		public bool EnableForceTable
		{
			get
			{
				return viewModel.IsStandAloneRCS;
			}
		}

		public StructModel.Structure.MemberType MemberType
		{
			get
			{
				// Read from the check member's concrete member data on each access. A Slab value
				// makes the control lock extra grid cells.
				return selectedSingleCheckSection.CheckMember.GetAttribute<Services.MemberData.Concrete.IConcreteMemberData>().MemberType;
			}
		}

		public object[] Loads
		{
			get
			{
				var items = new List<InputLoadVM>();

				var cd = viewModel.Project.ProjectData.Code;
				switch (cd)
				{
					// Eurocode order: fundamental, accidental, the two fatigue rows if fatigue
					// checking is on, characteristic, frequent only for this national annex,
					// quasi-permanent, then fire resistance if that check is on. With every option
					// on and the annex matching, that makes eight rows.
					case GALVENO.Services.Setup.CountryCode.CSN_EN1992_1_1:
						{
							items.Add(fundamentalLoad);
							items.Add(accidentalLoad);
							CI.ProjectData.IProjectDataEc ec = viewModel.Project.ProjectData.CodeDependentData as CI.ProjectData.IProjectDataEc;
							CI.ProjectData.IProjectData apd = viewModel.Project.ProjectData;
							if (ec != null && ec.FatigueCheck)
							{
								items.Add(fatigueLoad);
								items.Add(fatigueCyclicLoad);
							}
							items.Add(characteristicLoad);
							// This test reads the Eurocode data directly, so for this code the
							// project's code data is expected to be Eurocode-specific.
							if ((viewModel.Project.ProjectData.CodeDependentData as CI.ProjectData.IProjectDataEc).AnnexCode == GALVENO.Services.Setup.NationalAnnexCode.NA_CSN_EN1992_1_1)
							{
								items.Add(frequentLoad);
							}
							items.Add(quasiPermanentLoad);
							if (apd != null && apd.FireResistanceCheck)
							{
								items.Add(fireResistanceLoad);
							}
							break;
						}

					// ACI lists five rows and no fatigue or fire rows. AS3600 lists only
					// fundamental and quasi-permanent, and any other code gives an empty array.
					case GALVENO.Services.Setup.CountryCode.ACI_318_19:
						{
							items.Add(fundamentalLoad);
							items.Add(accidentalLoad);
							items.Add(characteristicLoad);
							items.Add(frequentLoad);
							items.Add(quasiPermanentLoad);
							break;
						}

					case GALVENO.Services.Setup.CountryCode.AS3600_2018:
						{
							items.Add(fundamentalLoad);
							items.Add(quasiPermanentLoad);
							break;
						}

					default: break;
				}

				return items.Cast<object>().ToArray();
			}
		}
		#region  Limitations check

		/// <summary>
		/// Enable check of limitations
		/// </summary>
		public bool EnableLimitationCheck
		{
			get
			{
				return viewModel.viewModelOperations.EnableLimitationCheck();
			}
		}

		/// <summary>
		/// Get CheckLimitationVM objects for combinations
		/// </summary>
		public object[] CheckLimitations
		{
			get
			{
				// New CheckLimitationVM objects are made on every read, one for Fundamental and
				// one for Accidental. The array therefore always has two items, and callers get
				// fresh instances each time.
				var combiList = new List<CheckLimitationVM>();

				combiList.Add(new CheckLimitationVM(loads, GALVENO.Analysis.CombinationType.Fundamental));
				combiList.Add(new CheckLimitationVM(loads, GALVENO.Analysis.CombinationType.Accidental));

				return combiList.Cast<object>().ToArray();
			}
		}
		#endregion

		/// <summary>
		/// Notifies on the shared loads after a single edit, and stays silent while a multi-edit is
		/// open.
		/// </summary>
		internal void Edit()
		{
			if (canDeleteResults)
			{
				loads.NotifyPropertyChanged(null);
			}
		}

		internal void BeginMultiEdit()
		{
			this.canDeleteResults = false;
		}

		/// <summary>
		/// Closes a multi-edit with one notification covering all its changes.
		/// </summary>
		internal void EndMultiEdit()
		{
			this.canDeleteResults = true;
			loads.NotifyPropertyChanged(null);
		}
	}
}
