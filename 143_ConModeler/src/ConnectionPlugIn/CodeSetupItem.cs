using CI.Common;
using CI.StructuralElements;
using ConModeler.Common;
using ConModeler.Properties;
using SyneLin;
using SyneLin.Common;
using SyneLin.OpenModel;
using SyneLin.WsBase;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using PrideZa.ConnectionBasicTypes.Data;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using SM = CI.StructuralElements;
using WS = SyneLin.OpenModel;
using ConeBreakoutCheckType = PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Abstract base for one settings item. Subclasses supply the abstract members at the end, and
	/// this class holds the helpers for the ids that every item shares.
	/// </summary>
	public abstract class CodeSetupItem : WsLibItem
	{
		/// <summary>
		/// Static, so one value is shared by every instance. When false, MyValidateCommon hides the
		/// WeldEvaluation field. ToSMCommon only ever sets it to true, and only UpdateVersion19
		/// sets it back to false.
		/// </summary>
		private static bool weldsVisible = false;

		#region Items

		/// <summary>
		/// The numbers, not the names, are the keys used by LibItemDefine and LibItemData. An
		/// existing entry is found only while its member keeps its number, so new settings take new
		/// numbers rather than reusing or shifting old ones.
		/// </summary>
		public enum CodeSetupId
		{
			MainGroup = 100,
			MeshMinSize = 101,
			MeshMaxSize = 102,
			MeshNumElements = 103,
			LimitsGroup = 104,
			PlasticStrain = 105,
			WarnCheckLevel = 106,
			TubeGroup = 107,
			TubeCylindricalDivision = 108,
			TubeRectDivision = 109,
			StopAtLimitStrain = 110,
			AnchorLengthForStiffness = 111,
			NumberIterations = 112,
			Mdiv = 113,
			WeldsGroup = 114,
			WeldEvaluation = 115,
			AddBoreHoles = 116,
			PointRefinement = 117,
			PlateThicknessWeldCoeff = 118,
			PlateThicknessBoltCoeff = 119,
			MemberLengthRatio = 120,
			BoltTensionLimitDecreased = 121,
			ShearGapElement = 122,
			BoltStiffnessCoefficientAxial = 123,
			BoltStiffnessCoefficientShear = 124,
			AnalysisParamGroup = 125,
			StiffCoeffAlternative = 126,
			StiffCoeffC1 = 127,
			StiffCoeffC2 = 128,
			ShearGapSize = 129,
			CheckGroup = 130,
			CheckDetailing = 131,
			StiffnessEvaluation = 132,
			StiffnessFrameBraced = 133,
			DistanceDiameterBetween = 134,
			DistanceDiameterEdge = 135,
			GeneralDiagram = 136,
			Kt = 137,
			Flt = 138,
			Ktn = 139,
			Ks = 140,
			Fls = 141,
			Ksn = 142,
			ApplyGeneralDiagram = 143,
			ApplyConeBreakoutCheck = 144,
			BucklingAnalysis = 145,
			ApplyBearingCheck = 146,
			ApplyPlasticWeldElements = 147,
			ApplyBetapInfluence = 148,
			WeldKcoeff = 149,
			BearingAngle = 150,
			DecreasingFtrd = 151,
			DeformationCapacity = 152,
			WeldEccFactor = 153,
			DebugGroup = 154,
			ApplyBoltInteraction = 155,
			WeldEpsFactor = 156,
			WarPlasticStrain = 157,
			OptimalCheckLevel = 158,
			FactorPreloadBolt = 159,
			gammaM3 = 160,
			FrictionCoefficientPbolt = 161,
			WeldRefFactor = 162,
			ExtensionLengthRationOpenSections = 163,
			ExtensionLengthRationCloseSections = 164,
			MeshNumElementsRhs = 165,
			BaseMetalCapacity = 166,
			AlphaCC = 167,
			CrackedConcrete = 168,
			DistanceDiameterBetweenBP = 169,
			RigidBP = 170,
			PreloadedBoltsLoadTypeSNIP = 171,
			WeldingTypeSNIP = 172,
			LimitDeformation = 173,
			LimitDeformationCheck = 174,
			FrictionJointServiceFactorSNIP = 175,
			AnalysisGNL = 176,
			WeldLoadTypeCHN = 177,
			ReinforcedConcretePad = 178,
			BoltToEdgeDistParToLoad = 179,
			BoltToEdgeDistPerpToLoadBearing = 180,
			BoltToEdgeDistPerpToLoadPreloaded = 181,
			CrtCompCheckIS = 182,
			BoltMaxGripLength = 183,
			WeldCheckMethodHK = 184,
			gammaM = 185,
			/// <summary>
			/// The record under this id may hold a bool. ConvertConeBreakoutCheckType replaces such
			/// a record with an enum record, mapping true to Both and false to None.
			/// </summary>
			ConeBreakoutCheckType = 186,
			coeffPryOutK = 187,
			gammaBt = 188,
			gammaNp = 189,
			gammaNc = 190,
			gammaVcp = 191,
			gammaVc = 192,
			AnchorsLoadTypeSNIP = 193,
			FatigueSectionOffset = 194,
			Multiply = 195,
			Nep = 196,
		}

		/// <summary>
		/// Choices offered for the WeldEvaluation field, each pairing a value with its caption.
		/// MaxForceBrace and ForceInDirection are not offered; UpdateVersion and UpdateVersion13
		/// rewrite stored values of those two into choices that are listed.
		/// </summary>
		protected static EnumRec<WeldEvaluation>[] WeldEvaluationMethod = new EnumRec<WeldEvaluation>[]
		{
			new EnumRec<WeldEvaluation>(WeldEvaluation.MaxForceElement, Resources.MaxForceElement),
			new EnumRec<WeldEvaluation>(WeldEvaluation.ForceResultant, Resources.ForceResultant),
			new EnumRec<WeldEvaluation>(WeldEvaluation.ApplyPlasticWeldElements, Resources.ApplyPlasticWeldElements)
		};

		/// <summary>
		/// Choices offered for the cone breakout field. Both is the default in CreateCommonDefine,
		/// and it is also the fallback in ToIOMCommon for any value not matched there.
		/// </summary>
		protected static EnumRec<ConeBreakoutCheckType>[] ConeBreakoutCheckTypeMethod = new EnumRec<ConeBreakoutCheckType>[]
				{
						new EnumRec< ConeBreakoutCheckType>(ConeBreakoutCheckType.Both, Resources.ConeBreakoutCheckTypeBoth),
						new EnumRec< ConeBreakoutCheckType>(ConeBreakoutCheckType.Tension, Resources.ConeBreakoutCheckTypeTension),
						new EnumRec< ConeBreakoutCheckType>(ConeBreakoutCheckType.Shear, Resources.ConeBreakoutCheckTypeShear),
						new EnumRec< ConeBreakoutCheckType>(ConeBreakoutCheckType.None, Resources.ConeBreakoutCheckTypeNone),
				};

		#endregion Items

		#region Constructors

		/// <summary>
		/// Passes the optional units provider, which may be null, straight to the base class.
		/// </summary>
		public CodeSetupItem(IUnitsProvider units = null) : base(units)
		{
		}

		#endregion Constructors

		#region Methods

		#region Common methods

		/// <summary>
		/// The definition's entries come entirely from the subclass's CreateMyDefine. Nothing is
		/// added here before or after that call.
		/// </summary>
		public override LibItemDefine CreateDefine()
		{
			LibItemDefine def = LibItemDefine.Empty;

			CreateMyDefine(def);
			return def;
		}

		/// <summary>
		/// UnVisibility is created before MyValidate runs, so that MyValidateCommon can assign into
		/// it by id. Result is whatever bool MyValidate returns.
		/// </summary>
		public override ValidateResult Validate(bool initial, LibItemData data)
		{
			ValidateResult ret = new ValidateResult();
			ret.UnVisibility = new Dictionary<int, bool?>();

			ret.Result = MyValidate(initial, data, ret);
			return ret;
		}

		/// <summary>
		/// Adds the mesh and debug settings under two groups, MainGroup and DebugGroup. Literals
		/// such as 2.0f are float and widen to double; 2.0, 1.25, 4.0, 0.5 and 1.0 all widen
		/// exactly. The defaults sit inside the ranges MyValidateCommonValues enforces: for
		/// example, MemberLengthRatio 2.0 is within 0.5–10, Mdiv 3 within 2–10, PointRefinement 2
		/// within 1–10, Multiply 4 within 0.5–10 and Nep 6 within 3–30.
		/// </summary>
		public void CreateCommonDefineModel(LibItemDefine def)
		{
			def.AddGroupe((int)CodeSetupId.MainGroup, Resources.MeshParam, string.Empty);

			// MyValidateCommon always hides this field, yet MyValidateCommonValues still
			// range-checks its value.
			def.AddDouble((int)CodeSetupId.MemberLengthRatio, Resources.MemberLengthRatio, Resources.MemberLengthRatioTT, 2.0f, TypeUnit.zDimensionLessB);
			def.AddDouble((int)CodeSetupId.ExtensionLengthRationOpenSections, Resources.MemberLengthRatioOpen, Resources.MemberLengthRatioTT, 1.25f, TypeUnit.zDimensionLessB);
			def.AddDouble((int)CodeSetupId.ExtensionLengthRationCloseSections, Resources.MemberLengthRatioClose, Resources.MemberLengthRatioTT, 1.25f, TypeUnit.zDimensionLessB);

			def.AddInt((int)CodeSetupId.TubeCylindricalDivision, Resources.TubeCircDivisionCaption, Resources.TubeCircDivisionCaptionTT, 64);
			def.AddInt((int)CodeSetupId.TubeRectDivision, Resources.TubeRectDivisionCaption, Resources.TubeRectDivisionCaptionTT, 3);

			def.AddInt((int)CodeSetupId.MeshNumElements, Resources.NumElement, Resources.NumElementTT, 8);
			def.AddInt((int)CodeSetupId.MeshNumElementsRhs, Resources.NumElementRhs, Resources.NumElementRhsTT, 16);
			def.AddInt((int)CodeSetupId.NumberIterations, Resources.NumberIterations, Resources.NumberIterationsTT, 25);
			def.AddInt((int)CodeSetupId.Mdiv, Resources.Mdiv, Resources.MdivTT, 3);

			def.AddDouble((int)CodeSetupId.MeshMinSize, Resources.MinSize, Resources.MinSizeTT, 0.01, TypeUnit.zLength);
			def.AddDouble((int)CodeSetupId.MeshMaxSize, Resources.MaxSize, Resources.MaxSizeTT, 0.05, TypeUnit.zLength);
			// Shown only in advanced-user mode, because MyValidateCommon hides it first and then
			// reveals it for that mode.
			def.AddDouble((int)CodeSetupId.Multiply, Resources.Multiply, Resources.MultiplyTT, 4.0f, TypeUnit.ePercent);
			def.AddInt((int)CodeSetupId.Nep, Resources.Nep, Resources.Nep, 6);

			def.AddGroupe((int)CodeSetupId.DebugGroup, "Debug", string.Empty);

			def.AddBool((int)CodeSetupId.AddBoreHoles, Resources.AddBoreHoles, Resources.AddBoreHolesTT, true);
			// The default of 1 sits exactly on the lower bound of the inclusive 1–5 range in
			// MyValidateCommonValues, so it passes.
			def.AddDouble((int)CodeSetupId.ShearGapSize, Resources.ShearGapSize, Resources.ShearGapSize, 1.0f, TypeUnit.zDimensionLessB);
			def.AddDouble((int)CodeSetupId.PointRefinement, Resources.PointRefinement, Resources.PointRefinementTT, 2.0f, TypeUnit.zDimensionLessB);
			def.AddDouble((int)CodeSetupId.PlateThicknessBoltCoeff, Resources.PlateThicknessBoltCoeff, Resources.PlateThicknessBoltCoeffTT, 0.5f, TypeUnit.zDimensionLessB);
			def.AddDouble((int)CodeSetupId.PlateThicknessWeldCoeff, Resources.PlateThicknessWeldCoeff, Resources.PlateThicknessWeldCoeffTT, 0.5f, TypeUnit.zDimensionLessB);
			def.AddDouble((int)CodeSetupId.WeldEccFactor, Resources.WeldEccFactor, Resources.WeldEccFactorTT, 0, TypeUnit.zDimensionLessB);

			// This field and WeldRefFactor below use literal English captions, not resources.
			// MyValidateCommon hides both.
			def.AddDouble((int)CodeSetupId.WeldEpsFactor, "Weld strain", "Weld plastic strain", 0.08, TypeUnit.ePlasticStrain);
			def.AddDouble((int)CodeSetupId.WeldRefFactor, "Weld refinement factor", "Weld mesh refinement factor", 1f, TypeUnit.ePlasticStrain);
		}

		/// <summary>
		/// Adds the analysis and checking settings and the stiffness-diagram group. Four virtual
		/// hooks supply the CheckDetailing tooltip and default and the friction caption and
		/// default. A subclass's overrides of those hooks therefore run while the definition is
		/// being built.
		/// </summary>
		public void CreateCommonDefine(LibItemDefine def)
		{
			def.AddGroupe((int)CodeSetupId.AnalysisParamGroup, Resources.AnalysisParamGroup, string.Empty);

			def.AddBool((int)CodeSetupId.StopAtLimitStrain, Resources.StopAtLimitStrain, Resources.StopAtLimitStrainTT, false);
			def.AddBool((int)CodeSetupId.AnalysisGNL, Resources.AnalysisGNL, Resources.AnalysisGNLTT, true);
			// The default here, ApplyPlasticWeldElements, is also the value that leaves
			// weldsVisible unchanged in ToSMCommon and UpdateVersion19.
			def.AddEnum((int)CodeSetupId.WeldEvaluation, Resources.WeldStressEvaluation, Resources.WeldStressEvaluationTT, WeldEvaluation.ApplyPlasticWeldElements, WeldEvaluationMethod);
			def.AddBool((int)CodeSetupId.BucklingAnalysis, Resources.BucklingAnalysis, Resources.BucklingAnalysis, false);

			def.AddBool((int)CodeSetupId.CheckDetailing, Resources.CheckDetailing, CheckDetailingToolTip(), CheckDetailingDefault());
			def.AddEnum((int)CodeSetupId.ConeBreakoutCheckType, Resources.ConeBreakoutResistanceCheck, Resources.ConeBreakoutResistanceTT, ConeBreakoutCheckType.Both, ConeBreakoutCheckTypeMethod);

			def.AddBool((int)CodeSetupId.ApplyBoltInteraction, Resources.ApplyBoltInteraction, Resources.ApplyBoltInteractionTT, false);

			def.AddBool((int)CodeSetupId.LimitDeformationCheck, Resources.LimitDeformationCheck, Resources.LimitDeformationCheckTT, false);

			def.AddDouble((int)CodeSetupId.FactorPreloadBolt, Resources.FactorPreloadBolt, Resources.FactorPreloadBoltTT, 0.7, TypeUnit.ePercent);

			def.AddBool((int)CodeSetupId.RigidBP, "Rigid bp", string.Empty, false);

			// The default comes from the virtual hook, which returns 0.3 in this class.
			// FrictionCoefficientPbolt(LibItemData) returns the literal 0.3 when the id is absent,
			// whatever the hook returns.
			double defaultValue = FrictionCoefficientPboltDefault();
			string friction = FrictionStringBolt();
			def.AddDouble((int)CodeSetupId.FrictionCoefficientPbolt, friction, Resources.FrictionCoefficientPboltTT, defaultValue, TypeUnit.ePercent);

			def.AddBool((int)CodeSetupId.BaseMetalCapacity, Resources.BaseMetalCapacity, Resources.BaseMetalCapacity, false);

			def.AddDouble((int)CodeSetupId.BoltStiffnessCoefficientAxial, Resources.BoltStiffnessCoefficientAxial, Resources.BoltStiffnessCoefficientAxial, 1, TypeUnit.zDimensionLessB);
			def.AddDouble((int)CodeSetupId.BoltStiffnessCoefficientShear, Resources.BoltStiffnessCoefficientShear, Resources.BoltStiffnessCoefficientShear, 1, TypeUnit.zDimensionLessB);
			def.AddBool((int)CodeSetupId.BoltTensionLimitDecreased, Resources.BoltTensionLimitDecreased, Resources.BoltTensionLimitDecreased, false);

			def.AddBool((int)CodeSetupId.StiffCoeffAlternative, "Evaluate stiffness diagram using C1 C2", "Evaluate stiffness diagram using C1 C2", false);
			def.AddDouble((int)CodeSetupId.StiffCoeffC1, "C1", "C1", 0.03, TypeUnit.zDimensionLessB);
			def.AddDouble((int)CodeSetupId.StiffCoeffC2, "C2", "C2", 8.0f, TypeUnit.zDimensionLessB);

			def.AddBool((int)CodeSetupId.ShearGapElement, Resources.ShearGapElement, Resources.ShearGapElementTT, true);

			def.AddBool((int)CodeSetupId.DeformationCapacity, Resources.DeformationCapacity, Resources.DeformationCapacity, false);

			def.AddBool((int)CodeSetupId.StiffnessEvaluation, Resources.StiffnessEvaluation, Resources.StiffnessEvaluationTT, false);

			def.AddDouble((int)CodeSetupId.WeldKcoeff, Resources.WeldKcoeff, Resources.WeldKcoeffTT, 0.99, TypeUnit.zDimensionLessB);

			// Derived defaults: kt = 2.1e11 * 0.0005 / 0.1 = 1.05e9, and ks takes the same value.
			// Flt and Fls both use g = 4e8, and ktn and ksn are both 0.001. Each default lies
			// inside its range in MyValidateCommonValues: 1.05e9 is within 1000–1e15, 4e8 within
			// 1e5–1e9, and 0.001 within 1e-6–1.
			double d = 0.0005;
			double g = 0.4e9;
			double kt = 2.1e11 * d / 0.1;
			double ks = kt;
			double f = g;
			double ktn = 0.001;
			double ksn = 0.001;

			// MyValidateCommon hides this group and every entry added after it here.
			def.AddGroupe((int)CodeSetupId.GeneralDiagram, Resources.GeneralDiagram, string.Empty);

			def.AddBool((int)CodeSetupId.ApplyGeneralDiagram, Resources.ApplyGeneralDiagram, Resources.ApplyGeneralDiagramTT, false);
			def.AddDouble((int)CodeSetupId.Kt, Resources.Kt, Resources.KtTT, kt, TypeUnit.eStiffness);
			def.AddDouble((int)CodeSetupId.Flt, Resources.Flt, Resources.FltTT, f, TypeUnit.eStress);
			def.AddDouble((int)CodeSetupId.Ktn, Resources.Ktn, Resources.KtnTT, ktn, TypeUnit.zDimensionLessB);

			def.AddDouble((int)CodeSetupId.Ks, Resources.Ks, Resources.KsTT, ks, TypeUnit.eStiffness);
			def.AddDouble((int)CodeSetupId.Fls, Resources.Fls, Resources.FlsTT, f, TypeUnit.eStress);
			def.AddDouble((int)CodeSetupId.Ksn, Resources.Ksn, Resources.KsnTT, ksn, TypeUnit.zDimensionLessB);
		}

		/// <summary>
		/// Hook for the CheckDetailing tooltip. CreateCommonDefine calls it while building the
		/// definition.
		/// </summary>
		protected virtual string CheckDetailingToolTip()
		{
			return Resources.CheckDetailingTT;
		}

		/// <summary>
		/// Hook for the CheckDetailing default, which is false unless a subclass overrides it.
		/// </summary>
		protected virtual bool CheckDetailingDefault()
		{
			return false;
		}

		/// <summary>
		/// Hook for the caption of the FrictionCoefficientPbolt field.
		/// </summary>
		protected virtual string FrictionStringBolt()
		{
			return Resources.FrictionCoefficientPbolt;
		}

		/// <summary>
		/// Hook for the default of the FrictionCoefficientPbolt field in the definition.
		/// </summary>
		protected virtual double FrictionCoefficientPboltDefault()
		{
			return 0.3;
		}

		/// <summary>
		/// Reads IsAdvanced from AdvancedSingleton.Self() afresh on each call, so the result
		/// follows later changes to that flag.
		/// </summary>
		public bool AdvancedSettings()
		{
			return AdvancedSingleton.Self().IsAdvanced;
		}

		/// <summary>
		/// A true entry in UnVisibility hides a field, and ids never assigned stay out of the map.
		/// Every assignment here is unconditional, except two: Multiply is reset to false in
		/// advanced-user mode, and WeldEvaluation follows weldsVisible. Hiding a field does not
		/// exempt it from MyValidateCommonValues.
		/// </summary>
		public void MyValidateCommon(bool initialize, LibItemData data, ValidateResult ret)
		{
			ret.UnVisibility[(int)CodeSetupId.WeldKcoeff] = true;
			ret.UnVisibility[(int)CodeSetupId.StiffCoeffAlternative] = true;
			ret.UnVisibility[(int)CodeSetupId.StiffCoeffC1] = true;
			ret.UnVisibility[(int)CodeSetupId.StiffCoeffC2] = true;
			ret.UnVisibility[(int)CodeSetupId.BoltTensionLimitDecreased] = true;
			ret.UnVisibility[(int)CodeSetupId.BoltStiffnessCoefficientAxial] = true;
			ret.UnVisibility[(int)CodeSetupId.BoltStiffnessCoefficientShear] = true;
			ret.UnVisibility[(int)CodeSetupId.ShearGapSize] = true;
			ret.UnVisibility[(int)CodeSetupId.DeformationCapacity] = true;
			ret.UnVisibility[(int)CodeSetupId.ShearGapElement] = true;
			ret.UnVisibility[(int)CodeSetupId.PlateThicknessBoltCoeff] = true;
			ret.UnVisibility[(int)CodeSetupId.PlateThicknessWeldCoeff] = true;
			ret.UnVisibility[(int)CodeSetupId.DebugGroup] = true;
			ret.UnVisibility[(int)CodeSetupId.WeldEccFactor] = true;
			ret.UnVisibility[(int)CodeSetupId.AddBoreHoles] = true;
			ret.UnVisibility[(int)CodeSetupId.PointRefinement] = true;
			ret.UnVisibility[(int)CodeSetupId.WeldEpsFactor] = true;
			ret.UnVisibility[(int)CodeSetupId.BucklingAnalysis] = true;
			ret.UnVisibility[(int)CodeSetupId.WeldRefFactor] = true;
			ret.UnVisibility[(int)CodeSetupId.RigidBP] = true;
			ret.UnVisibility[(int)CodeSetupId.Multiply] = true;

			// Must come after the unconditional hide of Multiply above, because a later assignment
			// to the same key wins.
			if (SharedAppData.IsAppUserMode(AppUserModeType.AdvancedUser))
			{
				ret.UnVisibility[(int)CodeSetupId.Multiply] = false;
			}
			ret.UnVisibility[(int)CodeSetupId.GeneralDiagram] = true;
			ret.UnVisibility[(int)CodeSetupId.ApplyGeneralDiagram] = true;
			ret.UnVisibility[(int)CodeSetupId.GeneralDiagram] = true;

			ret.UnVisibility[(int)CodeSetupId.Kt] = true;
			ret.UnVisibility[(int)CodeSetupId.Flt] = true;
			ret.UnVisibility[(int)CodeSetupId.Ktn] = true;

			ret.UnVisibility[(int)CodeSetupId.Ks] = true;
			ret.UnVisibility[(int)CodeSetupId.Fls] = true;
			ret.UnVisibility[(int)CodeSetupId.Ksn] = true;

			ret.UnVisibility[(int)CodeSetupId.MemberLengthRatio] = true;
			// Uses whatever state ToSMCommon or UpdateVersion19 last left in the static field,
			// from any instance. If neither has run, the field stays hidden.
			ret.UnVisibility[(int)CodeSetupId.WeldEvaluation] = !weldsVisible;
		}

		/// <summary>
		/// Each check throws an Exception with a formatted message, so validation stops at the
		/// first failure and ret is never changed. Integer reads widen to double for the checks.
		/// Values of hidden fields are checked too, so an out-of-range hidden value still blocks
		/// validation.
		/// </summary>
		public void MyValidateCommonValues(bool initialize, LibItemData data, ValidateResult ret)
		{
			// Only negative values fail, so zero passes: a MeshMinSize of 0 is accepted.
			ValidatePositive(data.ReadDouble((int)CodeSetupId.MeshMinSize), Resources.MinSize);
			ValidatePositive(data.ReadDouble((int)CodeSetupId.MeshMaxSize), Resources.MaxSize);
			ValidatePositive(data.ReadInt((int)CodeSetupId.MeshNumElements), Resources.NumElement);
			ValidatePositive(data.ReadInt((int)CodeSetupId.MeshNumElementsRhs), Resources.NumElementRhs);
			ValidatePositive(data.ReadInt((int)CodeSetupId.TubeCylindricalDivision), Resources.TubeCircDivisionCaption);
			ValidatePositive(data.ReadInt((int)CodeSetupId.TubeRectDivision), Resources.TubeRectDivisionCaption);

			// Bounds are inclusive: for Mdiv, 2 and 10 pass while 1 and 11 throw. No converter is
			// passed, so the message shows the raw numbers.
			this.ValidateInterval(data.ReadInt((int)CodeSetupId.AnchorLengthForStiffness), 1, 20, Resources.AnchorLenStiff);
			this.ValidateInterval(data.ReadInt((int)CodeSetupId.Mdiv), 2, 10, Resources.Mdiv);

			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.PointRefinement), 1, 10, Resources.PointRefinement);
			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.PlateThicknessBoltCoeff), 0, 1, Resources.PlateThicknessBoltCoeff);
			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.PlateThicknessWeldCoeff), 0, 1, Resources.PlateThicknessWeldCoeff);
			// All three length ratios report their errors under the MemberLengthRatio caption, so
			// the message does not tell them apart.
			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.MemberLengthRatio), 0.5, 10, Resources.MemberLengthRatio);
			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.ExtensionLengthRationCloseSections), 0.5, 10, Resources.MemberLengthRatio);
			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.ExtensionLengthRationOpenSections), 0.5, 10, Resources.MemberLengthRatio);
			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.BoltStiffnessCoefficientAxial), 0.01, 5, Resources.BoltStiffnessCoefficientAxial);
			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.BoltStiffnessCoefficientShear), 0.01, 5, Resources.BoltStiffnessCoefficientShear);
			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.ShearGapSize), 1, 5, Resources.ShearGapSize);

			// These two checks use the tooltip resources as the name in the error message.
			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.Ktn), 0.000001, 1, Resources.KtnTT);
			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.Ksn), 0.000001, 1, Resources.KsnTT);
			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.Kt), 1000, 1e15, Resources.Kt);
			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.Ks), 1000, 1e15, Resources.Ks);
			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.Flt), 100000, 1e9, Resources.Flt);
			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.Fls), 100000, 1e9, Resources.Fls);

			this.ValidateInterval(data.ReadDouble((int)CodeSetupId.Multiply), 0.5, 10, Resources.Multiply);

			this.ValidateInterval(data.ReadInt((int)CodeSetupId.Nep), 3, 30, Resources.Nep);
		}

		#endregion Common methods

		/// <summary>
		/// Returns true only when the CiId.pccAdvancedUser entry exists in
		/// CI.Common.DE.Instance.Data, is non-null, and unboxes to a uint above zero. The cast is
		/// an unboxing, so the stored object must be a boxed uint; any other boxed type makes the
		/// cast throw InvalidCastException.
		/// </summary>
		protected bool AdvancedModuleAvailable()
		{
			object obj;
			if (CI.Common.DE.Instance.Data.TryGetValue((int)CI.Common.CiId.pccAdvancedUser, out obj)
				&& obj != null && (uint)obj > 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Formats a number through the converter as a string, using the CurrentCulture of the WPF
		/// dispatcher's thread. It reads Application.Current, so it needs a running WPF
		/// Application.
		/// </summary>
		private static string UnitConvert(double value, IValueConverter unitConverter)
		{
			return
					unitConverter.Convert(value, typeof(string), null, Application.Current.Dispatcher.Thread.CurrentCulture).ToString();

		}

		/// <summary>
		/// Passes when low &lt;= value &lt;= up. On failure, and when a converter is given, both
		/// bounds are shown through UnitConvert so the message uses display units; otherwise the
		/// message shows the raw bounds.
		/// </summary>
		protected void ValidateInterval(double value, double low, double up, string name, IValueConverter unitConverter = null)
		{

			if (value < low || up < value)
			{
				if (unitConverter != null)
				{
					var vlow = UnitConvert(low, unitConverter);
					var vup = UnitConvert(up, unitConverter);
					throw new Exception(string.Format(Resources.OutRange, name, vlow, vup));
				}

				throw new Exception(string.Format(Resources.OutRange, name, low, up));
			}
		}

		/// <summary>
		/// Zero is accepted; only a value below zero throws.
		/// </summary>
		protected void ValidatePositive(double value, string name)
		{
			if (value < 0)
			{
				throw new Exception(string.Format(Resources.NegativeValue, name));
			}
		}

		/// <summary>
		/// Writes the listed ids from the WS ConnectionSetup unconditionally, replacing any values
		/// already in libData. Ids not listed here keep whatever libData already held.
		/// </summary>
		public void FromIOMCommon(WS.ConnectionSetup codeSetup, LibItemData libData)
		{
			libData.WriteDouble((int)CodeSetupId.MeshMinSize, codeSetup.MinSize);
			libData.WriteDouble((int)CodeSetupId.MeshMaxSize, codeSetup.MaxSize);
			libData.WriteInt((int)CodeSetupId.MeshNumElements, codeSetup.NumElement);
			libData.WriteInt((int)CodeSetupId.MeshNumElementsRhs, codeSetup.NumElementRhs);
			libData.WriteDouble((int)CodeSetupId.PlasticStrain, codeSetup.LimitPlasticStrain);
			libData.WriteDouble((int)CodeSetupId.LimitDeformation, codeSetup.LimitDeformation);
			libData.WriteBool((int)CodeSetupId.LimitDeformationCheck, codeSetup.LimitDeformationCheck);
			libData.WriteDouble((int)CodeSetupId.WarPlasticStrain, codeSetup.WarnPlasticStrain);
			libData.WriteDouble((int)CodeSetupId.WarnCheckLevel, codeSetup.WarnCheckLevel);
			libData.WriteDouble((int)CodeSetupId.OptimalCheckLevel, codeSetup.OptimalCheckLevel);
			libData.WriteBool((int)CodeSetupId.StopAtLimitStrain, codeSetup.StopAtLimitStrain);
			libData.WriteInt((int)CodeSetupId.AnchorLengthForStiffness, codeSetup.AnchorLengthForStiffness);
			libData.WriteEnum((int)CodeSetupId.WeldEvaluation, codeSetup.WeldEvaluationData);
			libData.WriteBool((int)CodeSetupId.AnalysisGNL, codeSetup.AnalysisGNL);
			libData.WriteInt((int)CodeSetupId.TubeCylindricalDivision, codeSetup.DivisionOfSurfaceOfCHS);
			libData.WriteInt((int)CodeSetupId.TubeRectDivision, codeSetup.DivisionOfArcsOfRHS);
			libData.WriteInt((int)CodeSetupId.NumberIterations, codeSetup.NumberIterations);
			libData.WriteInt((int)CodeSetupId.Mdiv, codeSetup.Mdiv);
			libData.WriteDouble((int)CodeSetupId.MemberLengthRatio, codeSetup.MemberLengthRatio);
			libData.WriteDouble((int)CodeSetupId.FactorPreloadBolt, codeSetup.FactorPreloadBolt);
			libData.WriteBool((int)CodeSetupId.RigidBP, codeSetup.RigidBP);
			libData.WriteDouble((int)CodeSetupId.ExtensionLengthRationCloseSections, codeSetup.ExtensionLengthRationCloseSections);
		}

		/// <summary>
		/// The first three ids are read unconditionally. Every later id is read only if present, so
		/// a libData lacking an id leaves the WS setup's own value in place. Enum values are
		/// translated by name between the local and WS enum types.
		/// </summary>
		public void ToIOMCommon(WS.ConnectionSetup connectionSetup, LibItemData libData)
		{
			connectionSetup.MinSize = libData.ReadDouble((int)CodeSetupId.MeshMinSize);
			connectionSetup.MaxSize = libData.ReadDouble((int)CodeSetupId.MeshMaxSize);
			connectionSetup.NumElement = libData.ReadInt((int)CodeSetupId.MeshNumElements);
			if (libData.ContainsId((int)CodeSetupId.MeshNumElementsRhs))
			{
				connectionSetup.NumElementRhs = libData.ReadInt((int)CodeSetupId.MeshNumElementsRhs);
			}

			if (libData.ContainsId((int)CodeSetupId.PlasticStrain))
			{
				connectionSetup.LimitPlasticStrain = libData.ReadDouble((int)CodeSetupId.PlasticStrain);
			}

			if (libData.ContainsId((int)CodeSetupId.WarPlasticStrain))
			{
				connectionSetup.WarnPlasticStrain = libData.ReadDouble((int)CodeSetupId.WarPlasticStrain);
			}

			if (libData.ContainsId((int)CodeSetupId.StopAtLimitStrain))
			{
				connectionSetup.StopAtLimitStrain = libData.ReadBool((int)CodeSetupId.StopAtLimitStrain);
			}

			if (libData.ContainsId((int)CodeSetupId.LimitDeformation))
			{
				connectionSetup.LimitDeformation = libData.ReadDouble((int)CodeSetupId.LimitDeformation);
			}

			if (libData.ContainsId((int)CodeSetupId.LimitDeformationCheck))
			{
				connectionSetup.LimitDeformationCheck = libData.ReadBool((int)CodeSetupId.LimitDeformationCheck);
			}

			if (libData.ContainsId((int)CodeSetupId.WarnCheckLevel))
			{
				connectionSetup.WarnCheckLevel = libData.ReadDouble((int)CodeSetupId.WarnCheckLevel);
			}

			if (libData.ContainsId((int)CodeSetupId.OptimalCheckLevel))
			{
				connectionSetup.OptimalCheckLevel = libData.ReadDouble((int)CodeSetupId.OptimalCheckLevel);
			}

			if (libData.ContainsId((int)CodeSetupId.TubeCylindricalDivision))
			{
				connectionSetup.DivisionOfSurfaceOfCHS = libData.ReadInt((int)CodeSetupId.TubeCylindricalDivision);
			}

			if (libData.ContainsId((int)CodeSetupId.TubeRectDivision))
			{
				connectionSetup.DivisionOfArcsOfRHS = libData.ReadInt((int)CodeSetupId.TubeRectDivision);
			}

			if (libData.ContainsId((int)CodeSetupId.AnchorLengthForStiffness))
			{
				connectionSetup.AnchorLengthForStiffness = libData.ReadInt((int)CodeSetupId.AnchorLengthForStiffness);
			}

			if (libData.ContainsId((int)CodeSetupId.NumberIterations))
			{
				connectionSetup.NumberIterations = libData.ReadInt((int)CodeSetupId.NumberIterations);
			}

			if (libData.ContainsId((int)CodeSetupId.Mdiv))
			{
				connectionSetup.Mdiv = libData.ReadInt((int)CodeSetupId.Mdiv);
			}

			if (libData.ContainsId((int)CodeSetupId.WeldEvaluation))
			{
				// Any value without a case here, such as MaxForceBrace or ForceInDirection,
				// becomes ApplyPlasticWeldElements. Running UpdateVersion and UpdateVersion13
				// first maps those two to other values instead.
				switch (libData.ReadEnum<WeldEvaluation>((int)CodeSetupId.WeldEvaluation))
				{
					case WeldEvaluation.ApplyPlasticWeldElements:
						connectionSetup.WeldEvaluationData = WS.WeldEvaluation.ApplyPlasticWeldElements;
						break;
					case WeldEvaluation.ForceResultant:
						connectionSetup.WeldEvaluationData = WS.WeldEvaluation.ForceResultant;
						break;
					case WeldEvaluation.MaxForceElement:
						connectionSetup.WeldEvaluationData = WS.WeldEvaluation.MaxForceElement;
						break;
					default:
						connectionSetup.WeldEvaluationData = WS.WeldEvaluation.ApplyPlasticWeldElements;
						break;
				}
			}

			if (libData.ContainsId((int)CodeSetupId.ConeBreakoutCheckType))
			{
				// ConvertConeBreakoutCheckType is what turns a bool record under this id into the
				// enum form read here. Any unmatched value falls back to Both.
				switch (libData.ReadEnum<ConeBreakoutCheckType>((int)CodeSetupId.ConeBreakoutCheckType))
				{
					case ConeBreakoutCheckType.Both:
						connectionSetup.ApplyConeBreakoutCheck = WS.ConeBreakoutCheckType.Both;
						break;
					case ConeBreakoutCheckType.Shear:
						connectionSetup.ApplyConeBreakoutCheck = WS.ConeBreakoutCheckType.Shear;
						break;
					case ConeBreakoutCheckType.None:
						connectionSetup.ApplyConeBreakoutCheck = WS.ConeBreakoutCheckType.None;
						break;
					case ConeBreakoutCheckType.Tension:
						connectionSetup.ApplyConeBreakoutCheck = WS.ConeBreakoutCheckType.Tension;
						break;
					default:
						connectionSetup.ApplyConeBreakoutCheck = WS.ConeBreakoutCheckType.Both;
						break;
				}
			}

			if (libData.ContainsId((int)CodeSetupId.MemberLengthRatio))
			{
				connectionSetup.MemberLengthRatio = libData.ReadDouble((int)CodeSetupId.MemberLengthRatio);
			}
			if (libData.ContainsId((int)CodeSetupId.ExtensionLengthRationOpenSections))
			{
				connectionSetup.ExtensionLengthRationOpenSections = libData.ReadDouble((int)CodeSetupId.ExtensionLengthRationOpenSections);
			}
			if (libData.ContainsId((int)CodeSetupId.ExtensionLengthRationCloseSections))
			{
				connectionSetup.ExtensionLengthRationCloseSections = libData.ReadDouble((int)CodeSetupId.ExtensionLengthRationCloseSections);
			}

			if (libData.ContainsId((int)CodeSetupId.FactorPreloadBolt))
			{
				connectionSetup.FactorPreloadBolt = libData.ReadDouble((int)CodeSetupId.FactorPreloadBolt);
			}
			if (libData.ContainsId((int)CodeSetupId.BaseMetalCapacity))
			{
				connectionSetup.BaseMetalCapacity = libData.ReadBool((int)CodeSetupId.BaseMetalCapacity);
			}
			if (libData.ContainsId((int)CodeSetupId.RigidBP))
			{
				connectionSetup.RigidBP = libData.ReadBool((int)CodeSetupId.RigidBP);
			}
		}

		/// <summary>
		/// Writes nearly every shared id unconditionally from the SM setup. The exception is
		/// AnalysisGNL, which is written only when libData already holds it: an existing entry is
		/// updated, but a missing one is never added here.
		/// </summary>
		public void FromSMCommon(IConnectionSetup codeSetup, LibItemData libData)
		{
			libData.WriteInt((int)CodeSetupId.Nep, codeSetup.Nep);
			libData.WriteDouble((int)CodeSetupId.Multiply, codeSetup.Multiply);
			libData.WriteDouble((int)CodeSetupId.MeshMinSize, codeSetup.MinSize);
			libData.WriteDouble((int)CodeSetupId.MeshMaxSize, codeSetup.MaxSize);
			libData.WriteInt((int)CodeSetupId.MeshNumElements, codeSetup.NumElement);
			libData.WriteInt((int)CodeSetupId.MeshNumElementsRhs, codeSetup.NumElementRhs);
			libData.WriteDouble((int)CodeSetupId.PlasticStrain, codeSetup.LimitPlasticStrain);
			libData.WriteDouble((int)CodeSetupId.LimitDeformation, codeSetup.LimitDeformation);
			libData.WriteBool((int)CodeSetupId.LimitDeformationCheck, codeSetup.LimitDeformationCheck);
			libData.WriteDouble((int)CodeSetupId.WarPlasticStrain, codeSetup.WarnPlasticStrain);
			libData.WriteDouble((int)CodeSetupId.WarnCheckLevel, codeSetup.WarnCheckLevel);
			libData.WriteDouble((int)CodeSetupId.OptimalCheckLevel, codeSetup.OptimalCheckLevel);
			libData.WriteBool((int)CodeSetupId.StopAtLimitStrain, codeSetup.StopAtLimitStrain);
			libData.WriteInt((int)CodeSetupId.AnchorLengthForStiffness, codeSetup.AnchorLengthForStiffness);
			libData.WriteBool((int)CodeSetupId.AddBoreHoles, codeSetup.AddBoreHoles);
			libData.WriteBool((int)CodeSetupId.ShearGapElement, codeSetup.ShearGapElement);
			libData.WriteDouble((int)CodeSetupId.ShearGapSize, codeSetup.ShearGapSize);
			libData.WriteDouble((int)CodeSetupId.PointRefinement, codeSetup.SizeRefinement);
			libData.WriteDouble((int)CodeSetupId.PlateThicknessBoltCoeff, codeSetup.PlateThicknessBoltCoeff);
			libData.WriteDouble((int)CodeSetupId.PlateThicknessWeldCoeff, codeSetup.PlateThicknessWeldCoeff);

			libData.WriteBool((int)CodeSetupId.BoltTensionLimitDecreased, codeSetup.BoltTensionLimitDecreased);
			libData.WriteDouble((int)CodeSetupId.BoltStiffnessCoefficientAxial, codeSetup.BoltStiffnessCoefficientAxial);
			libData.WriteDouble((int)CodeSetupId.BoltStiffnessCoefficientShear, codeSetup.BoltStiffnessCoefficientShear);
			libData.WriteBool((int)CodeSetupId.StiffCoeffAlternative, codeSetup.StiffCoeffAlternative);
			libData.WriteDouble((int)CodeSetupId.StiffCoeffC1, codeSetup.StiffCoeffC1);
			libData.WriteDouble((int)CodeSetupId.StiffCoeffC2, codeSetup.StiffCoeffC2);

			libData.WriteInt((int)CodeSetupId.TubeCylindricalDivision, codeSetup.DivisionCylindricalTubes);
			libData.WriteInt((int)CodeSetupId.TubeRectDivision, codeSetup.DivisionRectangularTubes);
			libData.WriteInt((int)CodeSetupId.NumberIterations, codeSetup.NumberIterations);
			libData.WriteInt((int)CodeSetupId.Mdiv, codeSetup.Mdiv);
			libData.WriteDouble((int)CodeSetupId.MemberLengthRatio, codeSetup.MemberLengthRatio);
			libData.WriteDouble((int)CodeSetupId.ExtensionLengthRationOpenSections, codeSetup.ExtensionLengthRationOpenSections);
			libData.WriteDouble((int)CodeSetupId.ExtensionLengthRationCloseSections, codeSetup.ExtensionLengthRationCloseSections);
			libData.WriteDouble((int)CodeSetupId.FactorPreloadBolt, codeSetup.FactorPreloadBolt);
			libData.WriteDouble((int)CodeSetupId.FrictionCoefficientPbolt, codeSetup.FrictionCoefficientPbolt);
			libData.WriteBool((int)CodeSetupId.BaseMetalCapacity, codeSetup.BaseMetalCapacity);
			libData.WriteBool((int)CodeSetupId.RigidBP, codeSetup.RigidBP);

			// These seven ids are written together, which matches ToSMCommon reading all seven
			// under the single ApplyGeneralDiagram guard.
			libData.WriteBool((int)CodeSetupId.ApplyGeneralDiagram, codeSetup.ApplyGeneralDiagram);
			libData.WriteDouble((int)CodeSetupId.Kt, codeSetup.Kt);
			libData.WriteDouble((int)CodeSetupId.Flt, codeSetup.Flt);
			libData.WriteDouble((int)CodeSetupId.Ktn, codeSetup.Ktn);
			libData.WriteDouble((int)CodeSetupId.Ks, codeSetup.Ks);
			libData.WriteDouble((int)CodeSetupId.Fls, codeSetup.Fls);
			libData.WriteDouble((int)CodeSetupId.Ksn, codeSetup.Ksn);

			if (libData.ContainsId((int)CodeSetupId.AnalysisGNL))
			{
				libData.WriteBool((int)CodeSetupId.AnalysisGNL, codeSetup.AnalysisGNL);
			}
		}

		/// <summary>
		/// Mirror of FromSMCommon. Most ids are guarded one by one. A few guards check only the
		/// first id of a group and then read the rest: the plate thickness pair, the bolt stiffness
		/// pair, StiffCoeffAlternative with C1 and C2, and ApplyGeneralDiagram with its six values.
		/// Those ids must therefore be present together.
		/// </summary>
		public void ToSMCommon(IConnectionSetup codeSetup, LibItemData libData)
		{
			codeSetup.MinSize = libData.ReadDouble((int)CodeSetupId.MeshMinSize);
			codeSetup.MaxSize = libData.ReadDouble((int)CodeSetupId.MeshMaxSize);
			codeSetup.NumElement = libData.ReadInt((int)CodeSetupId.MeshNumElements);
			if (libData.ContainsId((int)CodeSetupId.Nep))
			{
				codeSetup.Nep = libData.ReadInt((int)CodeSetupId.Nep);
			}
			if (libData.ContainsId((int)CodeSetupId.Multiply))
			{
				codeSetup.Multiply = libData.ReadDouble((int)CodeSetupId.Multiply);
			}

			if (libData.ContainsId((int)CodeSetupId.MeshNumElementsRhs))
			{
				codeSetup.NumElementRhs = libData.ReadInt((int)CodeSetupId.MeshNumElementsRhs);
			}

			if (libData.ContainsId((int)CodeSetupId.PlasticStrain))
			{
				codeSetup.LimitPlasticStrain = libData.ReadDouble((int)CodeSetupId.PlasticStrain);
			}

			if (libData.ContainsId((int)CodeSetupId.LimitDeformation))
			{
				codeSetup.LimitDeformation = libData.ReadDouble((int)CodeSetupId.LimitDeformation);
			}

			if (libData.ContainsId((int)CodeSetupId.LimitDeformationCheck))
			{
				codeSetup.LimitDeformationCheck = libData.ReadBool((int)CodeSetupId.LimitDeformationCheck);
			}

			if (libData.ContainsId((int)CodeSetupId.AnalysisGNL))
			{
				codeSetup.AnalysisGNL = libData.ReadBool((int)CodeSetupId.AnalysisGNL);
			}

			if (libData.ContainsId((int)CodeSetupId.WarPlasticStrain))
			{
				codeSetup.WarnPlasticStrain = libData.ReadDouble((int)CodeSetupId.WarPlasticStrain);
			}

			if (libData.ContainsId((int)CodeSetupId.StopAtLimitStrain))
			{
				codeSetup.StopAtLimitStrain = libData.ReadBool((int)CodeSetupId.StopAtLimitStrain);
			}

			if (libData.ContainsId((int)CodeSetupId.WarnCheckLevel))
			{
				codeSetup.WarnCheckLevel = libData.ReadDouble((int)CodeSetupId.WarnCheckLevel);
			}

			if (libData.ContainsId((int)CodeSetupId.OptimalCheckLevel))
			{
				codeSetup.OptimalCheckLevel = libData.ReadDouble((int)CodeSetupId.OptimalCheckLevel);
			}

			if (libData.ContainsId((int)CodeSetupId.TubeCylindricalDivision))
			{
				codeSetup.DivisionCylindricalTubes = libData.ReadInt((int)CodeSetupId.TubeCylindricalDivision);
			}

			if (libData.ContainsId((int)CodeSetupId.TubeRectDivision))
			{
				codeSetup.DivisionRectangularTubes = libData.ReadInt((int)CodeSetupId.TubeRectDivision);
			}

			if (libData.ContainsId((int)CodeSetupId.AnchorLengthForStiffness))
			{
				codeSetup.AnchorLengthForStiffness = libData.ReadInt((int)CodeSetupId.AnchorLengthForStiffness);
			}

			if (libData.ContainsId((int)CodeSetupId.NumberIterations))
			{
				codeSetup.NumberIterations = libData.ReadInt((int)CodeSetupId.NumberIterations);
			}

			if (libData.ContainsId((int)CodeSetupId.Mdiv))
			{
				codeSetup.Mdiv = libData.ReadInt((int)CodeSetupId.Mdiv);
			}

			if (libData.ContainsId((int)CodeSetupId.WeldEvaluation))
			{
				// Any stored value other than ApplyPlasticWeldElements turns on weldsVisible for
				// every instance. This method never turns it back off.
				codeSetup.WeldEvaluationData = libData.ReadEnum<WeldEvaluation>((int)CodeSetupId.WeldEvaluation);
				if (codeSetup.WeldEvaluationData != WeldEvaluation.ApplyPlasticWeldElements)
				{
					weldsVisible = true;
				}
			}

			if (libData.ContainsId((int)CodeSetupId.AddBoreHoles))
			{
				codeSetup.AddBoreHoles = libData.ReadBool((int)CodeSetupId.AddBoreHoles);
			}
			if (libData.ContainsId((int)CodeSetupId.ShearGapElement))
			{
				codeSetup.ShearGapElement = libData.ReadBool((int)CodeSetupId.ShearGapElement);
			}

			if (libData.ContainsId((int)CodeSetupId.ShearGapSize))
			{
				codeSetup.ShearGapSize = libData.ReadDouble((int)CodeSetupId.ShearGapSize);
			}

			if (libData.ContainsId((int)CodeSetupId.PointRefinement))
			{
				codeSetup.SizeRefinement = libData.ReadDouble((int)CodeSetupId.PointRefinement);
			}

			// The guard checks only the bolt coefficient; the weld coefficient is read on the
			// assumption that FromSMCommon wrote both ids together.
			if (libData.ContainsId((int)CodeSetupId.PlateThicknessBoltCoeff))
			{
				codeSetup.PlateThicknessBoltCoeff = libData.ReadDouble((int)CodeSetupId.PlateThicknessBoltCoeff);
				codeSetup.PlateThicknessWeldCoeff = libData.ReadDouble((int)CodeSetupId.PlateThicknessWeldCoeff);
			}

			if (libData.ContainsId((int)CodeSetupId.BoltStiffnessCoefficientAxial))
			{
				codeSetup.BoltStiffnessCoefficientAxial = libData.ReadDouble((int)CodeSetupId.BoltStiffnessCoefficientAxial);
				codeSetup.BoltStiffnessCoefficientShear = libData.ReadDouble((int)CodeSetupId.BoltStiffnessCoefficientShear);
			}

			if (libData.ContainsId((int)CodeSetupId.StiffCoeffAlternative))
			{
				codeSetup.StiffCoeffAlternative = libData.ReadBool((int)CodeSetupId.StiffCoeffAlternative);
				codeSetup.StiffCoeffC1 = libData.ReadDouble((int)CodeSetupId.StiffCoeffC1);
				codeSetup.StiffCoeffC2 = libData.ReadDouble((int)CodeSetupId.StiffCoeffC2);
			}

			if (libData.ContainsId((int)CodeSetupId.MemberLengthRatio))
			{
				codeSetup.MemberLengthRatio = libData.ReadDouble((int)CodeSetupId.MemberLengthRatio);
			}

			if (libData.ContainsId((int)CodeSetupId.ExtensionLengthRationOpenSections))
			{
				codeSetup.ExtensionLengthRationOpenSections = libData.ReadDouble((int)CodeSetupId.ExtensionLengthRationOpenSections);
			}
			if (libData.ContainsId((int)CodeSetupId.ExtensionLengthRationCloseSections))
			{
				codeSetup.ExtensionLengthRationCloseSections = libData.ReadDouble((int)CodeSetupId.ExtensionLengthRationCloseSections);
			}

			if (libData.ContainsId((int)CodeSetupId.BoltTensionLimitDecreased))
			{
				codeSetup.BoltTensionLimitDecreased = libData.ReadBool((int)CodeSetupId.BoltTensionLimitDecreased);
			}

			if (libData.ContainsId((int)CodeSetupId.FactorPreloadBolt))
			{
				codeSetup.FactorPreloadBolt = libData.ReadDouble((int)CodeSetupId.FactorPreloadBolt);
			}

			if (libData.ContainsId((int)CodeSetupId.FrictionCoefficientPbolt))
			{
				codeSetup.FrictionCoefficientPbolt = libData.ReadDouble((int)CodeSetupId.FrictionCoefficientPbolt);
			}

			if (libData.ContainsId((int)CodeSetupId.BaseMetalCapacity))
			{
				codeSetup.BaseMetalCapacity = libData.ReadBool((int)CodeSetupId.BaseMetalCapacity);
			}
			if (libData.ContainsId((int)CodeSetupId.RigidBP))
			{
				codeSetup.RigidBP = libData.ReadBool((int)CodeSetupId.RigidBP);
			}

			if (libData.ContainsId((int)CodeSetupId.ApplyGeneralDiagram))
			{
				codeSetup.ApplyGeneralDiagram = libData.ReadBool((int)CodeSetupId.ApplyGeneralDiagram);
				codeSetup.Kt = libData.ReadDouble((int)CodeSetupId.Kt);
				codeSetup.Flt = libData.ReadDouble((int)CodeSetupId.Flt);
				codeSetup.Ktn = libData.ReadDouble((int)CodeSetupId.Ktn);
				codeSetup.Ks = libData.ReadDouble((int)CodeSetupId.Ks);
				codeSetup.Fls = libData.ReadDouble((int)CodeSetupId.Fls);
				codeSetup.Ksn = libData.ReadDouble((int)CodeSetupId.Ksn);
			}
		}

		/// <summary>
		/// Maps the stored MaxForceBrace value to ForceResultant. It does nothing when the id is
		/// absent or holds any other value.
		/// </summary>
		public void UpdateVersion(LibItemData data)
		{
			if (data.ContainsId((int)CodeSetupId.WeldEvaluation))
			{
				if (data.ReadEnum<WeldEvaluation>((int)CodeSetupId.WeldEvaluation) == WeldEvaluation.MaxForceBrace)
				{
					data.WriteEnum((int)CodeSetupId.WeldEvaluation, WeldEvaluation.ForceResultant);
				}
			}
		}

		/// <summary>
		/// Maps the stored ForceInDirection value to ApplyPlasticWeldElements, and leaves every
		/// other value unchanged.
		/// </summary>
		public void UpdateVersion13(LibItemData data)
		{
			if (data.ContainsId((int)CodeSetupId.WeldEvaluation))
			{
				if (data.ReadEnum<WeldEvaluation>((int)CodeSetupId.WeldEvaluation) == WeldEvaluation.ForceInDirection)
				{
					data.WriteEnum((int)CodeSetupId.WeldEvaluation, WeldEvaluation.ApplyPlasticWeldElements);
				}
			}
		}

		/// <summary>
		/// Resets weldsVisible first, so the flag reflects only this data. For any value other than
		/// ApplyPlasticWeldElements the field is made visible, whatever applyPlasticWelds is. For
		/// example, a stored ForceResultant with applyPlasticWelds true is rewritten to
		/// ApplyPlasticWeldElements and still shown; with false it is kept and shown.
		/// </summary>
		public void UpdateVersion19(LibItemData data, bool applyPlasticWelds)
		{
			weldsVisible = false;
			if (data.ContainsId((int)CodeSetupId.WeldEvaluation))
			{
				if (data.ReadEnum<WeldEvaluation>((int)CodeSetupId.WeldEvaluation) != WeldEvaluation.ApplyPlasticWeldElements)
				{
					if (applyPlasticWelds)
						data.WriteEnum((int)CodeSetupId.WeldEvaluation, WeldEvaluation.ApplyPlasticWeldElements);
					weldsVisible = true;
				}
			}
		}

		/// <summary>
		/// Replaces a stored value x with 1 - x, so 0.1 becomes 0.9. The step is not idempotent,
		/// because a second run turns 0.9 back into 0.1. It must therefore run once per data set.
		/// </summary>
		public void UpdateVersion27(LibItemData data)
		{
			if (data.ContainsId((int)CodeSetupId.DecreasingFtrd))
			{
				var ftrdCoefficient = data.ReadDouble((int)CodeSetupId.DecreasingFtrd);
				data.WriteDouble((int)CodeSetupId.DecreasingFtrd, 1 - ftrdCoefficient);
			}
		}

		/// <summary>
		/// The bool must be read before its record is removed. The record is then replaced with a
		/// fresh enum record, so the stored type matches the enum written next; true becomes Both
		/// and false becomes None. After conversion the record's type is Enum, so calling this
		/// again does nothing.
		/// </summary>
		public void ConvertConeBreakoutCheckType(LibItemData libData)
		{
			var idCOneBreakout = (int)CodeSetupId.ConeBreakoutCheckType;
			if (libData.FindData(idCOneBreakout).TypeValue == TypeValue.Bool)
			{
				var boolValue = libData.ReadBool((int)CodeSetupId.ConeBreakoutCheckType);
				libData.Data.Remove(idCOneBreakout);
				libData.Data.Add(idCOneBreakout, new DataRec { Id = idCOneBreakout, Type = "Enum", TypeValue = TypeValue.Enum });
				libData.WriteEnum<ConeBreakoutCheckType>(idCOneBreakout, boolValue ? ConeBreakoutCheckType.Both : ConeBreakoutCheckType.None);
			}
		}

		/// <summary>
		/// Returns the stored friction value, or the literal 0.3 when the id is absent.
		/// </summary>
		public double FrictionCoefficientPbolt(LibItemData libData)
		{
			if (libData.ContainsId((int)CodeSetupId.FrictionCoefficientPbolt))
			{
				return libData.ReadDouble((int)CodeSetupId.FrictionCoefficientPbolt);
			}
			else
			{
				return 0.3;
			}
		}

		/// <summary>
		/// Returns true when the id is absent, so data without this setting is treated as cracked
		/// concrete.
		/// </summary>
		public bool CrackedConcrete(LibItemData libData)
		{
			if (libData.ContainsId((int)CodeSetupId.CrackedConcrete))
			{
				return libData.ReadBool((int)CodeSetupId.CrackedConcrete);
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Returns 0 when the id is absent.
		/// </summary>
		public double LimitDeformation(LibItemData libData)
		{
			if (libData.ContainsId((int)CodeSetupId.LimitDeformation))
			{
				return libData.ReadDouble((int)CodeSetupId.LimitDeformation);
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// The &amp;&amp; short-circuits, so the bool is read only when the id exists; a missing id
		/// yields false.
		/// </summary>
		public bool LimitDeformationCheck(LibItemData libData)
		{
			return (libData.ContainsId((int)CodeSetupId.LimitDeformationCheck) && libData.ReadBool((int)CodeSetupId.LimitDeformationCheck));
		}

		/// <summary>
		/// Returns false when the id is absent, even though CreateCommonDefine gives the field a
		/// default of true.
		/// </summary>
		public bool AnalysisGNL(LibItemData libData)
		{
			return (libData.ContainsId((int)CodeSetupId.AnalysisGNL) && libData.ReadBool((int)CodeSetupId.AnalysisGNL));
		}

		/// <summary>
		/// Returns true only when the id exists and holds true.
		/// </summary>
		public bool StiffnessFrameBraced(LibItemData libData)
		{
			if (libData.ContainsId((int)CodeSetupId.StiffnessFrameBraced) && libData.ReadBool((int)CodeSetupId.StiffnessFrameBraced))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Receives the definition that CreateDefine started, and must add every entry the item
		/// needs, including any common ones.
		/// </summary>
		public abstract void CreateMyDefine(LibItemDefine def);

		/// <summary>
		/// Receives a result whose UnVisibility map already exists. The bool it returns becomes
		/// ValidateResult.Result.
		/// </summary>
		public abstract bool MyValidate(bool initialize, LibItemData data, ValidateResult ret);

		/// <summary>
		/// Counterpart of FromSMCommon. It also takes wsAppName, which none of the common helpers
		/// use.
		/// </summary>
		public abstract void FromSM(LibItemData libData, IConnectionSetup memberData, string wsAppName);

		public abstract void ToSM(IConnectionSetup memberData, LibItemData libData);

		#endregion Methods

		/// <summary>
		/// Note the argument order: libData comes first here, while FromIOMCommon takes the WS
		/// setup first.
		/// </summary>
		public abstract void FromIOM(LibItemData libItemData, WS.ConnectionSetup connectionSetupIOM);

		/// <summary>
		/// As with FromIOM, libData comes first, the reverse of ToIOMCommon.
		/// </summary>
		public abstract void ToIOM(LibItemData libItemData, WS.ConnectionSetup connectionSetup);
	}
}
