/*
 * Wraps a ReportSetupData object as a bindable view model. Most properties read and write a member
 * of the same name on the wrapped data, and raise PropertyChanged under their own name after each
 * write. A few properties convert between the stored and shown forms: gallery and picture scales
 * are stored as fractions but shown as percentages, and the two "Exceeded" thresholds read a
 * stored zero as 1.0. IsMainReport, IsBOMReport, IsDetailed, AveragingOn and DensityCollection
 * live only on this class and never reach the data. The GetID, SetID and Copy overrides serve the
 * DiWrapper base, and Copy hands the work to ReportSetupData.CopyTo.
 */
using SyneLin.Common;
using SyneLin.DRDesign.Report;
using SyneLin.OOModel;
using SyneLin.WsBasicTypes.Common;
using SyneLin.WsBasicTypes.Report;
using System.Collections.Generic;
using System.Linq;
using Unity;
using CI.Math;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The wrapped data is reached through myValue from the base class. Each delegating setter
	/// writes there first and only then raises the notification, so a listener that reads the
	/// property back in its handler already sees the new value.
	/// </summary>
	public class ReportSetupWr : DiWrapper<ReportSetupData>
	{
		/// <summary>
		/// Unity picks this constructor when it resolves the wrapper. The container goes straight
		/// to the base, and the constructor sets nothing else.
		/// </summary>
		[InjectionConstructor]
		public ReportSetupWr(IUnityContainer unity)
			: base(unity)
		{
		}

		/// <summary>
		/// IsMainReport, IsBOMReport, IsDetailed and AveragingOn are plain auto-properties. They
		/// are not stored in ReportSetupData, raise no PropertyChanged and are not carried over by
		/// Copy.
		/// </summary>
		public bool IsMainReport { get; set; }

		public bool IsBOMReport { get; set; }

		/// <summary>
		/// Source list for ReinforcementTopoDensityItem. It must be assigned before that getter
		/// runs, because the getter calls Any and Count on it directly.
		/// </summary>
		public IEnumerable<TopoDensitySource> DensityCollection { get; set; }

		public bool IsDetailed { get; set; }

		public bool AveragingOn { get; set; }

		/// <summary>
		/// Always returns false, whatever the wrapped data holds.
		/// </summary>
		public bool ShowIxvolixControls
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// True when the stored concrete strain-check flag is set or when ControlSet.IsActive()
		/// returns true. Because it is computed, it raises no change notification of its own.
		/// </summary>
		public bool ConcreteStrainCheck => this.DetailResultsPictureStrength_StrainCheckC || ControlSet.IsActive();

		/// <summary>
		/// Derived from ResultsType, but setting ResultsType raises PropertyChanged only for
		/// ResultsType, not for this name.
		/// </summary>
		public bool ShowSelectedSettings => this.ResultsType == ReportSetupData.eResultsType.Selected;

		public ReportSetupData.eReportRange ReportRange
		{
			get
			{
				return myValue.ReportRange;
			}

			set
			{
				// No comparison with the old value is made, so the notification fires on every
				// assignment, even an unchanged one. The same holds for every delegating setter
				// below.
				myValue.ReportRange = value;
				base.RaisePropertyChanged(nameof(ReportRange));
			}
		}

		public bool ProjData
		{
			get
			{
				return myValue.ProjData;
			}
			set
			{
				myValue.ProjData = value;
				base.RaisePropertyChanged(nameof(ProjData));
			}
		}

		public bool SummaryBriefResults
		{
			get
			{
				return myValue.SummaryBriefResults;
			}
			set
			{
				myValue.SummaryBriefResults = value;
				base.RaisePropertyChanged(nameof(SummaryBriefResults));
			}
		}

		public bool Materials
		{
			get
			{
				return myValue.Materials;
			}
			set
			{
				myValue.Materials = value;
				base.RaisePropertyChanged(nameof(Materials));
			}
		}

		public bool CrossSections
		{
			get
			{
				return myValue.CrossSections;
			}
			set
			{
				myValue.CrossSections = value;
				base.RaisePropertyChanged(nameof(CrossSections));
			}
		}

		public bool GeometryPicture
		{
			get
			{
				return myValue.GeometryPicture;
			}
			set
			{
				myValue.GeometryPicture = value;
				base.RaisePropertyChanged(nameof(GeometryPicture));
			}
		}

		public bool GeometryTable
		{
			get
			{
				return myValue.GeometryTable;
			}
			set
			{
				myValue.GeometryTable = value;
				base.RaisePropertyChanged(nameof(GeometryTable));
			}
		}

		public bool GeometryGallery
		{
			get
			{
				return myValue.GeometryGallery;
			}
			set
			{
				myValue.GeometryGallery = value;
				base.RaisePropertyChanged(nameof(GeometryGallery));
			}
		}

		public double GeometryGalleryScale
		{
			get
			{
				// The value is stored as a fraction and shown as a percentage, so a stored 0.75
				// reads as 75. A stored value that passes IsZero, such as an unset default, reads
				// as 100 instead.
				if (!myValue.GeometryGalleryScale.IsZero())
				{
					return myValue.GeometryGalleryScale * 100.0;
				}
				return 100.0;
			}
			set
			{
				// Dividing by 100 stores the fraction, so setting 50 stores 0.5. Setting 0 stores
				// 0, which the getter then reports as 100.
				myValue.GeometryGalleryScale = value / 100.0;
				base.RaisePropertyChanged(nameof(GeometryGalleryScale));
			}
		}

		public bool LoadsPicture
		{
			get
			{
				return myValue.LoadsPicture;
			}
			set
			{
				myValue.LoadsPicture = value;
				base.RaisePropertyChanged(nameof(LoadsPicture));
			}
		}

		public bool LoadsTable
		{
			get
			{
				return myValue.LoadsTable;
			}
			set
			{
				myValue.LoadsTable = value;
				base.RaisePropertyChanged(nameof(LoadsTable));
			}
		}

		public bool LoadsGallery
		{
			get
			{
				return myValue.LoadsGallery;
			}
			set
			{
				myValue.LoadsGallery = value;
				base.RaisePropertyChanged(nameof(LoadsGallery));
			}
		}

		public bool LoadsCombiLoads
		{
			get
			{
				return myValue.LoadsCombiLoads;
			}
			set
			{
				myValue.LoadsCombiLoads = value;
				base.RaisePropertyChanged(nameof(LoadsCombiLoads));
			}
		}

		/// <summary>
		/// Passed through with no range check, so any int, including zero or a negative number,
		/// reaches the data.
		/// </summary>
		public int LoadsPictureColumns
		{
			get
			{
				return myValue.LoadsPictureColumns;
			}
			set
			{
				myValue.LoadsPictureColumns = value;
				base.RaisePropertyChanged(nameof(LoadsPictureColumns));
			}
		}

		public double LoadsGalleryScale
		{
			get
			{
				// Same percent-to-fraction conversion and zero-means-100 rule as
				// GeometryGalleryScale.
				if (!myValue.LoadsGalleryScale.IsZero())
				{
					return myValue.LoadsGalleryScale * 100.0;
				}
				return 100.0;
			}
			set
			{
				myValue.LoadsGalleryScale = value / 100.0;
				base.RaisePropertyChanged(nameof(LoadsGalleryScale));
			}
		}

		public bool ReinforcementTopo
		{
			get
			{
				return myValue.ReinforcementTopo;
			}
			set
			{
				myValue.ReinforcementTopo = value;
				base.RaisePropertyChanged(nameof(ReinforcementTopo));
			}
		}

		public double ReinforcementTopoExceeded
		{
			get
			{
				// Unlike the scales, this value is not multiplied by 100. Only a stored zero is
				// replaced and reads as 1.0, so assigning 0 stores 0 that reads back as 1.0.
				if (!myValue.ReinforcementTopoExceeded.IsZero())
				{
					return myValue.ReinforcementTopoExceeded;
				}
				return 1.0;
			}
			set
			{
				myValue.ReinforcementTopoExceeded = value;
				base.RaisePropertyChanged(nameof(ReinforcementTopoExceeded));
			}
		}

		public TopoDensitySource ReinforcementTopoDensityItem
		{
			get
			{
				int actualIndex;
				// With an empty collection, a new TopoDensitySource(0.2, 0) is built on each read.
				// The result is never written back, so the stored density stays as it was.
				if (!this.DensityCollection.Any())
				{
					return new TopoDensitySource(0.2, 0);
				}
				// The stored integer is first checked to lie between 0 and Count minus 1. If it
				// does, the item whose ValueType equals that integer is returned.
				actualIndex = myValue.ReinforcementTopoDensity.Value;
				if (actualIndex < 0 || actualIndex >= this.DensityCollection.Count())
				{
					// An out-of-range value falls back to the first item: with a three-item
					// collection, both -1 and 5 return the first entry.
					return this.DensityCollection.FirstOrDefault();
				}
				// If no item has a matching ValueType, FirstOrDefault yields null.
				return this.DensityCollection.FirstOrDefault((TopoDensitySource c) => c.ValueType == actualIndex);
			}
			set
			{
				// Only the Density and ValueType of the chosen item are kept, packed into a new
				// TopoDensityValue.
				myValue.ReinforcementTopoDensity = new TopoDensityValue(value.Density, value.ValueType);
				base.RaisePropertyChanged(nameof(ReinforcementTopoDensityItem));
			}
		}

		public bool ReinforcementPicture
		{
			get
			{
				return myValue.ReinforcementPicture;
			}
			set
			{
				myValue.ReinforcementPicture = value;
				base.RaisePropertyChanged(nameof(ReinforcementPicture));
			}
		}

		public bool ReinforcementGallery
		{
			get
			{
				return myValue.ReinforcementGallery;
			}
			set
			{
				myValue.ReinforcementGallery = value;
				base.RaisePropertyChanged(nameof(ReinforcementGallery));
			}
		}

		public bool TendonPicture
		{
			get
			{
				return myValue.TendonPicture;
			}
			set
			{
				myValue.TendonPicture = value;
				base.RaisePropertyChanged(nameof(TendonPicture));
			}
		}

		/// <summary>
		/// Forwards to the data member with this same spelling, and bindings receive the
		/// notification under that spelling too.
		/// </summary>
		public bool TenodnGallery
		{
			get
			{
				return myValue.TenodnGallery;
			}
			set
			{
				myValue.TenodnGallery = value;
				base.RaisePropertyChanged(nameof(TenodnGallery));
			}
		}

		public double ReinforcementGalleryScale
		{
			get
			{
				// Same fraction-to-percent rule: a stored 1.25 reads as 125, and a stored zero
				// reads as 100.
				if (!myValue.ReinforcementGalleryScale.IsZero())
				{
					return myValue.ReinforcementGalleryScale * 100.0;
				}
				return 100.0;
			}
			set
			{
				myValue.ReinforcementGalleryScale = value / 100.0;
				base.RaisePropertyChanged(nameof(ReinforcementGalleryScale));
			}
		}

		public double TendonGalleryScale
		{
			get
			{
				// Same fraction-to-percent rule as the other gallery scales, with zero read as
				// 100.
				if (!myValue.TendonGalleryScale.IsZero())
				{
					return myValue.TendonGalleryScale * 100.0;
				}
				return 100.0;
			}
			set
			{
				myValue.TendonGalleryScale = value / 100.0;
				base.RaisePropertyChanged(nameof(TendonGalleryScale));
			}
		}

		/// <summary>
		/// Controls ShowSelectedSettings, which is true only for eResultsType.Selected.
		/// </summary>
		public ReportSetupData.eResultsType ResultsType
		{
			get
			{
				return myValue.ResultsType;
			}
			set
			{
				myValue.ResultsType = value;
				base.RaisePropertyChanged(nameof(ResultsType));
			}
		}

		public bool DetailResultsGallery
		{
			get
			{
				return myValue.DetailResultsGallery;
			}
			set
			{
				myValue.DetailResultsGallery = value;
				base.RaisePropertyChanged(nameof(DetailResultsGallery));
			}
		}

		public double ResultsPictureExceeded
		{
			get
			{
				// Same zero-means-1.0 rule as ReinforcementTopoExceeded, with no percentage
				// conversion.
				if (!myValue.ResultsPictureExceeded.IsZero())
				{
					return myValue.ResultsPictureExceeded;
				}
				return 1.0;
			}
			set
			{
				myValue.ResultsPictureExceeded = value;
				base.RaisePropertyChanged(nameof(ResultsPictureExceeded));
			}
		}

		public double DetailResultsGalleryScale
		{
			get
			{
				// Same fraction-to-percent rule as the other gallery scales, with zero read as
				// 100.
				if (!myValue.DetailResultsGalleryScale.IsZero())
				{
					return myValue.DetailResultsGalleryScale * 100.0;
				}
				return 100.0;
			}
			set
			{
				myValue.DetailResultsGalleryScale = value / 100.0;
				base.RaisePropertyChanged(nameof(DetailResultsGalleryScale));
			}
		}

		public bool ResultsPictureLabels
		{
			get
			{
				return myValue.ResultsPictureLabels;
			}
			set
			{
				myValue.ResultsPictureLabels = value;
				base.RaisePropertyChanged(nameof(ResultsPictureLabels));
			}
		}

		public bool DetailResultsTablesExtremeCorrespondingValues
		{
			get
			{
				return myValue.DetailResultsTablesExtremeCorrespondingValues;
			}
			set
			{
				myValue.DetailResultsTablesExtremeCorrespondingValues = value;
				base.RaisePropertyChanged(nameof(DetailResultsTablesExtremeCorrespondingValues));
			}
		}

		/// <summary>
		/// One of the two inputs to ConcreteStrainCheck. Changing it raises PropertyChanged only
		/// for this name, not for ConcreteStrainCheck.
		/// </summary>
		public bool DetailResultsPictureStrength_StrainCheckC
		{
			get
			{
				return myValue.DetailResultsPictureStrength_StrainCheckC;
			}
			set
			{
				myValue.DetailResultsPictureStrength_StrainCheckC = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureStrength_StrainCheckC));
			}
		}

		public bool DetailResultsPictureStrength_StressCheckC
		{
			get
			{
				return myValue.DetailResultsPictureStrength_StressCheckC;
			}
			set
			{
				myValue.DetailResultsPictureStrength_StressCheckC = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureStrength_StressCheckC));
			}
		}

		public bool DetailResultsPictureStrength_Stress1C
		{
			get
			{
				return myValue.DetailResultsPictureStrength_Stress1C;
			}
			set
			{
				myValue.DetailResultsPictureStrength_Stress1C = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureStrength_Stress1C));
			}
		}

		public bool DetailResultsPictureStrength_Stress2C
		{
			get
			{
				return myValue.DetailResultsPictureStrength_Stress2C;
			}
			set
			{
				myValue.DetailResultsPictureStrength_Stress2C = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureStrength_Stress2C));
			}
		}

		public bool DetailResultsPictureStrength_Strain1C
		{
			get
			{
				return myValue.DetailResultsPictureStrength_Strain1C;
			}
			set
			{
				myValue.DetailResultsPictureStrength_Strain1C = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureStrength_Strain1C));
			}
		}

		public bool DetailResultsPictureStrength_Strain2C
		{
			get
			{
				return myValue.DetailResultsPictureStrength_Strain2C;
			}
			set
			{
				myValue.DetailResultsPictureStrength_Strain2C = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureStrength_Strain2C));
			}
		}

		public bool DetailResultsPictureStrength_DirectionsC
		{
			get
			{
				return myValue.DetailResultsPictureStrength_DirectionsC;
			}
			set
			{
				myValue.DetailResultsPictureStrength_DirectionsC = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureStrength_DirectionsC));
			}
		}

		public bool DetailResultsPictureStrength_KcC
		{
			get
			{
				return myValue.DetailResultsPictureStrength_KcC;
			}
			set
			{
				myValue.DetailResultsPictureStrength_KcC = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureStrength_KcC));
			}
		}

		public bool DetailResultsPictureStrength_StrainCheckR
		{
			get
			{
				return myValue.DetailResultsPictureStrength_StrainCheckR;
			}
			set
			{
				myValue.DetailResultsPictureStrength_StrainCheckR = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureStrength_StrainCheckR));
			}
		}

		public bool DetailResultsPictureStrength_StressCheckR
		{
			get
			{
				return myValue.DetailResultsPictureStrength_StressCheckR;
			}
			set
			{
				myValue.DetailResultsPictureStrength_StressCheckR = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureStrength_StressCheckR));
			}
		}

		public bool DetailResultsPictureStrength_StressCheckYieldR
		{
			get
			{
				return myValue.DetailResultsPictureStrength_StressCheckYieldR;
			}
			set
			{
				myValue.DetailResultsPictureStrength_StressCheckYieldR = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureStrength_StressCheckYieldR));
			}
		}

		public bool DetailResultsPictureStrength_StressR
		{
			get
			{
				return myValue.DetailResultsPictureStrength_StressR;
			}
			set
			{
				myValue.DetailResultsPictureStrength_StressR = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureStrength_StressR));
			}
		}

		public bool DetailResultsPictureStrength_StrainR
		{
			get
			{
				return myValue.DetailResultsPictureStrength_StrainR;
			}
			set
			{
				myValue.DetailResultsPictureStrength_StrainR = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureStrength_StrainR));
			}
		}

		/// <summary>
		/// The DetailResultsPictureBond_* flags are independent booleans. None is derived from
		/// another or feeds a computed property in this class.
		/// </summary>
		public bool DetailResultsPictureBond_BondStressCheck
		{
			get
			{
				return myValue.DetailResultsPictureBond_BondStressCheck;
			}
			set
			{
				myValue.DetailResultsPictureBond_BondStressCheck = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureBond_BondStressCheck));
			}
		}

		public bool DetailResultsPictureBond_ForceCheck
		{
			get
			{
				return myValue.DetailResultsPictureBond_ForceCheck;
			}
			set
			{
				myValue.DetailResultsPictureBond_ForceCheck = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureBond_ForceCheck));
			}
		}

		public bool DetailResultsPictureBond_AnchorageForce
		{
			get
			{
				return myValue.DetailResultsPictureBond_AnchorageForce;
			}
			set
			{
				myValue.DetailResultsPictureBond_AnchorageForce = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureBond_AnchorageForce));
			}
		}

		public bool DetailResultsPictureBond_TotalBarForce
		{
			get
			{
				return myValue.DetailResultsPictureBond_TotalBarForce;
			}
			set
			{
				myValue.DetailResultsPictureBond_TotalBarForce = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureBond_TotalBarForce));
			}
		}

		public bool DetailResultsPictureBond_BondStress
		{
			get
			{
				return myValue.DetailResultsPictureBond_BondStress;
			}
			set
			{
				myValue.DetailResultsPictureBond_BondStress = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureBond_BondStress));
			}
		}

		public bool DetailResultsPictureBond_SlipBarConcrete
		{
			get
			{
				return myValue.DetailResultsPictureBond_SlipBarConcrete;
			}
			set
			{
				myValue.DetailResultsPictureBond_SlipBarConcrete = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureBond_SlipBarConcrete));
			}
		}

		/// <summary>
		/// The SLS flags are plain pass-throughs with no link to ResultsType or the other picture
		/// flags.
		/// </summary>
		public bool DetailResultsPictureSLS_StressCheck
		{
			get
			{
				return myValue.DetailResultsPictureSLS_StressCheck;
			}
			set
			{
				myValue.DetailResultsPictureSLS_StressCheck = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureSLS_StressCheck));
			}
		}

		public bool DetailResultsPictureSLS_CrackWidth
		{
			get
			{
				return myValue.DetailResultsPictureSLS_CrackWidth;
			}
			set
			{
				myValue.DetailResultsPictureSLS_CrackWidth = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureSLS_CrackWidth));
			}
		}

		public bool DetailResultsPictureSLS_Deformation
		{
			get
			{
				return myValue.DetailResultsPictureSLS_Deformation;
			}
			set
			{
				myValue.DetailResultsPictureSLS_Deformation = value;
				base.RaisePropertyChanged(nameof(DetailResultsPictureSLS_Deformation));
			}
		}

		/// <summary>
		/// BOMPicture, BOMTables and BOMPictureScale are stored whether or not IsBOMReport is set.
		/// The wrapper does not tie them together.
		/// </summary>
		public bool BOMPicture
		{
			get
			{
				return myValue.BOMPicture;
			}
			set
			{
				myValue.BOMPicture = value;
				base.RaisePropertyChanged(nameof(BOMPicture));
			}
		}

		public bool BOMTables
		{
			get
			{
				return myValue.BOMTables;
			}
			set
			{
				myValue.BOMTables = value;
				base.RaisePropertyChanged(nameof(BOMTables));
			}
		}

		public double BOMPictureScale
		{
			get
			{
				// Picture scale follows the same rule as the gallery scales: a stored 0.6 reads as
				// 60, and a zero reads as 100.
				if (!myValue.BOMPictureScale.IsZero())
				{
					return myValue.BOMPictureScale * 100.0;
				}
				return 100.0;
			}
			set
			{
				myValue.BOMPictureScale = value / 100.0;
				base.RaisePropertyChanged(nameof(BOMPictureScale));
			}
		}

		public bool Nonconformities
		{
			get
			{
				return myValue.Nonconformities;
			}
			set
			{
				myValue.Nonconformities = value;
				base.RaisePropertyChanged(nameof(Nonconformities));
			}
		}

		public bool Explanation
		{
			get
			{
				return myValue.Explanation;
			}
			set
			{
				myValue.Explanation = value;
				base.RaisePropertyChanged(nameof(Explanation));
			}
		}

		/// <summary>
		/// Stored as a raw int with no validation or conversion.
		/// </summary>
		public int ExplanationTableType
		{
			get
			{
				return myValue.ExplanationTableType;
			}
			set
			{
				myValue.ExplanationTableType = value;
				base.RaisePropertyChanged(nameof(ExplanationTableType));
			}
		}

		public bool CodeSetup
		{
			get
			{
				return myValue.CodeSetup;
			}
			set
			{
				myValue.CodeSetup = value;
				base.RaisePropertyChanged(nameof(CodeSetup));
			}
		}

		public bool TheoreticalBckg
		{
			get
			{
				return myValue.TheoreticalBckg;
			}
			set
			{
				myValue.TheoreticalBckg = value;
				base.RaisePropertyChanged(nameof(TheoreticalBckg));
			}
		}

		/// <summary>
		/// The Debug* flags below forward to the data like the other booleans, and the wrapper adds
		/// no condition of its own.
		/// </summary>
		public bool DebugExtensionChapter
		{
			get
			{
				return myValue.DebugExtensionChapter;
			}
			set
			{
				myValue.DebugExtensionChapter = value;
				base.RaisePropertyChanged(nameof(DebugExtensionChapter));
			}
		}

		public bool DebugResultsOff
		{
			get
			{
				return myValue.DebugResultsOff;
			}
			set
			{
				myValue.DebugResultsOff = value;
				base.RaisePropertyChanged(nameof(DebugResultsOff));
			}
		}

		public bool DebugRatio
		{
			get
			{
				return myValue.DebugRatio;
			}
			set
			{
				myValue.DebugRatio = value;
				base.RaisePropertyChanged(nameof(DebugRatio));
			}
		}

		public bool DebugLinear
		{
			get
			{
				return myValue.DebugLinear;
			}
			set
			{
				myValue.DebugLinear = value;
				base.RaisePropertyChanged(nameof(DebugLinear));
			}
		}

		public bool DebugTopology
		{
			get
			{
				return myValue.DebugTopology;
			}
			set
			{
				myValue.DebugTopology = value;
				base.RaisePropertyChanged(nameof(DebugTopology));
			}
		}

		public bool DebugAreaOptimization
		{
			get
			{
				return myValue.DebugAreaOptimization;
			}
			set
			{
				myValue.DebugAreaOptimization = value;
				base.RaisePropertyChanged(nameof(DebugAreaOptimization));
			}
		}

		public bool DebugInternalForces
		{
			get
			{
				return myValue.DebugInternalForces;
			}
			set
			{
				myValue.DebugInternalForces = value;
				base.RaisePropertyChanged(nameof(DebugInternalForces));
			}
		}

		/// <summary>
		/// Only assigning a new list raises PropertyChanged. Changing the returned list in place
		/// gives listeners no notification.
		/// </summary>
		public List<ReportParagraph> ParagraphsOrder
		{
			get
			{
				return myValue.ParagraphsOrder;
			}
			set
			{
				myValue.ParagraphsOrder = value;
				base.RaisePropertyChanged(nameof(ParagraphsOrder));
			}
		}

		public bool DetailResultsTableStress
		{
			get
			{
				return myValue.DetailResultsTableStress;
			}
			set
			{
				myValue.DetailResultsTableStress = value;
				base.RaisePropertyChanged(nameof(DetailResultsTableStress));
			}
		}

		public bool DetailResultsTableCrack
		{
			get
			{
				return myValue.DetailResultsTableCrack;
			}
			set
			{
				myValue.DetailResultsTableCrack = value;
				base.RaisePropertyChanged(nameof(DetailResultsTableCrack));
			}
		}

		/// <summary>
		/// Returns the constant 1 for any argument, so every ReportSetupData handled here reports
		/// the same ID.
		/// </summary>
		public override int GetID(ReportSetupData from)
		{
			return 1;
		}

		/// <summary>
		/// The id argument is ignored and nothing is written, which matches GetID returning a
		/// constant.
		/// </summary>
		public override void SetID(ReportSetupData to, int id)
		{
		}

		/// <summary>
		/// Data flows from the first argument into the second, entirely through
		/// ReportSetupData.CopyTo. Wrapper-only properties such as IsMainReport and
		/// DensityCollection are not part of that copy.
		/// </summary>
		public override void Copy(ReportSetupData from, ReportSetupData to)
		{
			from.CopyTo(to);
		}
	}
}
