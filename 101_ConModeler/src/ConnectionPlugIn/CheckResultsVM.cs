/*
 * Read-only view models that expose check results for display, each wrapping one result wrapper
 * through DiViewModel and the Unity container it is given. BaseCheckResDataVM<T> supplies the
 * status flags, name, load case id and maximum unity check common to every result type, and each
 * subclass adds pass-through properties for its own wrapper's fields. No property caches a value:
 * every getter reads Wrapper at the moment of the call, so what is shown follows the wrapper's
 * current data. The weld thickness texts are the only values formatted here rather than passed
 * through unchanged.
 */
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.CSS.Common;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionChecks;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Text;


namespace ConModeler.ConnectionPlugIn
{
	#region ViewModels

	/// <summary>
	/// The constraint lets the shared properties below read IBaseCheckResData members straight from
	/// Wrapper, and requires T to be a reference type that is also an IDiWrapper.
	/// </summary>
	public class BaseCheckResDataVM<T>: DiViewModel<T> where T : class, IDiWrapper, IBaseCheckResData
	{
		public BaseCheckResDataVM(Unity.IUnityContainer container) : base(container)
		{
			

		}

		/// <summary>
		/// Both status flags come straight from the wrapper; nothing here derives them from
		/// MaxUnityCheck, so the three values are only as consistent as the wrapper's data.
		/// </summary>
		public bool CheckStatus { get { return Wrapper.CheckStatus; } }

		public bool LimitCheckStatus { get { return Wrapper.LimitCheckStatus; } }

		public string Name { get { return Wrapper.Name; } }
		public int LoadCaseId { get { return Wrapper.LoadCaseId; } }
		public double MaxUnityCheck { get { return Wrapper.MaxUnityCheck; } }

		/// <summary>
		/// Returning Name means any control that renders the object as text without a template
		/// shows the check's name; a null Name gives null.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

	}

	/// <summary>
	/// Adds the item text and item-info text of a project-level result to the common base members.
	/// </summary>
	public class ProjectCheckResDataVM : BaseCheckResDataVM<ProjectCheckResDataWr>
	{
		public ProjectCheckResDataVM(Unity.IUnityContainer container) : base(container)
		{

		}
		public string Item => Wrapper.Item;
		public string ItemInfo => Wrapper.ItemInfo;
	}

	public class SummaryCheckResDataVM : BaseCheckResDataVM<SummaryCheckResDataWr>
	{
		public SummaryCheckResDataVM(Unity.IUnityContainer container) : base(container)
		{

		}
		public string UnityCheckMessage => Wrapper.UnityCheckMessage;
		/// <summary>
		/// The nested SummaryCheckResData.Context value is passed through unconverted, so bindings
		/// and triggers must compare against that type's members.
		/// </summary>
		public SummaryCheckResData.Context CheckContext => Wrapper.CheckContext;

	}

	public class AnalysisCheckResDataVM : BaseCheckResDataVM<AnalysisCheckResDataWr>
	{
		public AnalysisCheckResDataVM(Unity.IUnityContainer container) : base(container)
		{

		}
		public double AppliedLoadPercentage => Wrapper.AppliedLoadPercentage;
		public double CriticalLoadCoeff => Wrapper.CriticalLoadCoeff;
		public string Message => Wrapper.Message;
	}

	public class PlateCheckLocalDeformationVM : BaseCheckResDataVM<PlateCheckLocalDeformationWr>
	{
		public PlateCheckLocalDeformationVM(Unity.IUnityContainer container) : base(container)
		{

		}

		public double Thickness => Wrapper.Thickness;

		public double Csize => Wrapper.Csize;

		public double MaxDeformation => Wrapper.MaxDeformation;

		public double MaxDeformationRatio => Wrapper.MaxDeformationRatio;

		public double LimitDeformation => Wrapper.LimitDeformation;

		/// <summary>
		/// LoadCase is text and is kept apart from the integer LoadCaseId inherited from the base;
		/// the other result view models below follow the same split.
		/// </summary>
		public string LoadCase => Wrapper.LoadCase;
	}

	public class PlateCheckResDataVM : BaseCheckResDataVM<PlateCheckResDataWr>
	{
		public PlateCheckResDataVM(Unity.IUnityContainer container) : base(container)
		{

		}

		public double Thickness => Wrapper.Thickness;
		public double MaxStress => Wrapper.MaxStress;
		public double ContactStress => Wrapper.ContactStress;
		public double MaxStrain => Wrapper.MaxStrain;
		public string LoadCase => Wrapper.LoadCase;
		public string MaterialName => Wrapper.MaterialName;
		public double MaterialFy => Wrapper.MaterialFy;
		public double MaterialDesignFy => Wrapper.MaterialDesignFy;
		public double Gammash => Wrapper.Gammash;
		public double MaterialFyGammaOv => Wrapper.MaterialFyGammaOv;
		
	}
	
