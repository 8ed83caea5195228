using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CI.Common;
using CI.DataModel;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Prestress;
using GALVENO.UI.Common;
using SyneLin.MprlEditor.Commands;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using Prism.Commands;
using StructuralModelTools.SupportForMprl;

namespace GALVENO.UI.Services.Prestress
{
	using Results = GALVENO.Results;
	/// <summary>
	/// Class MultiBondedTendonDetailViewModel.
	/// Implements the <see cref="CI.Common.NotifyPropertyChangedImpl" />
	/// </summary>
	/// <seealso cref="CI.Common.NotifyPropertyChangedImpl" />
	internal class MultiBondedTendonDetailViewModel : NotifyPropertyChangedImpl
	{
		/// <summary>
		/// The ductDiameter
		/// </summary>
		private double? ductDiameter;

		/// <summary>
		/// The durationOfKeepingStress
		/// </summary>
		private double? durationOfKeepingStress;

		/// <summary>
		/// The durationOfShortTermRelaxation
		/// </summary>
		private double? durationOfShortTermRelaxation;

		/// <summary>
		/// The anchorageSetBegin
		/// </summary>
		private double? anchorageSetBegin;

		/// <summary>
		/// The anchorageSetEnd
		/// </summary>
		private double? anchorageSetEnd;

		/// <summary>
		/// The stressDuringCorrectingBegin
		/// </summary>
		private double? stressDuringCorrectingBegin;

		/// <summary>
		/// The stressDuringCorrectingEnd
		/// </summary>
		private double? stressDuringCorrectingEnd;

		/// <summary>
		/// The initialStressBegin
		/// </summary>
		private double? initialStressBegin;

		/// <summary>
		/// The initialStressEnd
		/// </summary>
		private double? initialStressEnd;

		/// <summary>
		/// The frictionCoefficient
		/// </summary>
		private double? frictionCoefficient;

		/// <summary>
		/// The indication
		/// </summary>
		private TendonIndication? indication;

		private bool isBaseFromBegin;
		private bool isBaseFromEnd;
		
		/// <summary>
		/// The loadCase
		/// </summary>
		private ILoadCase loadCase;

		/// <summary>
		/// The material
		/// </summary>
		private IMatPrestressSteel material;

		/// <summary>
		/// The materialDuct
		/// </summary>
		private MaterialDuct? materialDuct;

		/// <summary>
		/// The numberOfStrand
		/// </summary>
		private long? numberOfStrand;

		/// <summary>
		/// The stressingProcedure
		/// </summary>
		private IStressingProcedureType stressingProcedure;
		
		/// <summary>
		/// The unintendedAngularChangePerUnit
		/// </summary>
		private double? unintendedAngularChangePerUnit;

		private IList<BondedTendonViewModel> selectedTendons;
		private double? allowanceFactor;

		private TendonDesignerProject project;

		/// <summary>
		/// Initializes a new instance of the <see cref="MultiBondedTendonDetailViewModel"/> class.
		/// </summary>
		/// <param name="project">The tendon designer project.</param>
		/// <param name="mprlControler">The controller for exchanging items with the material library.</param>
		internal MultiBondedTendonDetailViewModel(TendonDesignerProject project = null, IMprlItemToProjectControl mprlControler = null)
		{
			this.project = project;
			this.MprlControler = mprlControler;
			MaterialCommand = new DelegateCommand<object>(ExecuteMaterialCommand);
		}

		public IMprlItemToProjectControl MprlControler { get;private set; }

		public DelegateCommand<object> MaterialCommand { get; set; }

		/// <summary>
		/// Gets the selected tendons.
		/// </summary>
		/// <value>The selected tendons.</value>
		public IList<BondedTendonViewModel> SelectedTendons
		{
			get { return selectedTendons; }
		}
		/// <summary>
		/// Gets the names.
		/// </summary>
		/// <value>The names.</value>
		public IEnumerable<string> Names
		{
			get { return selectedTendons.Select(t => t.Name); }
		}

		/// <summary>
		/// Gets or sets the material.
		/// </summary>
		/// <value>The material.</value>
		public IMatPrestressSteel Material
		{
			get { return material; }
			set
			{
				if (material != value)
				{
					// The handler is moved from the old steel to the new one, so edits to a steel
					// that is no longer selected do not trigger a refresh.
					if (material != null)
						(material as ElementBase).PropertyChanged -= BondedTendonDetailViewModelPropertyChanged;
					material = value;
					OnPropertyChanged("Material");
					// The stresses are clamped against the new material's limit before the limit
					// is announced.
					SetTendonStressing();
					OnPropertyChanged("LimitTendonStress");
					if (material != null)
						(material as ElementBase).PropertyChanged += BondedTendonDetailViewModelPropertyChanged;
				}
			}
		}

