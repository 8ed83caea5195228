using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Prism.Commands;
using System.Windows.Media.Effects;
namespace GALVENO.ConcServicePresentation {
	/// <summary>
	/// These holder classes are sealed and internal, and each has one static readonly field of its
	/// own type. A static readonly field can only be set by an initializer or a static constructor
	/// of its own class, and none is declared here, so outputMap reads null in every one of them.
	/// </summary>
	internal sealed class ProjectResolver {
		protected internal static readonly ProjectResolver outputMap;
	}
	/// <summary>
	/// In a sealed class, protected internal grants no more access than internal, because no
	/// subclass can exist. The holders that use plain internal are just as visible.
	/// </summary>
	internal sealed class ProjectToken {
		protected internal static readonly ProjectToken outputMap;
	}
	internal sealed class QueueCollection {
		protected internal static readonly QueueCollection outputMap;
	}
	internal sealed class QueueSettings {
		protected internal static readonly QueueSettings outputMap;
	}
	internal sealed class QueueTable {
		protected internal static readonly QueueTable outputMap;
	}
	internal sealed class ReferenceContext {
		protected internal static readonly ReferenceContext outputMap;
	}
	internal sealed class ReferenceQueue {
		internal static readonly ReferenceQueue outputMap;
	}
	internal sealed class RegistryInfo {
		protected internal static readonly RegistryInfo outputMap;
	}
	internal sealed class ResourceOptions {
		internal static readonly ResourceOptions outputMap;
	}
	internal sealed class SelectionLayout {
		protected internal static readonly SelectionLayout outputMap;
	}
	internal sealed class SelectionList {
		internal static readonly SelectionList outputMap;
	}
	internal sealed class SelectionManager {
		protected internal static readonly SelectionManager outputMap;
	}
	internal sealed class ServerService {
		protected internal static readonly ServerService outputMap;
	}
	internal sealed class ServerTree {
		protected internal static readonly ServerTree outputMap;
	}
	internal sealed class SolutionDictionary {
		internal static readonly SolutionDictionary outputMap;
	}
	internal sealed class SolutionSettings {
		internal static readonly SolutionSettings outputMap;
	}
	internal sealed class Store {
		protected internal static readonly Store outputMap;
	}
	internal sealed class StoreStream {
		protected internal static readonly StoreStream outputMap;
	}
	internal sealed class StreamList {
		protected internal static readonly StreamList outputMap;
	}
	internal sealed class StreamService {
		internal static readonly StreamService outputMap;
	}
	internal sealed class SymbolHelper {
		protected internal static readonly SymbolHelper outputMap;
	}
	internal sealed class TemplateAttribute {
		protected internal static readonly TemplateAttribute outputMap;
	}
	internal sealed class TemplateHelper {
		internal static readonly TemplateHelper outputMap;
	}
	internal sealed class VectorProvider {
		internal static readonly VectorProvider outputMap;
	}
	internal sealed class ViewQueue {
		internal static readonly ViewQueue outputMap;
	}
	internal sealed class ViewType {
		internal static readonly ViewType outputMap;
	}
	internal sealed class WindowDictionary {
		internal static readonly WindowDictionary outputMap;
	}
	internal sealed class WindowLayout {
		internal static readonly WindowLayout outputMap;
	}
}
namespace GALVENO.ConcServicePresentation.Presenters.AddData {
	/// <summary>
	/// Identifies which types of reinforced sections are allowed in single check project
	/// </summary>
	public enum ReinfSectFilterType : int {
		/// <summary>
		/// Supports all types of reinforced sections.
		/// </summary>
		NoFilter = 0,
		/// <summary>
		/// Reinforced sections have to identical geometry type
		/// </summary>
		IdenticalShapeType = 1,
		/// <summary>
		/// Reinforced sections have to identical geometry type and geometry dimensions
		/// </summary>
		IdenticalShapeDim = 2,
	}
}
namespace GALVENO.ConcServicePresentation.Presenters.Ec2 {
	using GALVENO.Results.Checks;
	/// <summary>
	/// One row of the fire-resistance table. Each quantity appears twice: as text for display
	/// (Value, LimitValue) and as a number for comparison (CheckValue, LimitCheckValue). Nothing in
	/// the interface ties the two together, so an implementation has to keep each text and number
	/// pair consistent.
	/// </summary>
	public interface IFireResistanceTableValueVM {
		string ValueType {
			get;
			set;
		}
		/// <summary>
		/// This is display text. Compare against CheckValue, not against this string.
		/// </summary>
		string Value {
			get;
			set;
		}
		/// <summary>
		/// This is display text for the limit. LimitCheckValue is the numeric counterpart.
		/// </summary>
		string LimitValue {
			get;
			set;
		}
		/// <summary>
		/// This is the numeric limit that CheckValue is compared against to produce Result.
		/// </summary>
		double LimitCheckValue {
			get;
			set;
		}
		double CheckValue {
			get;
			set;
		}
		/// <summary>
		/// This is the outcome of the row's check, expressed as a CheckResult from
		/// CI.Results.Checks.
		/// </summary>
		CheckResult Result {
			get;
			set;
		}
		string Explanation {
			get;
			set;
		}
	}
}
namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation {
	/// <summary>
	/// Represents sections available in project data section editor
	/// </summary>
	public enum SingleCheckSectionType : int {
		/// <summary>
		/// Standard section with unlimited width and height
		/// </summary>
		StandardSection = 0,
		/// <summary>
		/// Slab section with unlimited width
		/// </summary>
		SlabSection = 1,
		/// <summary>
		/// section with number of time intervals
		/// </summary>
		StagedSection = 2,
	}
}
namespace GALVENO.UI.Concrete.ServicePoint {
	/// <summary>
	/// This is implemented by parts that recompute their shown or hidden state on request. The
	/// interface takes no arguments, so each implementation reads whatever state it depends on by
	/// itself.
	/// </summary>
	public interface IUpdateVisibility {
		void UpdateVisibility();
	}
	/// <summary>
	/// Group of discrete enabled buttons in the ribbon
	/// </summary>
	public enum RibbonButtonIsEnableEnum : int {
		/// <summary>
		/// Fundamental combinations
		/// </summary>
		RibbonButtonTypeCombiFundamental = 0,
		/// <summary>
		/// Accidental combinations
		/// </summary>
		RibbonButtonTypeCombiAccidental = 1,
	}
	/// <summary>
	/// Group of buttons with switchable visibility in the ribbon
	/// </summary>
	public enum RibbonVisibilityButtonEnum : int {
		/// <summary>
		/// 'Dimension line button'.
		/// </summary>
		RibbonButtonCSSDrawDimensionLineButton = 0,
		/// <summary>
		/// 'Button plus'.
		/// </summary>
		RibbonButtonCSSExtremePointMarkPlus = 1,
		/// <summary>
		/// 'Button minus'.
		/// </summary>
		RibbonButtonCSSExtremePointMarkMinus = 2,
		/// <summary>
		/// 'Ultimate stress-strain of concrete button'.
		/// </summary>
		RibbonButtonCSSShowExtremeConcrete = 3,
		/// <summary>
		/// 'Ultimate stress-strain of reinforcement button'.
		/// </summary>
		RibbonButtonCSSShowExtremeReinforcement = 4,
		/// <summary>
		/// 'Ultimate stress-strain of tendon button'.
		/// </summary>
		RibbonButtonCSSShowExtremeTendon = 5,
		/// <summary>
		/// 'Show concrete' button.
		/// </summary>
		RibbonButtonCSSDepictConcrete = 6,
		/// <summary>
		/// 'Show reinforcement' button.
		/// </summary>
		RibbonButtonCSSDepictReinforcement = 7,
		/// <summary>
		/// 'Show tendon' button.
		/// </summary>
		RibbonButtonCSSDepictTendons = 8,
	}
	/// <summary>
	/// Group of visibility setting buttons and controls in the ribbon 
	/// </summary>
	public enum VisibilityGroupRibbonEnum : int {
		/// <summary>
		/// Ribbon group View
		/// </summary>
		RibbonGroupView = 0,
		/// <summary>
		/// Ribbon group View setting
		/// </summary>
		RibbonGroupViewSetting = 1,
		/// <summary>
		/// Ribbon group with the checked directions to be plotted
		/// </summary>
		RibbonGroupCheckedDirections = 2,
		/// <summary>
		/// Ribbon group Strain
		/// </summary>
		RibbonGroupStrain = 3,
		/// <summary>
		/// Ribbon group Stress
		/// </summary>
		RibbonGroupStress = 4,
		/// <summary>
		/// Ribbon group for result labels setting.
		/// </summary>
		RibbonGroupResultsLabel = 5,
		/// <summary>
		/// Ribbon group for results graph setting.
		/// </summary>
		RibbonGroupResultsGraph = 6,
		/// <summary>
		/// Ribbon group ResultantForce
		/// </summary>
		RibbonGroupResultantForces = 7,
		/// <summary>
		/// Ribbon group Cross-section
		/// </summary>
		RibbonGroupCrossSection = 8,
		/// <summary>
		/// Ribbon group for Label extreme point.
		/// </summary>
		RibbonGroupLabelExtreme = 9,
		/// <summary>
		/// Ribbon group Stress-strain Relation
		/// </summary>
		RibbonGroupStressStrainRelationship = 10,
		/// <summary>
		/// Ribbon group Type of results with buttons stress and strain 
		/// </summary>
		RibbonGroupTypeOfResults = 11,
		/// <summary>
		/// Ribbon group for crack width points
		/// </summary>
		RibbonGroupCrackWidthPoint = 12,
		/// <summary>
		/// Ribbon group for mesh points of surrounding soil, group includes settings of
		/// surrounding soil property-attributes
		/// </summary>
		RibbonGroupCracksInGroundSetting = 13,
		/// <summary>
		/// Ribbon group StiffnessSettings
		/// </summary>
		RibbonGroupStiffness = 14,
		/// <summary>
		/// Ribbon group MatStiffnessType with combobox MatStiffnessType
		/// </summary>
		RibbonGroupMNKappaType = 15,
		/// <summary>
		/// Ribbon group CombinationSelector with ComboBox with the name of combination.
		/// </summary>
		RibbonGroupCombinationSelector = 16,
		/// <summary>
		/// Ribbon group TimeIntervals with ComboBox with time interval.
		/// </summary>
		RibbonTimeIntervals = 17,
		/// <summary>
		/// Ribbon group ActiveCombinationResults with check box and label of name of combination
		/// </summary>
		RibbonGroupActResultCombi = 18,
		/// <summary>
		/// Ribbon group Fatigue results.
		/// </summary>
		RibbonGroupActFatigueCombi = 19,
		/// <summary>
		/// Ribbon group with the type of capacity result
		/// </summary>
		RibbonGroupCapacityTypeResult = 20,
		/// <summary>
		/// Ribbon group panel in Capacity window with Load
		/// </summary>
		RibbonGroupCapacityLoads = 21,
		/// <summary>
		/// Ribbon group panel in Capacity window with button Export
		/// </summary>
		RibbonGroupCapacityExport = 22,
		/// <summary>
		/// Ribbon group panel in Capacity window with colour setting
		/// </summary>
		RibbonGroupCapacityColorID = 23,
		/// <summary>
		/// Ribbon group with the selection of capacity result
		/// </summary>
		RibbonGroupCapacitySelectResult = 24,
		/// <summary>
		/// Ribbon group PointsExport with button Export points
		/// </summary>
		RibbonGroupPointsExport = 25,
		/// <summary>
		/// Ribbon group CapacityGrid with button Capacity grid results
		/// </summary>
		RibbonGroupCapacityGrid = 26,
		/// <summary>
		/// Ribbon group CrossSectionPointsExport with button Export points
		/// </summary>
		RibbonGroupCrossSectionPointsExport = 27,
	}
	/// <summary>
	/// Enumeration of warnings and errors show in one textbox
	/// </summary>
	public enum WarningsAndErrors : int {
		/// <summary>
		/// Success
		/// </summary>
		Success = 0,
		/// <summary>
		/// There are no any extremes
		/// </summary>
		NoExtremes = 1,
		/// <summary>
		/// There are no any combinations
		/// </summary>
		NoCombination = 2,
		/// <summary>
		/// No concrete component
		/// </summary>
		NoConcreteComponents = 3,
		/// <summary>
		/// No fibres
		/// </summary>
		NoFibres = 4,
		/// <summary>
		/// Unknown
		/// </summary>
		Unknown = 5,
	}
}
namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter {
	/// <summary>
	/// Enumeration of check types
	/// </summary>
	[System.FlagsAttribute()]
	public enum CheckTypes : int {
		/// <summary>
		/// No check
		/// </summary>
		NoCheck = 0,
		/// <summary>
		/// General results
		/// </summary>
		General = 1,
		/// <summary>
		/// Response 
		/// </summary>
		Response = 2,
		/// <summary>
		/// bending moment design capacity of the beam
		/// </summary>
		Capacity = 4,
		/// <summary>
		/// Design shear resistance
		/// </summary>
		Shear = 8,
		/// <summary>
		/// Torsion
		/// </summary>
		Torsion = 16,
		/// <summary>
		/// Interaction
		/// </summary>
		Interaction = 32,
		/// <summary>
		/// Maximum design values for crack width
		/// </summary>
		CrackWidth = 64,
		/// <summary>
		/// Stress limitation
		/// </summary>
		StressLimitation = 128,
		/// <summary>
		/// Stiffness 
		/// </summary>
		Stiffness = 256,
		/// <summary>
		/// Detail rules
		/// </summary>
		Detailing = 512,
		/// <summary>
		/// Second order effect
		/// </summary>
		SecondOrderEffect = 1024,
		/// <summary>
		/// CSS characteristics (M-N-Kappa diagram)
		/// </summary>
		CssCharacteristics = 2048,
		/// <summary>
		/// Brittle failure check
		/// </summary>
		BrittleFailure = 4096,
		/// <summary>
		/// Lateral shear
		/// </summary>
		LateralShear = 8192,
		/// <summary>
		/// Effects of cracking and flexibility (deflection)
		/// </summary>
		Deflection = 16384,
		/// <summary>
		/// Fatigue results
		/// </summary>
		Fatigue = 32768,
		/// <summary>
		/// All Ultimate Limit States checks
		/// </summary>
		ULS = 41534,
		/// <summary>
		/// All Serviceability Limit States checks
		/// </summary>
		SLS = 20928,
		/// <summary>
		/// All check results
		/// </summary>
		All = 65535,
	}
	/// <summary>
	/// Enumeration of EC2 codes
	/// </summary>
	[System.FlagsAttribute()]
	public enum CodeTypeEc2 : int {
		/// <summary>
		/// No code
		/// </summary>
		NoCode = 0,
		/// <summary>
		/// Eurocode EN 1992-1-1:2004
		/// </summary>
		EC2_1_1 = 1,
		/// <summary>
		/// EN 1992-2-1:2005 Design of concrete structures - Part 2: Concrete bridges - Design and detailing rules 
		/// </summary>
		EC2_2 = 2,
		/// <summary>
		/// EN 1992-3-1:2005 Design of concrete structures - Part 3: Liquid retaining and containing structures
		/// </summary>
		EC2_3 = 4,
		/// <summary>
		/// EN 1992-1-1, EN 1992-2-1, EN 1992-3-1
		/// </summary>
		EC2 = 7,
		/// <summary>
		/// EN 1992-1-1, EN 1992-3-1
		/// </summary>
		EC2_1_1_3 = 5,
	}
}
namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation {
	/// <summary>
	/// Identifies which type of reinforcement layer is used, 
	/// </summary>
	public enum ReinfLayerType : int {
		/// <summary>
		/// Unknown reinf type.
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// Single bar with distance given by parameters
		/// </summary>
		SingleBar = 1,
		/// <summary>
		/// Single bar in the corner of stirrup.
		/// </summary>
		SingleBarInStirrupCorner = 2,
		/// <summary>
		/// Uniform layer, where the cover at the begin and end of layer is equal and user
		/// can provide this cover.
		/// </summary>
		Uniform = 3,
		/// <summary>
		/// Uniform layer of bars in a slab; position of bars defined by two points (the first and last bar).
		/// All other bars are spaced equidistantly between.
		/// </summary>
		UniformSlab = 4,
		/// <summary>
		/// Uniform layer of bars in a slab; position of bars defined by two points (the first and last bar).
		/// All bars have a defined minimal cover. All other bars are spaced equidistantly between.
		/// </summary>
		UniformSlabInclCover = 5,
		/// <summary>
		/// Uniform layer of bars between 2 selected bars
		/// </summary>
		UniformBetween2 = 6,
		/// <summary>
		/// Two way layer in a slab.
		/// </summary>
		TwoWaySlab = 7,
		/// <summary>
		/// Layer on edge, minimum cover can be defined in the beginning and at the end.
		/// Bars are spaced equidistantly between boundaries.
		/// </summary>
		LayerOnEdgeInclCover = 8,
		/// <summary>
		/// Bars placed to the corners of section.
		/// </summary>
		BarsInCorners = 9,
		/// <summary>
		/// Bars placed at distance from corners.
		/// </summary>
		NoCornersDistBars = 10,
		/// <summary>
		/// Bars placed on distance, without corner bars.
		/// </summary>
		NoCornerBarsOnDist = 11,
		/// <summary>
		/// Uniform layer on circle edge
		/// </summary>
		UniformOnCircleEdge = 12,
		/// <summary>
		/// Non-uniform layer of bars
		/// </summary>
		NonUniformLayer = 13,
		/// <summary>
		/// Layer of bars on trapezoid sheet.
		/// </summary>
		LayerOnTrapezoidSheet = 14,
	}
	/// <summary>
	/// Identifies which type of stirrup is used, 
	/// </summary>
	public enum StirrupType : int {
		/// <summary>
		/// Unknown stirrup type.
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// General stirrup.
		/// </summary>
		GeneralStirrup = 1,
		/// <summary>
		/// Stirrup defined by Css points.
		/// </summary>
		CssPoints = 2,
		/// <summary>
		/// Stirrup around reinforcement bars.
		/// </summary>
		AroundBars = 3,
	}
}
namespace GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject {
	using GALVENO.Results.Checks;
	/// <summary>
	/// The ViewModel class that implement a view/viewmodel interface
	/// for SectionDataViewModel = Data of Section with selected cross section extreme. 
	/// </summary>
	public interface ISectionExtremeViewModel : ISectionViewModel, System.ComponentModel.INotifyPropertyChanged, CI.DataModel.IPropertyDataChanged {
		/// <summary>
		/// Time for time-dependant load
		/// </summary>
		double Time {
			// This is the time used for time-dependent load. It can be set from outside, so an
			// implementation that changes results with time must react to the setter.
			get;
			set;
		}
		/// <summary>
		/// Gets the overall resuls from cross-section extreme analysis
		/// </summary>
		IResultCheckBase GetOverallResult();
	}
	/// <summary>
	/// The ViewModel class that implement a view/viewmodel interface
	/// for SectionDataViewModel = Data of Section from which are derived other models.
	/// </summary>
	public interface ISectionViewModel : System.ComponentModel.INotifyPropertyChanged, CI.DataModel.IPropertyDataChanged {
		/// <summary>
		/// This is the section the view-models describe. The other members, such as the reinforced
		/// section, check member and member data, are set separately and are not tied to it by this
		/// interface.
		/// </summary>
		global::GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection Section {
			get;
			set;
		}
		global::GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection ReinfSection {
			get;
			set;
		}
		/// <summary>
		/// This is a read-only name for display. It has no setter, so it changes only through
		/// ReinfSection or the implementation itself. A consumer that shows it should expect it to
		/// follow changes to ReinfSection.
		/// </summary>
		string ReinfSectionName {
			get;
		}
		global::GALVENO.StructModel.Structure.ICheckMember CheckMember {
			get;
			set;
		}
		/// <summary>
		/// This is a read-only display name for CheckMember and has no setter of its own.
		/// </summary>
		string CheckMemberName {
			get;
		}
		global::GALVENO.Services.MemberData.Concrete.IConcreteMemberData MemberData {
			get;
			set;
		}
		/// <summary>
		/// This is the result provider for the section. It is separate from the overall result of
		/// an extreme, which ISectionExtremeViewModel.GetOverallResult returns.
		/// </summary>
		global::GALVENO.Results.Checks.IResultInSectionProvider ResultsInSection {
			get;
			set;
		}
		/// <summary>
		/// ISectionExtremeViewModel itself derives from ISectionViewModel, so a selected extreme
		/// also carries its own SelectedSectionExtreme. Code that walks this property must not
		/// assume the chain ends after one step, and setting an extreme to itself would make such a
		/// walk endless.
		/// </summary>
		global::GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject.ISectionExtremeViewModel SelectedSectionExtreme {
			get;
			set;
		}
	}
}