	/// <summary>
	/// Adds material values and safety factors from PlateCheckResDataInfoWr next to the common base
	/// members, with no computation of its own.
	/// </summary>
	public class PlateCheckResDataInfoVM : BaseCheckResDataVM<PlateCheckResDataInfoWr> 
	{
		public PlateCheckResDataInfoVM(Unity.IUnityContainer container) : base(container)
		{

		}


		public double MaterialFy => Wrapper.MaterialFy;

		public double MaterialFu => Wrapper.MaterialFu;

		public double LimitPlasticStrain => Wrapper.LimitPlasticStrain;

		public double Gammaov => Wrapper.Gammaov;

		public double Gammash => Wrapper.Gammash;

		public double ResSafetyFactor => Wrapper.ResSafetyFactor;

		public double MaterialFyFEM => Wrapper.MaterialFyFEM;


	}


	/// <summary>
	/// For timber bolts, shear force is exposed only as the ready-made text BoltShearForceString,
	/// not as a number.
	/// </summary>
	public class BoltCheckResDataTimberVM : BaseCheckResDataVM<BoltCheckResDataTimberWr>
	{
		public BoltCheckResDataTimberVM(Unity.IUnityContainer container) : base(container)
		{
			
		}

		public string BoltAssemblyName => Wrapper.BoltAssemblyName;

		public double BoltTensionResistance => Wrapper.BoltTensionResistance;

		public double BoltShearResistance => Wrapper.BoltShearResistance;

		public double BoltBearingResistance => Wrapper.BoltBearingResistance;

		public double BoltTensionForce => Wrapper.BoltTensionForce;

		public string LoadCase => Wrapper.LoadCase;

		public string BoltShearForceString => Wrapper.BoltShearForceString;
	}

	public class FatigueCheckResDataVM : BaseCheckResDataVM<FatigueCheckResDataWr>
	{
		public FatigueCheckResDataVM(Unity.IUnityContainer container) : base(container)
		{

		}

		public string LoadCase => Wrapper.LoadCase;

		/// <summary>
		/// Formatted on every read: a new WeldThicknessConverter is built from WeldType2 and
		/// converts DesignedThickness to a string using the current thread's culture, not a binding
		/// culture, and ToString turns its result into the returned text.
		/// </summary>
		public string DesignedThickness => new Report.HtmlReport.WeldThicknessConverter(Wrapper.WeldType2).Convert(Wrapper.DesignedThickness, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();

		//WeldMyHkNtcsCheckData
		public string JoinedItemName => Wrapper.JoinedItemName;

		public double NormalStress => Wrapper.NormalStress;

		public double ShearStress => Wrapper.ShearStress;

		public double NormalStress2 => Wrapper.NormalStress2;

		public double ShearStress2 => Wrapper.ShearStress2;

		public double Length => Wrapper.Length;

		// PlateFatigueCheckData
		public string PlateName => Wrapper.PlateName;

		public double OriginId => Wrapper.OriginId;


	}

	/// <summary>
	/// Bolt fatigue results add only the load case text, two stresses and the assembly name to the
	/// base members.
	/// </summary>
	public class FatigueBoltCheckResDataVM : BaseCheckResDataVM<FatigueBoltCheckResDataWr>
	{
		public FatigueBoltCheckResDataVM(Unity.IUnityContainer container) : base(container)
		{

		}
		public string LoadCase => Wrapper.LoadCase;
		public double NormalStress => Wrapper.NormalStress;

		public double ShearStress => Wrapper.ShearStress;

		public string BoltAssemblyName => Wrapper.BoltAssemblyName;
	}

	/// <summary>
	/// The widest result view model: it passes the bolt wrapper's resistances, unity checks,
	/// interaction values and concrete failure data through one to one, with no calculation.
	/// </summary>
	public class BoltCheckResDataVM : BaseCheckResDataVM<BoltCheckResDataWr>
	{
		public BoltCheckResDataVM(Unity.IUnityContainer container) : base(container)
		{
			
		}

		public string BoltAssemblyName => Wrapper.BoltAssemblyName;

		public double BoltTensionResistance => Wrapper.BoltTensionResistance;

		public double BoltPunchingResistance => Wrapper.BoltPunchingResistance;

