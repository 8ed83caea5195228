using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using PrideZa.Store.Model;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Services.CalculationSettings;
using System.Linq;

namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// Holds the structural model and its settings for one state. Setters are internal, so only
	/// this assembly replaces them.
	/// </summary>
	public class InputModel
	{
		private IStructuralModel _structuralModel;

		private CalculationSettings _calculationSettings;

		private ReportSettings _reportSetup;

		private StructureModelType _modelType;

		private int _currentSubStructureId;

		public InputModel()
		{
		}

		/// <summary>
		/// The input of an opened project (020's OpenProjectAction): the structural model over the
		/// project's storage, its design code, and its calculation and report settings, new ones
		/// where the project has none.
		/// </summary>
		public InputModel(IContainerStorage storage, GALVENO.CountryCode countryCode, CalculationSettings calculationSettings, ReportSettings reportSettings)
		{
			_structuralModel = new StructuralModel(storage);
			CountryCode = countryCode;
			_calculationSettings = calculationSettings ?? new CalculationSettings();
			_reportSetup = reportSettings ?? ReportSettings.Default;
		}

		/// <summary>The design code of the opened project.</summary>
		public GALVENO.CountryCode CountryCode { get; }

		/// <summary>
		/// The app's view profile for the model, by the rule of 020's OpenProjectAction.ResolveAppViewProfile:
		/// concrete as soon as an element of a design member of the substructure starts with a concrete
		/// material in its first component, else steel.
		/// </summary>
		public SyneLin.WsLibCssService.MaterialType AppViewProfile
		{
			get
			{
				var designMembers = SubStructure?.DesignMembers;
				if (designMembers != null && designMembers.Any(designMember => designMember.DesignMember.Members.Any(
					item => (item as IMember1D).Elements.Any(
						element => element.CrossSectionBegin.CrossSection.Components[0].Material is GALVENO.StructModel.Libraries.Material.IMatConcrete))))
				{
					return SyneLin.WsLibCssService.MaterialType.Concrete;
				}

				return SyneLin.WsLibCssService.MaterialType.Steel;
			}
		}

		/// <summary>The model type, under the name 020's OpenProjectAction reads it by.</summary>
		public StructureModelType StructureModelType => ModelType;

		/// <summary>The input model as the structure whose substructure 020's OpenProjectAction reads.</summary>
		public InputModel Structure => this;

		/// <summary>
		/// Null when there is no structural model or no storage container. A storage container of
		/// another IContainerStorage type makes the cast throw InvalidCastException.
		/// </summary>
		public ContainerStorageImmutable Storage
		{
			get
			{
				IStructuralModel structuralModel = StructuralModel;
				IContainerStorage iContainerStorage;
				if (structuralModel == null)
				{
					iContainerStorage = null;
				}
				else
				{
					iContainerStorage = structuralModel.StorageContainer;
				}
				return (ContainerStorageImmutable)iContainerStorage;
			}
		}

		public IStructuralModel StructuralModel
		{
			get
			{
				return _structuralModel;
			}
			internal set
			{
				_structuralModel = value;
			}
		}

		/// <summary>
		/// Resolves the active substructure. With an id of zero or below it falls back to the first
		/// substructure in the container; returns null if there is no model, no storage, no
		/// substructure container, or no item with that id.
		/// </summary>
		public ISubStructure SubStructure
		{
			get
			{
				IStructuralModel structuralModel = StructuralModel;
				IContainerStorage iContainerStorage;
				if (structuralModel == null)
				{
					iContainerStorage = null;
				}
				else
				{
					iContainerStorage = structuralModel.StorageContainer;
				}
				if (iContainerStorage == null)
				{
					return null;
				}
				IContainer<ISubStructure> structure = null;
				// TryGetContainer fills the container through ref; a false result means this
				// storage has no substructure container.
				if (!StructuralModel.StorageContainer.TryGetContainer<ISubStructure>(ref structure))
				{
					return null;
				}
				if (CurrentSubStructureId <= 0)
				{
					if (structure == null)
					{
						return null;
					}
					return structure.FirstOrDefault();
				}
				// The try result is ignored, so an unknown id yields whatever the out value holds
				// on failure, which for a reference type is null.
				structure.TryGetItem(CurrentSubStructureId, out var iMember);
				return iMember;
			}
		}

		public CalculationSettings CalculationSettings
		{
			get
			{
				return _calculationSettings;
			}
			internal set
			{
				_calculationSettings = value;
			}
		}

		public ReportSettings ReportSetup
		{
			get
			{
				return _reportSetup;
			}
			internal set
			{
				_reportSetup = value;
			}
		}

		public StructureModelType ModelType
		{
			get
			{
				return _modelType;
			}
			internal set
			{
				_modelType = value;
			}
		}

		public int CurrentSubStructureId
		{
			get
			{
				return _currentSubStructureId;
			}
			internal set
			{
				_currentSubStructureId = value;
			}
		}

		/// <summary>
		/// The names the reducers read the active substructure, the calculation settings and the
		/// storage by.
		/// </summary>
		public ISubStructure GetSubStructure() => SubStructure;

		public CalculationSettings GetCalculationSettings() => CalculationSettings;

		public ContainerStorageImmutable GetContainerStorage() => Storage;

		/// <summary>The storage under the name 051's ProjectService saves it by.</summary>
		public ContainerStorageImmutable ContainerStorage => Storage;

		/// <summary>The storage, under the name 051's ribbon hands it to the storage actions by (the project data
		/// edit, a new load case, a new connection point).</summary>
		public ContainerStorageImmutable GetTemplateDictionary() => Storage;

		/// <summary>The report setup under the name 051's report tab watches it by.</summary>
		public ReportSettings Report => ReportSetup;

		/// <summary>
		/// The id of the project the input belongs to (its info's), the app settings it was opened
		/// with, and the connection point whose connection the connection app shows (020's
		/// SMemberReducers); the store sets them when a project action brings the input.
		/// </summary>
		public string ProjectId { get; internal set; }

		public CI.ProjectData.IAppSettings AppSettings { get; internal set; }

		public int ConnectionId { get; internal set; }

		/// <summary>
		/// The model that the member model builder makes of the substructure (020's SMemberReducers
		/// hands it to ConnectionReducer2): the member alone, unless another is set.
		/// </summary>
		public PrideZa.Structure.StructureModelType ModelBuildingType { get; internal set; }

		/// <summary>The member that the member app designs: its current substructure (020's ProjectLocationCleaner cleans its folder).</summary>
		public int MemberId => SubStructure?.Id ?? CurrentSubStructureId;

		/// <summary>
		/// A copy of the input over another structural model (020's ActionMapper, after a storage action).
		/// </summary>
		public InputModel GetShallowCopy(IStructuralModel structModel)
		{
			InputModel copy = (InputModel)MemberwiseClone();
			copy.StructuralModel = structModel;
			return copy;
		}

		/// <summary>The member model (its substructure, whose name names the model's folder), as 051's member module reads it.</summary>
		public ISubStructure ModelInfo => SubStructure;

		/// <summary>The member model's name (its substructure's) and its design members, as 051's member module's save reads them.</summary>
		public string Name => SubStructure?.Name;

		public System.Collections.Generic.IEnumerable<IDesignMemberInSubStructure> Members => SubStructure?.Geometry?.Members;

		/// <summary>The fatigue loads that 020's calculation creator hands to the calculation: no built line sets them, and what they hold is in no file.</summary>
		public object FatigueLoads { get; internal set; }
	}
}