		/// <summary>
		/// Gets the materials.
		/// </summary>
		/// <value>The materials.</value>
		public IEnumerable<IMatPrestressSteel> Materials
		{
			get
			{
				if (this.project == null || this.project.StructuralModel == null)
				{
					return null;
				}
				return this.project.StructuralModel.ContainerStorage.GetContainer<IMatPrestressSteel>().GetElements().Values.ToList();
			}
		}

		/// <summary>
		/// Gets or sets the load case.
		/// </summary>
		/// <value>The load case.</value>
		public ILoadCase LoadCase
		{
			get { return loadCase; }
			set
			{
				if (loadCase != value)
				{
					loadCase = value;
					OnPropertyChanged("LoadCase");
				}
			}
		}

		/// <summary>
		/// Gets the name of the load case.
		/// </summary>
		/// <value>The name of the load case.</value>
		public string LoadCaseName
		{
			get
			{
				if (loadCase != null)
					return loadCase.Name;
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets or sets the number of strand.
		/// </summary>
		/// <value>The number of strand.</value>
		[LimitingValues(1, 1000)]
		public long? NumberOfStrand
		{
			get
			{
				return numberOfStrand;
			}
			set
			{
				if (numberOfStrand != value)
				{
					numberOfStrand = value;
					OnPropertyChanged("NumberOfStrand");
				}
			}
		}

		/// <summary>
		/// Gets or sets the duct diameter.
		/// </summary>
		/// <value>The duct diameter.</value>
		[LimitingValues(0.001, 1000)]
		public double? DuctDiameter
		{
			get
			{
				return ductDiameter;
			}
			set
			{
				if (ductDiameter != value)
				{
					ductDiameter = value;
					OnPropertyChanged("DuctDiameter");
				}
			}
		}

		/// <summary>
		/// Gets or sets the material duct.
		/// </summary>
		/// <value>The material duct.</value>
		public MaterialDuct? MaterialDuct
		{
			get
			{
				return materialDuct;
			}
			set
			{
				if (materialDuct != value)
				{
					materialDuct = value;
					OnPropertyChanged("MaterialDuct");
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the friction coefficient.
		/// </summary>
		/// <value>The friction coefficient.</value>
		[LimitingValues(0, 10)]
		public double? FrictionCoefficient
		{
			get { 
				return frictionCoefficient;
			}
			set
			{
				if (frictionCoefficient != value)
				{
					frictionCoefficient = value;
					OnPropertyChanged("FrictionCoefficient");
				}
			}
		}

		/// <summary>
		/// Gets or sets the un intended angular change per unit.
		/// </summary>
		/// <value>The un intended angular change per unit.</value>
		[LimitingValues(0, 10)]
		public double? UnintendedAngularChangePerUnit
		{
			get
			{
				return unintendedAngularChangePerUnit;
			}
			set
			{
				if (unintendedAngularChangePerUnit != value)
				{
					unintendedAngularChangePerUnit = value;
					OnPropertyChanged("UnintendedAngularChangePerUnit");
				}
			}
		}


		/// <summary>
		/// Gets or sets the indication.
		/// </summary>
		/// <value>The indication.</value>
		public TendonIndication? Indication
		{
			get
			{
				return indication;
			}
			set
			{
				if (indication != value)
				{
					indication = value;
					OnPropertyChanged("Indication");
					OnPropertyChanged("IndicationText");
					// Changing the indication changes which sides are active, so every
					// side-dependent field is refreshed.
					OnPropertyChanged("IsEnableFromBegin");
					OnPropertyChanged("IsEnableFromEnd");
					OnPropertyChanged("AnchorageSetBegin");
					OnPropertyChanged("AnchorageSetEnd");
					OnPropertyChanged("StressDuringCorrectingBegin");
					OnPropertyChanged("StressDuringCorrectingEnd");
					OnPropertyChanged("InitialStressBegin");
					OnPropertyChanged("InitialStressEnd");

				}
			}
		}
		/// <summary>
		/// Gets the indication text.
		/// </summary>
		/// <value>The indication text.</value>
		public string IndicationText
		{
			get
			{
				if (indication != null)
				{
					switch (indication.Value)
					{
						case TendonIndication.Beginning: return Properties.Resources.Beginning;
						case TendonIndication.End: return Properties.Resources.End;
						case TendonIndication.BothBegin: return Properties.Resources.BothBegin;
						case TendonIndication.BothEnd: return Properties.Resources.BothEnd;
					}
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets or sets the type of the stressing procedure.
		/// </summary>
		/// <value>The type of the stressing procedure.</value>
		public IStressingProcedureType StressingProcedureType
		{
			get { return stressingProcedure; }
			set
			{
				if (stressingProcedure != value)
				{
					stressingProcedure = value;
					OnPropertyChanged("StressingProcedureType");
					OnPropertyChanged("StressingProcedureTypeText");
					OnPropertyChanged("DurationOfKeepingStress");
					OnPropertyChanged("IsEnableDurationOfKeepingStress");
				}
			}
		}

		/// <summary>
		/// Gets the stressing procedure type list.
		/// </summary>
		/// <value>The stressing procedure type list.</value>
		public IList<ValueDescriptionPair> StressingProcedureTypeList
		{
			get
			{
				// Throws if no tendons are selected.
				return selectedTendons.First().StressingProcedureTypeList;
			}
		}

		/// <summary>
		/// Gets or sets the duration of short term relaxation.
		/// </summary>
		/// <value>The duration of short term relaxation.</value>
		[LimitingValues(0, 1000000)]
		public double? DurationOfShortTermRelaxation
		{
			get
			{
				return durationOfShortTermRelaxation;
			}
			set
			{
				// These setters accept null, so a field can be cleared again after it has been
				// filled in.
				if (durationOfShortTermRelaxation != value)
				{
					durationOfShortTermRelaxation = value;
					OnPropertyChanged("DurationOfShortTermRelaxation");
				}
			}
		}

		/// <summary>
		/// Gets or sets the anchorage set begin.
		/// </summary>
		/// <value>The anchorage set begin.</value>
		[LimitingValues(0, 1000)]
		public double? AnchorageSetBegin
		{
			get
			{
				// A side that is not stressed reads as null, but the stored value is kept and is
				// still written back by GetDataToTendons.
				if (IsStressingFromBegin)
					return anchorageSetBegin;
				return null;
			}
			set
			{
				if (anchorageSetBegin != value)
				{
					anchorageSetBegin = value;
					OnPropertyChanged("AnchorageSetBegin");
				}
			}
		}

		/// <summary>
		/// Gets or sets the anchorage set end.
		/// </summary>
		/// <value>The anchorage set end.</value>
		[LimitingValues(0, 1000)]
		public double? AnchorageSetEnd
		{
			get
			{
				if (IsStressingFromEnd)
					return anchorageSetEnd;
				return null;
			}
			set
			{
				if (anchorageSetEnd != value)
				{
					anchorageSetEnd = value;
					OnPropertyChanged("AnchorageSetEnd");
				}
			}
		}

		/// <summary>
		/// Gets or sets the stress during correcting begin.
		/// </summary>
		/// <value>The stress during correcting begin.</value>
		[LimitingValues(0, 1e12)]
		public double? StressDuringCorrectingBegin
		{
			get
			{
				if (IsStressingFromBegin)
					return stressDuringCorrectingBegin;
				return null;
			}
			set
			{
				if (stressDuringCorrectingBegin != value)
				{
					stressDuringCorrectingBegin = value;
					OnPropertyChanged("StressDuringCorrectingBegin");
				}
			}
		}

		/// <summary>
		/// Gets or sets the stress during correcting end.
		/// </summary>
		/// <value>The stress during correcting end.</value>
		[LimitingValues(0, 1e12)]
		public double? StressDuringCorrectingEnd
		{
			get
			{
				if (IsStressingFromEnd)
					return stressDuringCorrectingEnd;
				return null;
			}
			set
			{
				if (stressDuringCorrectingEnd != value)
				{
					stressDuringCorrectingEnd = value;
					OnPropertyChanged("StressDuringCorrectingEnd");
				}
			}
		}

		/// <summary>
		/// Gets or sets the duration of keeping stress.
		/// </summary>
		/// <value>The duration of keeping stress.</value>
		[LimitingValues(0, 1e9)]
		public double? DurationOfKeepingStress
		{
			get
			{
				// Holding duration applies only to procedure type B; for any other type it reads
				// as null.
				if (IsEnableDurationOfKeepingStress)
					return durationOfKeepingStress;
				return null;
			}
			set
			{
				if (durationOfKeepingStress != value)
				{
					durationOfKeepingStress = value;
					OnPropertyChanged("DurationOfKeepingStress");
				}
			}
		}

		/// <summary>
		/// Gets or sets the initial stress begin.
		/// </summary>
		/// <value>The initial stress begin.</value>
		[LimitingValues(0, 1e12)]
		public double? InitialStressBegin
		{
			get
			{
				if (IsStressingFromBegin)
					return initialStressBegin;
				return null;
			}
			set
			{
				if (initialStressBegin != value)
				{
					initialStressBegin = value;
					OnPropertyChanged("InitialStressBegin");
				}
			}
		}

		/// <summary>
		/// Gets or sets the initial stress end.
		/// </summary>
		/// <value>The initial stress end.</value>
		[LimitingValues(0, 1e12)]
		public double? InitialStressEnd
		{
			get
			{
				if (IsStressingFromEnd)
					return initialStressEnd;
				return null;
			}
			set
			{
				if (initialStressEnd != value)
				{
					initialStressEnd = value;
					OnPropertyChanged("InitialStressEnd");
				}
			}
		}
		#region Check
		/// <summary>
		/// Limit = stress of tendon (in tension) determined by the stressing jack
		/// </summary>
		/// <value>The limit tendon stress.</value>
		public double? LimitTendonStress
		{
			// Looks up the project lazily through the first tendon's parent when none was passed
			// in, and caches it in the project field. Returns null when there is no tendon or no
			// way to reach the project.
			get
			{
				var tendon = this.selectedTendons.FirstOrDefault();

				if (tendon == null) return null;

				if (this.project == null)
				{
					if (tendon.Parent == null || tendon.Parent.MainViewModel == null) return null;

					project = tendon.Parent.MainViewModel.Project;
				}
				
				// The material may be null, for example when the selected tendons use different
				// steels; the result then depends on MaxTendonStress.
				return TendonViewModel.MaxTendonStress(material, project.ConcreteSetup);
			}
			set
			{
			}
		}

		/// <summary>
		/// Get tooltip text for Limit tendon stress field
		/// </summary>
		public string LimitTendonStressTT
		{
			get
			{
				if (material != null)
				{
					if (material is IMatPrestressSteelECEN)
					{
						if(AllowanceFactorVisibility)
							return Properties.Resources.LimitTendonStressEc2DINTT;
						else
							return Properties.Resources.LimitTendonStressEc2TT;
					}
					else if (material is IMatPrestressSteelSIA)
					{
						return Properties.Resources.LimitTendonStressSIATT;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Get tooltip text for Ratio field
		/// </summary>
		public string AllowanceFactorTT
		{
			get
			{
				return $"{Properties.Resources.AllowanceFactorTT}" + Environment.NewLine +
					$"{Properties.Resources.AllowanceFactorTT1}" + Environment.NewLine +
					$"{Properties.Resources.AllowanceFactorTT2}" + Environment.NewLine  +
					$"{Properties.Resources.AllowanceFactorTT3}";
			}
		}

		/// <summary>
		/// Gets the initial stress.
		/// </summary>
		/// <value>The initial stress.</value>
		public double InitialStress
		{
			get
			{
				// A blank or inactive side counts as 0, so the larger of the two sides is
				// returned.
				var begStress = IsStressingFromBegin && InitialStressBegin.HasValue ? InitialStressBegin.Value : 0;
				var endStress = IsStressingFromEnd && InitialStressEnd.HasValue ? InitialStressEnd.Value : 0;

				return Math.Max(begStress, endStress);
			}
		}
		/// <summary>
		/// Gets a value indicating whether this instance is enable from begin.
		/// </summary>
		/// <value><c>true</c> if this instance is enable from begin; otherwise, <c>false</c>.</value>
		public bool IsStressingFromBegin
		{
			// With a common indication only End excludes the beginning, so Beginning, BothBegin
			// and BothEnd all stress from the beginning. With mixed indications the combined flags
			// from SetBaseFrom decide.
			get
			{
				if (this.indication == null)
				{
					return isBaseFromBegin;
				}
				return this.indication != TendonIndication.End;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is enable from end.
		/// </summary>
		/// <value><c>true</c> if this instance is enable from end; otherwise, <c>false</c>.</value>
		public bool IsStressingFromEnd
		{
			// Mirrors IsStressingFromBegin: only Beginning excludes the end.
			get
			{
				if (this.indication == null)
				{
					return isBaseFromEnd;
				}
				return this.indication != TendonIndication.Beginning;
			}
		}

		/// <summary>
		/// Gets a value indicating whether is enable from begin.
		/// </summary>
		/// <value><c>true</c> if is enable from begin; otherwise, <c>false</c>.</value>
		public bool IsEnableFromBegin
		{
			get { return IsStressingFromBegin; }
		}

		/// <summary>
		/// Gets a value indicating whether is enable from end.
		/// </summary>
		/// <value><c>true</c> if is enable from end; otherwise, <c>false</c>.</value>
		public bool IsEnableFromEnd
		{
			get { return IsStressingFromEnd; }
		}
		/// <summary>
		/// Gets a value indicating whether is enable duration of keeping stress.
		/// </summary>
		/// <value><c>true</c> if is enable duration of keeping stress; otherwise, <c>false</c>.</value>
		public bool IsEnableDurationOfKeepingStress
		{
			get
			{
				if (stressingProcedure == null)
					return false;
				return stressingProcedure.Type == ProcedureType.ProcesTypeB;
			}
		}

		/// <summary>
		/// Gets the value for the column CHECK.
		/// 0.0 = there is no check.
		/// </summary>
		/// <value>The check value.</value>
		public double CheckValue
		{
			get
			{
				// IsCalculated only guarantees a positive limit. A blank or inactive side counts
				// as 0, for example when the tendons differ in that value.
				if (IsCalculated)
				{
					// Ratio of initial stress to jack limit, taking the larger of the two sides.
					// For example, 1300 / 1400 gives about 0.93, which is OK; 1450 / 1400 gives
					// about 1.04, which is NG.
					double begStress = (IsStressingFromBegin && InitialStressBegin.HasValue) ? InitialStressBegin.Value / LimitTendonStress.Value : 0;
					double endStress = (IsStressingFromEnd && InitialStressEnd.HasValue) ? InitialStressEnd.Value / LimitTendonStress.Value : 0;

					return Math.Max(begStress, endStress);
				}
				return 0;
			}
		}

		/// <summary>
		/// Gets the result.
		/// </summary>
		/// <value>The result.</value>
		public Results.Checks.CheckResult Result
		{
			get
			{
				if (IsCalculated)
				{
					// Uses a 1e-10 margin so that a stress set exactly at the limit, as
					// SetTendonStressing does, still passes.
					if (Extension.IsGreater(CheckValue, 1d, 1e-10))
						return Results.Checks.CheckResult.NG;
					else
						return Results.Checks.CheckResult.OK;
				}
				return Results.Checks.CheckResult.NoResult;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is calculated.
		/// </summary>
		/// <value><c>true</c> if this instance is calculated; otherwise, <c>false</c>.</value>
		public bool IsCalculated
		{
			get
			{
				if(LimitTendonStress.HasValue)
					return Extension.IsGreater(LimitTendonStress.Value, 0d, 1e-10);
				return false;
			}
		}
		#endregion

		public double? Area
		{
			get
			{
				if (Material != null && NumberOfStrand.HasValue)
				{
					return Material.Area * NumberOfStrand.Value;
				}

				return null;
			}
		}

		public double? Diameter
		{
			get
			{
				// Diameter of a circle with the same total steel area: d = sqrt(4A/π). For
				// example, A = 1500 gives d ≈ 43.7.
				return (Area == null) ? null : (double?)Math.Sqrt(4.0 * Area.Value / Math.PI);
			}
		}

		public bool AllowanceFactorVisibility
		{
			get
			{
				var tendon = this.selectedTendons.FirstOrDefault();

				if (tendon == null) return false;

				if (project == null)
				{
					if (tendon.Parent == null || tendon.Parent.MainViewModel == null) return false;

					project = tendon.Parent.MainViewModel.Project;
				}
				
				// The allowance factor is used only for EC2 with the German national annex.
				if (project.ProjectData.Code == GALVENO.CountryCode.EC2)
				{
					var prjDataEc = project.ProjectData.CodeDependentData as ProjectData.IProjectDataEc;
					if (prjDataEc != null && prjDataEc.AnnexCode == GALVENO.Services.Setup.NationalAnnexCode.ANNEX_GERMANY_DIN)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// The setter raises no change notification.
		/// </summary>
		[LimitingValues(1, 2.0)]
		public double? AllowanceFactor { get => allowanceFactor; set => allowanceFactor = value; }

		#region Data Methods

		/// <summary>
		/// Loads the shared values of all unlocked tendons into the editor: the first unlocked
		/// tendon seeds every field, and each later tendon blanks (sets to null) any field whose
		/// value differs. Locked tendons are skipped entirely, so if every tendon is locked all
		/// fields keep their previous values. The material change handler is detached first and
		/// reattached at the end so that the fields can be written directly without raising change
		/// notifications.
		/// </summary>
		public void SetDataFromSelectedTendons(IList<BondedTendonViewModel> bondedTendons, bool noEdit)
		{
			this.selectedTendons = bondedTendons;
			if (material != null)
				(material as ElementBase).PropertyChanged -= BondedTendonDetailViewModelPropertyChanged;
			isBaseFromBegin = false;
			isBaseFromEnd = false;
			bool first = true;
			foreach (var tendon in this.selectedTendons)
			{
				if (tendon.Tendon.Locked == 0)
				{
					// tendon data
					var td = tendon.Tendon as ITendonCalculationData;
					if (first)
					{
						this.material = tendon.Tendon.Material;
						this.loadCase = tendon.Tendon.LoadCase;
						this.numberOfStrand = tendon.Tendon.NumberOfStrand;

						// duct data
						var duct = (tendon.Tendon as IBondedTendon).Duct;
						this.ductDiameter = duct.Diameter;
						this.materialDuct = duct.Material;

						this.frictionCoefficient = td.FrictionCoefficient;
						this.unintendedAngularChangePerUnit = td.UnintendedAngularChangePerUnit;
						this.indication = td.Indication;
						SetBaseFrom(td.Indication, true);
						this.stressingProcedure = td.StressingProcedure;
						this.durationOfShortTermRelaxation = td.DurationOfShortTermRelaxation;
						this.anchorageSetBegin = td.AnchorageSetBegin;
						this.anchorageSetEnd = td.AnchorageSetEnd;
						this.stressDuringCorrectingBegin = td.StressDuringCorrectingBegin;
						this.stressDuringCorrectingEnd = td.StressDuringCorrectingEnd;
						this.durationOfKeepingStress = td.DurationOfKeepingStress;
						this.initialStressBegin = td.InitialStressBegin;
						this.initialStressEnd = td.InitialStressEnd;

						if (AllowanceFactorVisibility)
						{
							// Reading the factor adds a default EN attribute to tendons that lack
							// one, so loading the editor changes the model.
							var tensionDataEc = (tendon.Tendon as IMemberAttributes).GetAttribute<IBondedTendonDataEN>();
							if (tensionDataEc == null)
							{
								tensionDataEc = new BondedTendonDataEN();
								(tendon.Tendon as IMemberAttributes).AddAttribute(tensionDataEc);
							}
							this.allowanceFactor = tensionDataEc.AllowanceFactor;
						}
					}
					else
					{
						// tendon data
						var td2 = tendon.Tendon as ITendonCalculationData;

						this.material = AssignObject<IMatPrestressSteel>(this.material, tendon.Tendon.Material);
						this.loadCase = AssignObject<ILoadCase>(this.loadCase, tendon.Tendon.LoadCase);
						this.AssignValue<long>(ref this.numberOfStrand, tendon.Tendon.NumberOfStrand);

						// duct data - unpack
						var duct = (tendon.Tendon as IBondedTendon).Duct;

						this.AssignValue<double>(ref this.ductDiameter, duct.Diameter, 0.0001);
						this.AssignValue<MaterialDuct>(ref this.materialDuct, duct.Material);

						this.AssignValue<double>(ref this.frictionCoefficient, td2.FrictionCoefficient, 0.000001);
						this.AssignValue<double>(ref this.unintendedAngularChangePerUnit, td2.UnintendedAngularChangePerUnit, 0.000001);
						this.AssignValue<TendonIndication>(ref this.indication, td2.Indication);
						SetBaseFrom(td2.Indication, false);
						this.stressingProcedure = AssignObject<IStressingProcedureType>(this.stressingProcedure, td2.StressingProcedure);
						this.AssignValue<double>(ref this.durationOfShortTermRelaxation, td2.DurationOfShortTermRelaxation, 0.1);
						this.AssignValue<double>(ref this.anchorageSetBegin, td2.AnchorageSetBegin, 0.00001);
						this.AssignValue<double>(ref this.anchorageSetEnd, td2.AnchorageSetEnd, 0.00001);
						this.AssignValue<double>(ref this.stressDuringCorrectingBegin, td2.StressDuringCorrectingBegin, 1);
						this.AssignValue<double>(ref this.stressDuringCorrectingEnd, td2.StressDuringCorrectingEnd, 1);
						this.AssignValue<double>(ref this.durationOfKeepingStress, td2.DurationOfKeepingStress, 0.1);
						this.AssignValue<double>(ref this.initialStressBegin, td2.InitialStressBegin, 1);
						this.AssignValue<double>(ref this.initialStressEnd, td2.InitialStressEnd, 1);

						if (AllowanceFactorVisibility)
						{
							var tensionDataEc2 = (tendon.Tendon as IMemberAttributes).GetAttribute<IBondedTendonDataEN>();
							if (tensionDataEc2 == null)
							{
								tensionDataEc2 = new BondedTendonDataEN();
								(tendon.Tendon as IMemberAttributes).AddAttribute(tensionDataEc2);
							}
							this.AssignValue<double>(ref this.allowanceFactor, tensionDataEc2.AllowanceFactor);
						}
					}
					first = false;
				}
			}
			if (material != null)
				(material as ElementBase).PropertyChanged += BondedTendonDetailViewModelPropertyChanged;
		}

		/// <summary>
		/// Combines the stressing sides across the selection: a side is shown only if every tendon
		/// is stressed from it. For example, Beginning combined with End gives false for both
		/// sides. These flags are used only when the combined indication is null.
		/// </summary>
		private void SetBaseFrom(TendonIndication ind, bool first)
		{
			if (first)
			{
				isBaseFromBegin = ind != TendonIndication.End;
				isBaseFromEnd = ind != TendonIndication.Beginning;
			}
			else
			{
				isBaseFromBegin = isBaseFromBegin && ind != TendonIndication.End;
				isBaseFromEnd = isBaseFromEnd && ind != TendonIndication.Beginning;
			}
		}

		/// <summary>
		/// Keeps a shared object only while every tendon refers to an equal one. Once the result is
		/// null, later tendons cannot bring it back, because a null a is returned unchanged.
		/// </summary>
		private T AssignObject<T>(T a, T b)
		{
			if (a != null)
			{
				if (!a.Equals(b))
					return default(T);
			}
			return a;
		}

		/// <summary>
		/// Blanks the shared value as soon as one tendon differs. A field that is already null
		/// stays null for the rest of the loop.
		/// </summary>
		private void AssignValue<T>(ref T? a, T b) where T : struct
		{
			if (a.HasValue)
			{
				if (!a.Value.Equals(b))
					a = null;
			}
		}

		/// <summary>
		/// Compares within a tolerance, so that small differences do not blank the field. For
		/// example, with tolerance 1, initial stresses of 1000.4 and 1000.9 still count as equal.
		/// The type parameter T is not used.
		/// </summary>
		private void AssignValue<T>(ref double? a, double b, double tolerance)
		{
			if (a.HasValue)
			{
				if (!Extension.IsEqual(a.Value, b, tolerance))
					a = null;
			}
		}

		private void AssignValue<T>(ref bool? a, bool b)
		{
			if (a.HasValue)
			{
				if (a != b)
					a = null;
			}
		}

		/// <summary>
		/// Writes the edited values back to every unlocked tendon. A field that is still null
		/// (because the tendons differed and the user left it blank) leaves each tendon's own value
		/// untouched. After the call selectedTendons is null, so Names, StressingProcedureTypeList,
		/// LimitTendonStress and AllowanceFactorVisibility must not be read until
		/// SetDataFromSelectedTendons runs again.
		/// </summary>
		public IEnumerable<BondedTendonViewModel> GetDataToTendons()
		{
			if (material != null)
				(material as ElementBase).PropertyChanged -= BondedTendonDetailViewModelPropertyChanged;
			foreach (var tendon in this.selectedTendons)
			{
				if (tendon.Tendon.Locked == 0)
				{
					// tendon data
					var t = tendon.Tendon;
					t.Material = SetValue<IMatPrestressSteel>(t.Material, material);
					t.LoadCase = SetValue<ILoadCase>(t.LoadCase, loadCase);

					t.NumberOfStrand = SetValue<long>(t.NumberOfStrand, numberOfStrand);

					// duct data
					var duct = (tendon.Tendon as IBondedTendon).Duct;
					duct.Diameter = SetValue<double>(duct.Diameter, ductDiameter);
					duct.Material = SetValue<MaterialDuct>(duct.Material, materialDuct);

					var td = t as ITendonCalculationData;

					td.FrictionCoefficient = SetValue<double>(td.FrictionCoefficient, frictionCoefficient);
					td.UnintendedAngularChangePerUnit = SetValue<double>(td.UnintendedAngularChangePerUnit, unintendedAngularChangePerUnit);
					td.Indication = SetValue<TendonIndication>(td.Indication, indication);
					td.StressingProcedure = SetValue<IStressingProcedureType>(td.StressingProcedure, stressingProcedure);
					td.DurationOfShortTermRelaxation = SetValue<double>(td.DurationOfShortTermRelaxation, durationOfShortTermRelaxation);
					td.AnchorageSetBegin = SetValue<double>(td.AnchorageSetBegin, anchorageSetBegin);
					td.AnchorageSetEnd = SetValue<double>(td.AnchorageSetEnd, anchorageSetEnd);
					td.StressDuringCorrectingBegin = SetValue<double>(td.StressDuringCorrectingBegin, stressDuringCorrectingBegin);
					td.StressDuringCorrectingEnd = SetValue<double>(td.StressDuringCorrectingEnd, stressDuringCorrectingEnd);
					td.DurationOfKeepingStress = SetValue<double>(td.DurationOfKeepingStress, durationOfKeepingStress);
					td.InitialStressBegin = SetValue<double>(td.InitialStressBegin, initialStressBegin);
					td.InitialStressEnd = SetValue<double>(td.InitialStressEnd, initialStressEnd);

					// This is read before selectedTendons is cleared below, because it needs the
					// first selected tendon to find the project.
					if (AllowanceFactorVisibility)
					{
						var tendonDataEN = (t as IMemberAttributes).GetAttribute<IBondedTendonDataEN>();
						if (tendonDataEN == null)
						{
							tendonDataEN = new BondedTendonDataEN();
							(tendon.Tendon as IMemberAttributes).AddAttribute(tendonDataEN);
						}
						tendonDataEN.AllowanceFactor = SetValue<double>(tendonDataEN.AllowanceFactor, allowanceFactor);
					}
				}
			}
			// Hands the list back to the caller and detaches it, so this view model no longer
			// refers to the edited tendons.
			var ret = selectedTendons;
			selectedTendons = null;
			return ret;
		}

		/// <summary>
		/// Null means "keep the tendon's current value"; this is how blanked multi-selection fields
		/// survive the write-back.
		/// </summary>
		private T SetValue<T> (T a, T? b) where T : struct
		{
			if (b.HasValue)
				return b.Value;
			return a;
		}

		/// <summary>
		/// Reference-type overload: a null object (for example a material that differed between
		/// tendons) keeps the tendon's own object.
		/// </summary>
		private T SetValue<T>(T a, T b)
		{
			if (b != null)
				return b;
			return a;
		}
		#endregion

		/// <summary>
		/// Clamps the stored initial stresses to the jack limit whenever the material changes.
		/// Blank values stay blank, and nothing happens while the limit is unknown.
		/// </summary>
		internal void SetTendonStressing()
		{
			var max = LimitTendonStress;
			if (max.HasValue)
			{
				if (initialStressBegin.HasValue)
					 InitialStressBegin = Math.Min(max.Value, initialStressBegin.Value);
				if (initialStressEnd.HasValue)
					 InitialStressEnd = Math.Min(max.Value, initialStressEnd.Value);
			}
		}

		/// <summary>
		/// Any property change on the selected steel can change the jack limit, so the limit is
		/// refreshed.
		/// </summary>
		void BondedTendonDetailViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged("LimitTendonStress");
		}

		private void ExecuteMaterialCommand(object obj)
		{
			if (obj == null)
			{
				return;
			}
			var paramName = obj.ToString();

			if (paramName == "FromMPRL" && this.MprlControler != null)
			{
				// Requires a project. Materials is raised before Material so that the list already
				// contains the new item when it is selected.
				var newItem = this.MprlControler.GetNewItemFromMPRL(typeof(IMatPrestressSteel), project.StructuralModel.ContainerStorage, true);
				if (newItem != null)
				{
					OnPropertyChanged("Materials");
					Material = newItem as IMatPrestressSteel;
					OnPropertyChanged("Material");
				}
				return;
			}
			else if(paramName == "ToMPRL")
			{
				var material = this.Material;
				if (material == null)
				{
					return;
				}
				var elementData = SMToMprlElementDataConverter.Convert(material as IModelItem);
				var addMprlCmd = new AddMprlElementDataToUserDBCmd();
				var cmdArg = new AddMprlElementDataToUserDBCmdArg();
				var materialTypeProperty = elementData.Data.FirstOrDefault(x => x.Name == "IMprlMaterial.MaterialType");
				SyneLin.MprlModel.TableContainerType containerType = SyneLin.MprlModel.TableContainerType.SteelPrestressing;
				// The library container follows the material type that is stored in the converted
				// data.
				if (materialTypeProperty.Value.ToString() == SyneLin.MprlModel.MaterialType.Concrete.ToString())
				{
					containerType = TableContainerType.Concrete;
				}
				cmdArg.MprlElement = elementData;
				cmdArg.ContainerType = containerType;
				cmdArg.WindowOwner = null;
				addMprlCmd.Execute(cmdArg);
			}
		}
	}
}