		public double BoltTensionForce => Wrapper.BoltTensionForce;
		/// <summary>
		/// Shear force is available both as this number and as the text BoltShearForceString; they
		/// come from separate wrapper members and are not derived from each other.
		/// </summary>
		public double BoltShearForce => Wrapper.BoltShearForce;

		public string BoltShearForceString => Wrapper.BoltShearForceString;
		public double ConeBreakoutResistance => Wrapper.ConeBreakoutResistance;

		public double PullOutResistance => Wrapper.PullOutResistance;

		public string LoadCase => Wrapper.LoadCase;

		public double UnityCheckTension => Wrapper.UnityCheckTension;

		public double UnityCheckTensionMax => Wrapper.UnityCheckTensionMax;

		public double UnityCheckShear => Wrapper.UnityCheckShear;

		public double UnityCheckShearMax => Wrapper.UnityCheckShearMax;

		public double InteractionTensionShear => Wrapper.InteractionTensionShear;

		public double InteractionTensionShearSteelAUS => Wrapper.InteractionTensionShearSteelAUS;

		public double InteractionTensionShearConcreteAUS => Wrapper.InteractionTensionShearConcreteAUS;

		public double InteractionTensionShearSteel => Wrapper.InteractionTensionShearSteel;

		public double InteractionTensionShearConcrete => Wrapper.InteractionTensionShearConcrete;

		public double InteractionTensionShearSteelConcrete => Wrapper.InteractionTensionShearSteelConcrete;

		public double InteractionTensionShearAnchor => Wrapper.InteractionTensionShearAnchor;

		public double InteractionAxialLoadBending => Wrapper.InteractionAxialLoadBending;

		/// <summary>
		/// Each boolean failure flag sits beside its own resistance value, and this code does not
		/// tie one to the other.
		/// </summary>
		public bool ConcreteEdgefailure => Wrapper.ConcreteEdgefailure;
		/// <summary>
		/// The view model spells this ConcreteEdgeFailureResistance while the wrapper member is
		/// ConcreteEdgefailureResistance; bindings must use the view-model spelling.
		/// </summary>
		public double ConcreteEdgeFailureResistance => Wrapper.ConcreteEdgefailureResistance;

		public bool ConcretePryOutfailure => Wrapper.ConcretePryOutfailure;
		public double ConcretePryOutfailureResistance => Wrapper.ConcretePryOutfailureResistance;

		public bool Detailing => Wrapper.Detailing;
		public string DetailingMsg => Wrapper.DetailingMsg;
		public double BoltShearResistanceAnchor => Wrapper.BoltShearResistanceAnchor;
		public double BoltShearResistanceAnchorLeverArm => Wrapper.BoltShearResistanceAnchorLeverArm;
		public double BoltShearResistance => Wrapper.BoltShearResistance;
		public double CompressionResistance => Wrapper.CompressionResistance;
		public double MomentResistance => Wrapper.MomentResistance;
		public double UnityCheckCompression => Wrapper.UnityCheckCompression;
		public double UnityCheckBending => Wrapper.UnityCheckBending;
		public double BoltMomentForce => Wrapper.BoltMomentForce;
		public double BoltBearingResistance => Wrapper.BoltBearingResistance;
		public double TearOutResistance => Wrapper.TearOutResistance;
		public double ConcretePullOutResistance => Wrapper.ConcretePullOutResistance;
		public double ConcreteShearBreakOutResistance => Wrapper.ConcreteShearBreakOutResistance;
		public double SlipResistanceCoeff => Wrapper.SlipResistanceCoeff;
		public double LinearInteraction => Wrapper.LinearInteraction;
		public double LinearInteractionConcrete => Wrapper.LinearInteractionConcrete;
		public BasePlateContactType BasePlateContactType => Wrapper.BasePlateContactType;
		public double BoltPreloadedForce => Wrapper.BoltPreloadedForce;
		/// <summary>
		/// Whether anchors can be checked is read from the wrapper, so this view model never
		/// decides on its own whether anchor values apply.
		/// </summary>
		public bool CanAnchorsBeChecked => Wrapper.CanAnchorsBeChecked;
		public double BearingResistance_Bolt => Wrapper.BearingResistance_Bolt;
		public double BearingResistance_ConParts => Wrapper.BearingResistance_ConParts;
	}

	public class BoltCheckResDataInfoVM : BaseCheckResDataVM<BoltCheckResDataInfoWr>
	{
		public BoltCheckResDataInfoVM(Unity.IUnityContainer container) : base(container)
		{

		}

		public double BoltTensionResistance => Wrapper.BoltTensionResistance;
		public double CompressionResistance => Wrapper.CompressionResistance;
		public double MomentResistance => Wrapper.MomentResistance;
		public double BoltPunchingResistance => Wrapper.BoltPunchingResistance;
		public double BoltShearResistance => Wrapper.BoltShearResistance;
		public double BoltShearResistanceAnchor => Wrapper.BoltShearResistanceAnchor;
		public double BoltShearResistanceTension => Wrapper.BoltShearResistanceTension;
		public double SlipResistanceCoeff => Wrapper.SlipResistanceCoeff;
		/// <summary>
		/// Named StandoffGap here but read from the wrapper's StandOffGap; bindings must use the
		/// view-model name.
		/// </summary>
		public double StandoffGap => Wrapper.StandOffGap;

		public double BoltPreloadedForce => Wrapper.BoltPreloadedForce;
	}


	/// <summary>
	/// Gathers the members of several kinds of weld check data, marked by the group comments below,
	/// into one view model; every group reads from the same WeldCheckResDataWr.
	/// </summary>
	public class WeldCheckResDataVM : BaseCheckResDataVM<WeldCheckResDataWr>
	{
		public WeldCheckResDataVM(Unity.IUnityContainer container) : base(container)
		{
		}

		public string JoinedItemName => Wrapper.JoinedItemName;

		//WeldTehCheckData
		public string DesignedThickness => new Report.HtmlReport.WeldThicknessConverter(Wrapper.WeldType2).Convert(Wrapper.DesignedThickness, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();
		/// <summary>
		/// LegSize goes through the same converter, WeldType2 and thread culture as
		/// DesignedThickness, so both texts are formatted the same way.
		/// </summary>
		public string LegSize => new Report.HtmlReport.WeldThicknessConverter(Wrapper.WeldType2).Convert(Wrapper.LegSize, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();
		public double Length => Wrapper.Length;
		public double LengthElem => Wrapper.LengthElem;
		public double LengthElemReduced => Wrapper.LengthElemReduced;
		public double MaxEquivalentStress => Wrapper.MaxEquivalentStress;
		public double EquivalentStressResistance => Wrapper.EquivalentStressResistance;
		public double SigmaPerpendicular => Wrapper.SigmaPerpendicular;
		public double Taux => Wrapper.Taux;
		public double Tauxwf => Wrapper.Tauxwf;
		public double Sigmawf => Wrapper.Sigmawf;
		public double Tauy => Wrapper.Tauy;
		public double SigmaPerpendicularResistance => Wrapper.SigmaPerpendicularResistance;
		public double UnityCheckStress => Wrapper.UnityCheckStress;
		public double UnityCheckWeld => Wrapper.UnityCheckWeld;
		public double UnityCheckBaseMetal => Wrapper.UnityCheckBaseMetal;

		//WeldEnCheckData
		public string LoadCase => Wrapper.LoadCase;
		public string MaterialName => Wrapper.MaterialName;

		// WeldItalyCheckData
		public double Rnd => Wrapper.Rnd;
		public double Fn => Wrapper.Fn;
		public double WeldLongitudinalForce => Wrapper.WeldLongitudinalForce;
		public double WeldTransversalForce => Wrapper.WeldTransversalForce;

		public double WeldLongitudinalResistance => Wrapper.WeldLongitudinalResistance;
		public double WeldTransverseResistance => Wrapper.WeldTransverseResistance;

		// WeldAusNzCheckData
		public double Fuw => Wrapper.Fuw;

		// WeldIranCheckData
		public IList<int> Items => Wrapper.Items;

		// WeldIndCheckData
		public double PlasticStrain => Wrapper.PlasticStrain;
		public bool PlasticRedistribution => Wrapper.PlasticRedistribution;
		public double PlasticCapacity => Wrapper.PlasticCapacity;

		// WeldHk check
		public bool Detailing => Wrapper.Detailing;
		/// <summary>
		/// Returns the wrapper's value unchanged; the property has the same name as its type.
		/// </summary>
		public WeldCheckMethodHK WeldCheckMethodHK => Wrapper.WeldCheckMethodHK;
	}

	/// <summary>
	/// Adds the weld info wrapper's resistance values, BetaW and the item name to the common base
	/// members.
	/// </summary>
	public class WeldCheckResDataInfoVM : BaseCheckResDataVM<WeldCheckResDataInfoWr>
	{
		public WeldCheckResDataInfoVM(Unity.IUnityContainer container) : base(container)
		{
		}
		public double EquivalentStressResistance => Wrapper.EquivalentStressResistance;
		public double SigmaPerpendicularResistance => Wrapper.SigmaPerpendicularResistance;
		public double BetaW => Wrapper.BetaW;
		public string ItemName => Wrapper.ItemName;
	}
	#endregion ViewModels


}
