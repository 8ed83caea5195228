/*
 * Builds and maintains the analysis settings form used with the RUS (SNIP-based) design code.
 * CreateMyDefine registers every field in a LibItemDefine, each with an integer id, label,
 * tooltip, default and unit. MyValidate then decides which fields are shown and checks the entered
 * values. FromIOM/ToIOM and FromSM/ToSM copy values between the LibItemData store and two setup
 * models, ConnectionSetup and IConnectionSetup; each handles the RUS-specific ids itself and then
 * calls the matching *Common base method for the rest. All fields are keyed by ids from
 * SetUpIdCommon plus the local CodeSetupIdRUS enum, and the small public readers fetch single
 * values back from a LibItemData.
 */
using System;
using SyneLin.Common;
using CI.Common.UnitConverters;
using SyneLin.WsLib;
using SyneLin.OpenModel;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes.Data;
using ConeBreakoutCheckType = PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType;
using WeldingTypeSNIP = PrideZa.ConnectionBasicTypes.Data.WeldingTypeSNIP;
using PreloadedBoltsLoadTypeSNIP = PrideZa.ConnectionBasicTypes.Data.PreloadedBoltsLoadTypeSNIP;
using FrictionJointServiceFactorSNIP = PrideZa.ConnectionBasicTypes.Data.FrictionJointServiceFactorSNIP;

namespace ConModeler.ConnectionPlugIn
{
	// Class keeps analysis settings
	[System.Runtime.InteropServices.Guid("64844CE9-87B8-42D7-BDDA-ADFBF7AC14A8")]
	public class CodeSetupItemRUS : CodeSetupItem
	{
		/// <summary>
		/// The units provider goes straight to the base class; apart from the static option tables
		/// at the bottom, this class keeps no state of its own.
		/// </summary>
		public CodeSetupItemRUS(IUnitsProvider units)
			: base(units)
		{
		}

		/// <summary>
		/// These ids index the same LibItemData and the same UnVisibility table as the
		/// SetUpIdCommon ids, so they must not take a value already used there, or two fields would
		/// share one slot.
		/// </summary>
		protected enum CodeSetupIdRUS : int
		{
			ResistanceFactors = 2500,
			Structural_Fi = 2501,
		}

		/// <summary>
		/// Registers all fields with their starting values for a new setup. It calls the virtual
		/// CheckDetailingDefault, FrictionCoefficientPboltDefault and FrictionStringBolt, so the
		/// overrides below decide those defaults and that label. Common fields are added by
		/// CreateCommonDefineModel near the end, and one string field is added after it.
		/// </summary>
		public override void CreateMyDefine(LibItemDefine def)
		{
			def.AddGroupe((int)SyneLin.ConnectionCalculator.SetUpIdCommon.AnalysisParamGroup, Properties.Resources.AnalysisParamGroup);
			def.AddBool((int)SetUpIdCommon.StopAtLimitStrain, Properties.Resources.StopAtLimitStrain, Properties.Resources.StopAtLimitStrainTT, false);
			def.AddBool((int)SetUpIdCommon.GNL, Properties.Resources.AnalysisGNL, Properties.Resources.AnalysisGNLTT, true);

			def.AddEnum((int)SetUpIdCommon.WeldStressEvaluation, Properties.Resources.WeldStressEvaluation, Properties.Resources.WeldStressEvaluationTT, WeldEvaluation.Redistribution, WeldEvaluationMethod);

			//buckling
			def.AddBool((int)SetUpIdCommon.BucklingAnalysis, Properties.Resources.BucklingAnalysis, Properties.Resources.BucklingAnalysis, false);
			// With the override in this class, this default is true.
			def.AddBool((int)SetUpIdCommon.CheckDetailing, Properties.Resources.CheckDetailing, Properties.Resources.CheckDetailingTT, CheckDetailingDefault());
			// The default ForNonWeldedHeadBolts_Errors is the same value that ToSM and ToIOM fall
			// back to for unlisted cone breakout options.
			def.AddEnum(SetUpIdCommon.ApplyConeBreakoutResistanceCheck, Properties.Resources.ConeBreakoutResistanceCheck, Properties.Resources.ConeBreakoutResistanceTT, ConeBreakoutCheckType.ForNonWeldedHeadBolts_Errors, ConeBreakoutCheckTypeMethod);
			def.AddBool((int)SetUpIdCommon.ApplyBoltInteraction, Properties.Resources.ApplyBoltInteraction, Properties.Resources.ApplyBoltInteractionTT, false);
			def.AddBool((int)SetUpIdCommon.LimitDeformationCheck, Properties.Resources.LimitDeformationCheck, Properties.Resources.LimitDeformationCheckTT, false);

			def.AddDouble((int)SetUpIdCommon.FactorPreloadBolt, Properties.Resources.FactorPreloadBolt, Properties.Resources.FactorPreloadBoltTT, 0.7, TypeUnit.Dimless);
			// The label is a literal rather than a resource string, and the tooltip is empty.
			def.AddBool((int)SetUpIdCommon.RigidBasePlate, "Rigid bp", string.Empty, false);
			// With the overrides in this class, the default is 0.35 and the label is the
			// FrictionCoefficientPboltSNIP resource.
			double defaultF = FrictionCoefficientPboltDefault();
			string defFriction = FrictionStringBolt();
			def.AddDouble((int)SetUpIdCommon.FrictCoeffPrelBolt, defFriction, Properties.Resources.FrictionCoefficientPboltTT, defaultF, TypeUnit.Dimless);

			def.AddBool((int)SetUpIdCommon.BaseMetalCapacity, Properties.Resources.BaseMetalCapacity, Properties.Resources.BaseMetalCapacity, false);
			def.AddDouble((int)SetUpIdCommon.BoltStiffnessCoefficientAxial, Properties.Resources.BoltStiffnessCoefficientAxial, Properties.Resources.BoltStiffnessCoefficientAxial, 1.0, TypeUnit.None);
			def.AddDouble((int)SetUpIdCommon.BoltStiffnessCoefficientShear, Properties.Resources.BoltStiffnessCoefficientShear, Properties.Resources.BoltStiffnessCoefficientShear, 1.0, TypeUnit.None);

			def.AddBool((int)SetUpIdCommon.BoltTensionLimitDecreased, Properties.Resources.BoltTensionLimitDecreased, Properties.Resources.BoltTensionLimitDecreased, false);

			// The C1 and C2 labels and tooltips come from the enum member names via ToString, so
			// renaming those members changes the text the user sees; the defaults are 0.03 and 8.
			def.AddBool((int)SetUpIdCommon.EvaluateStiffnessDiagramUsingC1C2, "Evaluate stiffness diagram using C1 C2", "Evaluate stiffness diagram using C1 C2", false);
			def.AddDouble((int)SetUpIdCommon.C1, SetUpIdCommon.C1.ToString(), SetUpIdCommon.C1.ToString(), 0.03, TypeUnit.None);
			def.AddDouble((int)SetUpIdCommon.C2, SetUpIdCommon.C2.ToString(), SetUpIdCommon.C2.ToString(), 8, TypeUnit.None);

			def.AddBool((int)SetUpIdCommon.ApplyShearGapElement, Properties.Resources.ShearGapElement, Properties.Resources.ShearGapElementTT, true);
			def.AddBool((int)SetUpIdCommon.DeformationCapacity, Properties.Resources.DeformationCapacity, Properties.Resources.DeformationCapacity, false);
			def.AddBool((int)SetUpIdCommon.StiffnessEvaluation, Properties.Resources.StiffnessEvaluation, Properties.Resources.StiffnessEvaluationTT, false);
			def.AddDouble((int)SetUpIdCommon.WeldKcoeff, Properties.Resources.WeldKcoeff, Properties.Resources.WeldKcoeffTT, 0.99, TypeUnit.None);

			// The option lists are the static tables at the end of the class. Each default used
			// here (Static, Automatic_Machine_Mixture, ProgramDetermined) is one of the entries in
			// its table.
			def.AddEnum(SetUpIdCommon.PreloadedBoltsLoadTypeSNIP, Properties.Resources.PreloadedBoltsLoadTypeSNIP, Properties.Resources.PreloadedBoltsLoadTypeSNIP_TT, PreloadedBoltsLoadTypeSNIP.Static, GetEnumPreloadedBoltsLoadTypeSNIP);
			def.AddEnum(SetUpIdCommon.WeldingTypeSNIP, Properties.Resources.WeldingTypeSNIP, Properties.Resources.WeldingTypeSNIP_TT, WeldingTypeSNIP.Automatic_Machine_Mixture, GetEnumWeldingTypeSNIP);
			def.AddEnum(SetUpIdCommon.FrictionJointServiceFactorSNIP, Properties.Resources.FrictionJointServiceFactorSNIP, Properties.Resources.FrictionJointServiceFactorSNIP_TT, FrictionJointServiceFactorSNIP.ProgramDetermined, GetEnumFrictionJointServiceFactorSNIP);
			// Although its name resembles the enum fields above, this is a plain double with
			// default 1.05, and MyValidate only requires it to be non-negative.
			def.AddDouble(SetUpIdCommon.AnchorsLoadTypeSNIP, Properties.Resources.AnchorsLoadTypeSNIP, Properties.Resources.AnchorsLoadTypeSNIP_TT, 1.05, TypeUnit.None);

			// Derived defaults for the general diagram group: KnDef = 2.1e11 * 5e-4 / 0.1 =
			// 1.05e9. Ks gets the same value, both limits get 400e6, and the two ratios are 0.001.
			double dtype1 = 5e-4;
			double sigLimitDef = 400e6;
			double KnDef = 2.1e+11 * dtype1 / 0.1;
			double KsDef = KnDef;
			double Linkst = sigLimitDef;
			double dsn = 0.001, dss = 0.001;

			def.AddGroupe(SetUpIdCommon.DefaultFemMaterialRules, Properties.Resources.GeneralDiagram);
			def.AddBool(SetUpIdCommon.GeneralDiagramAllParts, Properties.Resources.ApplyGeneralDiagram, Properties.Resources.ApplyGeneralDiagramTT, false);
			// Kt and Ks use TypeUnit.Stiffness and Flt and Fls use TypeUnit.Pressure, so the raw
			// numbers above are in the base units of those types.
			def.AddDouble(SetUpIdCommon.Kt, Properties.Resources.Kt, Properties.Resources.KtTT, KnDef, TypeUnit.Stiffness);
			def.AddDouble(SetUpIdCommon.Flt, Properties.Resources.Flt, Properties.Resources.FltTT, Linkst, TypeUnit.Pressure);
			def.AddDouble(SetUpIdCommon.Ktn, Properties.Resources.Ktn, Properties.Resources.KtnTT, dsn, TypeUnit.None);
			def.AddDouble(SetUpIdCommon.Ks, Properties.Resources.Ks, Properties.Resources.KsTT, KsDef, TypeUnit.Stiffness);
			def.AddDouble(SetUpIdCommon.Fls, Properties.Resources.Fls, Properties.Resources.FlsTT, Linkst, TypeUnit.Pressure);
			def.AddDouble(SetUpIdCommon.Ksn, Properties.Resources.Ksn, Properties.Resources.KsnTT, dss, TypeUnit.None);

			def.AddGroupe((int)SetUpIdCommon.ConcreteBlock, Properties.Resources.ConcreteBlock);
			def.AddInt((int)SetUpIdCommon.AnchorLenStiff, Properties.Resources.AnchorLenStiff, Properties.Resources.AnchorLenStiffTT, 8);
			def.AddBool((int)SetUpIdCommon.CrackedConcrete, Properties.Resources.CrackedConcrete, Properties.Resources.CrackedConcreteTT, true);

			def.AddDouble(SetUpIdCommon.coeffPryOutK, Properties.Resources.coeffPryOutK, Properties.Resources.coeffPryOutK_SNIP, 2.0, TypeUnit.None);

			def.AddDouble(SetUpIdCommon.FrictionFactor, Properties.Resources.FrictionFactor, Properties.Resources.FrictionFactorTT, 0.25, TypeUnit.None);

			// The group id comes from the local enum (2500), and this overload is given an empty
			// third string.
			def.AddGroupe((int)CodeSetupIdRUS.ResistanceFactors, Properties.Resources.ServiceFactorsSNIP_SetupHeader, String.Empty);
			// Structural_Fi defaults to 1.0. It is the RUS-only value that every transfer method
			// passes to or from the steel setup.
			def.AddDouble((int)CodeSetupIdRUS.Structural_Fi, Properties.Resources.ServiceFactorSNIP, "", 1.0, TypeUnit.None);
			def.AddDouble(SetUpIdCommon.gammaBt, Properties.Resources.gammaBt, Properties.Resources.PartialFactorBtSNIP, 1.5, TypeUnit.None);
			def.AddDouble(SetUpIdCommon.gammaNp, Properties.Resources.gammaNp, Properties.Resources.PartialFactorNpSNIP, 1.2, TypeUnit.None);
			def.AddDouble(SetUpIdCommon.gammaNc, Properties.Resources.gammaNc, Properties.Resources.PartialFactorNcSNIP, 1.2, TypeUnit.None);
			def.AddDouble(SetUpIdCommon.gammaVcp, Properties.Resources.gammaVcp, Properties.Resources.PartialFactorVcpSNIP, 1.0, TypeUnit.None);
			def.AddDouble(SetUpIdCommon.gammaVc, Properties.Resources.gammaVc, Properties.Resources.PartialFactorVcSNIP, 1.0, TypeUnit.None);

			def.AddGroupe(SetUpIdCommon.CheckGroup, Properties.Resources.CheckGroup);
			// These defaults meet MyValidate's rules: warning strain 0.03 is not above the limit
			// strain 0.05, optimal level 0.6 is not above the warning level 0.95, and each value
			// lies inside its checked interval.
			def.AddDouble((int)SetUpIdCommon.CheckLevelPstrain, Properties.Resources.PlasticStrain, Properties.Resources.PlasticStrainTT, 0.05, TypeUnit.StrainDiagram);
			def.AddDouble((int)SetUpIdCommon.LimitDeformation, Properties.Resources.LimitDeformation, Properties.Resources.LimitDeformationTT, 0.03, TypeUnit.StrainDiagram);
			def.AddDouble((int)SetUpIdCommon.WarnCheckLevelPstrain, Properties.Resources.WarnPlasticStrain, Properties.Resources.WarnPlasticStrain, 0.03, TypeUnit.StrainDiagram);
			def.AddDouble((int)SetUpIdCommon.WarnCheckLevel, Properties.Resources.WarnCheckLevel, Properties.Resources.WarnCheckLevel, 0.95, TypeUnit.StrainDiagram);
			def.AddDouble((int)SetUpIdCommon.OptimalCheckLevel, Properties.Resources.OptimalCheckLevel, Properties.Resources.OptimalCheckLevel, 0.6, TypeUnit.StrainDiagram);

			def.AddBool((int)SetUpIdCommon.StiffnessFrameBraced, Properties.Resources.StiffnessFrameBraced, Properties.Resources.StiffnessFrameBracedTT, false);
			def.AddDouble((int)SetUpIdCommon.DistanceDiameterBetweenBP, Properties.Resources.DetailingAnchorSpacingD, Properties.Resources.DetailingAnchorSpacingD_TT, 6);
			// Common fields are appended here. The WS name field comes after them; MyValidate
			// always hides it, and FromSM fills it from wsAppName.
			CreateCommonDefineModel(def);
			def.AddString((int)SetUpIdCommon.SettingInfoBackgroundAppName, "WS name", String.Empty, String.Empty, TypeUnit.None);
		}

		/// <summary>
		/// Supplies the CheckDetailing default used in CreateMyDefine.
		/// </summary>
		protected override bool CheckDetailingDefault()
		{
			return true;
		}

        /// <summary>
        /// Default for the preloaded-bolt friction coefficient field registered in CreateMyDefine.
        /// </summary>
        protected override double FrictionCoefficientPboltDefault()
        {
            return 0.35;
        }

        /// <summary>
        /// Resource label for that same friction coefficient field.
        /// </summary>
        protected override string FrictionStringBolt()
        {
            return Properties.Resources.FrictionCoefficientPboltSNIP;
        }

        /// <summary>
        /// Runs the common visibility logic first, then forces RUS-specific visibility, so the
        /// forced entries override whatever MyValidateCommon set. A true entry in UnVisibility
        /// hides a field and false shows it. After that it runs the common value checks, then the
        /// range checks and order checks below. The first failure throws, and the catch turns it
        /// into ret.Message and a false result; true means every check passed.
        /// </summary>
        public override bool MyValidate(bool initialize, LibItemData data, ValidateResult ret)
		{
			try
			{
				MyValidateCommon(initialize, data, ret);
				// These false entries force the fields to be visible for this code.
				ret.UnVisibility[(int)SetUpIdCommon.ConcreteBlock] = false;
				ret.UnVisibility[(int)SetUpIdCommon.FrictionFactor] = false;
				ret.UnVisibility[(int)SetUpIdCommon.BaseMetalCapacity] = true;
				ret.UnVisibility[(int)CodeSetupIdRUS.Structural_Fi] = false;
				ret.UnVisibility[(int)SetUpIdCommon.CrackedConcrete] = false;
				ret.UnVisibility[(int)SetUpIdCommon.CheckDetailing] = false;
				ret.UnVisibility[(int)SetUpIdCommon.StiffnessFrameBraced] = false;
				ret.UnVisibility[(int)SetUpIdCommon.ApplyMinimalDimensionsForBolt] = false;
				ret.UnVisibility[(int)SetUpIdCommon.ApplyConeBreakoutResistanceCheck] = true;
				ret.UnVisibility[(int)SetUpIdCommon.ApplyMinimalDimensionsForAnchor] = false;
				ret.UnVisibility[(int)SetUpIdCommon.DistanceDiameterBetweenBP] = false;

				// make hidden
				ret.UnVisibility[(int)SetUpIdCommon.SlipResistancePrelBolt] = true;
				ret.UnVisibility[(int)SetUpIdCommon.FactorPreloadBolt] = true;
				ret.UnVisibility[(int)SetUpIdCommon.StiffnessEvaluation] = true;
				ret.UnVisibility[(int)SetUpIdCommon.SettingInfoBackgroundAppName] = true;
				ret.UnVisibility[(int)SetUpIdCommon.ConnectivityAppName] = true;
				ret.UnVisibility[(int)SetUpIdCommon.ApplyBoltInteraction] = true;


				// The common value checks run after the visibility overrides. WeldStressEvaluation
				// is hidden only after this call, so it ends hidden whatever this call set.
				MyValidateCommonValues(initialize, data, ret);
				ret.UnVisibility[(int)SetUpIdCommon.WeldStressEvaluation] = true;
				// The strain and check-level intervals are checked with CheckValueConverter, and
				// the friction interval with CoeffConverter.
				var checkValueConverter = new CheckValueConverter();
				var coeffConverter = new CoeffConverter();

                double limitStrain = data.ReadDouble((int)SetUpIdCommon.CheckLevelPstrain);
				double warnLimitStrain = data.ReadDouble((int)SetUpIdCommon.WarnCheckLevelPstrain);
				double optimalCheckLevel = data.ReadDouble((int)SetUpIdCommon.OptimalCheckLevel);
				double warnCheckLevel = data.ReadDouble((int)SetUpIdCommon.WarnCheckLevel);

				double friction = data.ReadDouble((int)SetUpIdCommon.FrictionFactor);

				// Intervals: limit strain 0 to 0.3, warning strain 0 to 0.9, optimal level 0 to
				// 0.9, warning level 0.5 to 1, friction 0 to 1. For example, a limit strain of
				// 0.05 passes the first check.
				ValidateInterval(limitStrain, 0, 0.3, Properties.Resources.PlasticStrain, checkValueConverter);
				ValidateInterval(warnLimitStrain, 0, 0.9, Properties.Resources.WarnPlasticStrain, checkValueConverter);
				ValidateInterval(optimalCheckLevel, 0, 0.9, Properties.Resources.OptimalCheckLevel, checkValueConverter);
				ValidateInterval(warnCheckLevel, 0.5, 1, Properties.Resources.WarnCheckLevel, checkValueConverter);
				ValidateInterval(friction, 0, 1.0, Properties.Resources.FrictionFactor, coeffConverter);

				// Validate service factors of SNIP
				double fiAnchorType2 = data.ReadDouble((int)SetUpIdCommon.AnchorsLoadTypeSNIP);
				double fiCoreium = data.ReadDouble((int)SetUpIdCommon.coeffPryOutK);
				double gammaBt = data.ReadDouble((int)SetUpIdCommon.gammaBt);
				double gammaNp = data.ReadDouble((int)SetUpIdCommon.gammaNp);
				double gammaNc = data.ReadDouble((int)SetUpIdCommon.gammaNc);
				double gammaVc1 = data.ReadDouble((int)SetUpIdCommon.gammaVcp);
				double gammaVc2 = data.ReadDouble((int)SetUpIdCommon.gammaVc);

				// These checks reject only negative values, so a factor of zero is accepted.
				ValidateZeroPositive(fiAnchorType2, Properties.Resources.AnchorsLoadTypeSNIP);
				ValidateZeroPositive(fiCoreium, Properties.Resources.coeffPryOutK);
				ValidateZeroPositive(gammaBt, Properties.Resources.gammaBt);
				ValidateZeroPositive(gammaNp, Properties.Resources.gammaNp);
				ValidateZeroPositive(gammaNc, Properties.Resources.gammaNc);
				ValidateZeroPositive(gammaVc1, Properties.Resources.gammaVcp);
				ValidateZeroPositive(gammaVc2, Properties.Resources.gammaVc);

				// The order checks run only after every single-value check has passed. The
				// comparisons are strict, so equal values pass: warning strain 0.05 with limit
				// 0.05 is accepted, while 0.06 with 0.05 throws.
				if (warnLimitStrain > limitStrain)
					throw new Exception(string.Format(Properties.Resources.ValueLessThan, Properties.Resources.WarnPlasticStrain, Properties.Resources.PlasticStrain));
				if (optimalCheckLevel > warnCheckLevel)
					throw new Exception(string.Format(Properties.Resources.ValueLessThan, Properties.Resources.OptimalCheckLevel, Properties.Resources.WarnCheckLevel));
			}
			catch (Exception ex)
			{
				// Any exception raised in the try block, including one from a ReadDouble call,
				// ends here as a message instead of reaching the caller.
				ret.Message = ex.Message;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Checks if given value is not negative
		/// </summary>
		/// <param name="value"> given value</param>
		/// <param name="name"> name of the value</param>
		protected void ValidateZeroPositive(double value, string name)
		{
			// Only values below zero throw; zero passes.
			if (value < 0)
				throw new Exception(string.Format(Properties.Resources.NegativeValue, name));
		}

		/// <summary>
		/// Copies a ConnectionSetup into the form data. The welding type and Structural_Fi are
		/// written only when the steel setup is a SteelSetupRUS; otherwise those ids keep whatever
		/// libData already holds. The common values are copied last by FromIOMCommon.
		/// </summary>
		public override void FromIOM(LibItemData libData, ConnectionSetup codeSetup)
		{
			SteelSetupRUS setupRUS = codeSetup.SteelSetup as SteelSetupRUS;
			if (setupRUS != null)
			{
				libData.WriteEnum(SetUpIdCommon.WeldingTypeSNIP, setupRUS.WeldingTypeSNIP);
			}

			libData.WriteBool(SetUpIdCommon.CheckDetailing, codeSetup.CheckDetailing);
			libData.WriteEnum(SetUpIdCommon.ApplyConeBreakoutResistanceCheck, codeSetup.ApplyConeBreakoutCheck);
			libData.WriteBool(SetUpIdCommon.StiffnessFrameBraced, codeSetup.BracedSystem);
			libData.WriteDouble(SetUpIdCommon.FrictionFactor, codeSetup.FrictionCoefficient);
			if (setupRUS != null)
				libData.WriteDouble(CodeSetupIdRUS.Structural_Fi, setupRUS.Structural_Fi);

			FromIOMCommon(codeSetup, libData);
		}

		// store values to UI
		public override void FromSM(LibItemData libData, IConnectionSetup codeSetup, string wsAppName)
		{
			var steelSetupRus = codeSetup.SteelSetup as GALVENO.Services.Setup.Steel.RUS.ISteelSetupRUS;
			libData.WriteBool(SetUpIdCommon.CheckDetailing, codeSetup.CheckDetailing);
			libData.WriteEnum(SetUpIdCommon.ApplyConeBreakoutResistanceCheck, codeSetup.ConeBreakoutCheckType);
			libData.WriteBool(SetUpIdCommon.StiffnessEvaluation, codeSetup.StiffnessEvaluation);
			libData.WriteBool(SetUpIdCommon.StiffnessFrameBraced, codeSetup.StiffnessFrameBraced);
			libData.WriteDouble(CodeSetupIdRUS.Structural_Fi, steelSetupRus.Structural_Fi);
			libData.WriteEnum(SetUpIdCommon.WeldingTypeSNIP, codeSetup.WeldingTypeSNIP);
			libData.WriteEnum(SetUpIdCommon.PreloadedBoltsLoadTypeSNIP, codeSetup.PreloadedBoltsLoadTypeSNIP);
			libData.WriteDouble(SetUpIdCommon.AnchorsLoadTypeSNIP, codeSetup.AnchorsLoadTypeSNIP);
			libData.WriteDouble(SetUpIdCommon.coeffPryOutK, codeSetup.CoeffPryOutK);
			libData.WriteDouble(SetUpIdCommon.gammaBt, codeSetup.GammaBt);
			libData.WriteDouble(SetUpIdCommon.gammaNp, codeSetup.GammaNp);
			libData.WriteDouble(SetUpIdCommon.gammaNc, codeSetup.GammaNc);
			libData.WriteDouble(SetUpIdCommon.gammaVcp, codeSetup.GammaVcp);
			libData.WriteDouble(SetUpIdCommon.gammaVc, codeSetup.GammaVc);
            libData.WriteDouble(SetUpIdCommon.FrictionFactor, codeSetup.FrictionCoefficient);
			libData.WriteString(SetUpIdCommon.SettingInfoBackgroundAppName, wsAppName);

			FromSMCommon(codeSetup, libData);
		}

		/// <summary>
		/// Copies form data into an IConnectionSetup. Each value is copied only when libData
		/// contains its id, so data without a field leaves the setup's current value untouched.
		/// Structural_Fi goes to the RUS steel setup rather than to codeSetup itself, and
		/// ToSMCommon runs after all the RUS-specific fields.
		/// </summary>
		public override void ToSM(IConnectionSetup codeSetup, LibItemData libData)
		{
			var steelSetupRUS = codeSetup.SteelSetup as GALVENO.Services.Setup.Steel.RUS.ISteelSetupRUS;

			if (libData.ContainsId(SetUpIdCommon.CheckDetailing))
				codeSetup.CheckDetailing = libData.ReadBool(SetUpIdCommon.CheckDetailing);
			if (libData.ContainsId(SetUpIdCommon.StiffnessEvaluation))
				codeSetup.StiffnessEvaluation = libData.ReadBool(SetUpIdCommon.StiffnessEvaluation);
			if (libData.ContainsId(SetUpIdCommon.StiffnessFrameBraced))
				codeSetup.StiffnessFrameBraced = libData.ReadBool(SetUpIdCommon.StiffnessFrameBraced);
			if (libData.ContainsId(SetUpIdCommon.DistanceDiameterBetweenBP))
				codeSetup.DistanceDiameterBetweenBP = libData.ReadDouble(SetUpIdCommon.DistanceDiameterBetweenBP);
			if (libData.ContainsId(SetUpIdCommon.ApplyConeBreakoutResistanceCheck))
			{
				// ConvertConeBreakoutCheckType is called on libData before the value is read, so
				// the switch sees the stored value after that call.
				ConvertConeBreakoutCheckType(libData);
				// The four listed options map to themselves. WarningsAndErrors and any unlisted
				// value fall back to ForNonWeldedHeadBolts_Errors; for example, a stored
				// WarningsAndErrors becomes ForNonWeldedHeadBolts_Errors.
				switch (libData.ReadEnum<ConeBreakoutCheckType>(SetUpIdCommon.ApplyConeBreakoutResistanceCheck))
				{
					case ConeBreakoutCheckType.ForNonWeldedHeadBolts_Errors:
						codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.ForNonWeldedHeadBolts_Errors;
						break;
					case ConeBreakoutCheckType.ForWeldedHeadBolts_Errors:
						codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.ForWeldedHeadBolts_Errors;
						break;
					case ConeBreakoutCheckType.ForNonWeldedHeadBolts_WarningsAndErrors_Sj250mm:
						codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.ForNonWeldedHeadBolts_WarningsAndErrors_Sj250mm;
						break;
					case ConeBreakoutCheckType.ForWeldedHeadBolts_WarningsAndErrors_Sj100mm:
						codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.ForWeldedHeadBolts_WarningsAndErrors_Sj100mm;
						break;
					case ConeBreakoutCheckType.WarningsAndErrors:
					default:
						codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.ForNonWeldedHeadBolts_Errors;
						break;
				}
			}
			if (libData.ContainsId(CodeSetupIdRUS.Structural_Fi))
			{
				steelSetupRUS.Structural_Fi = libData.ReadDouble(CodeSetupIdRUS.Structural_Fi);
			}
			if (libData.ContainsId(SetUpIdCommon.CrackedConcrete))
				codeSetup.CrackedConcrete = libData.ReadBool(SetUpIdCommon.CrackedConcrete);
			if (libData.ContainsId(SetUpIdCommon.WeldingTypeSNIP))
				codeSetup.WeldingTypeSNIP = libData.ReadEnum<WeldingTypeSNIP>(SetUpIdCommon.WeldingTypeSNIP);
			if (libData.ContainsId(SetUpIdCommon.PreloadedBoltsLoadTypeSNIP))
				codeSetup.PreloadedBoltsLoadTypeSNIP = libData.ReadEnum<PreloadedBoltsLoadTypeSNIP>(SetUpIdCommon.PreloadedBoltsLoadTypeSNIP);
			if (libData.ContainsId(SetUpIdCommon.FrictionJointServiceFactorSNIP))
				codeSetup.FrictionJointServiceFactorSNIP = libData.ReadEnum<FrictionJointServiceFactorSNIP>(SetUpIdCommon.FrictionJointServiceFactorSNIP);
			if (libData.ContainsId(SetUpIdCommon.AnchorsLoadTypeSNIP))
				codeSetup.AnchorsLoadTypeSNIP = libData.ReadDouble(SetUpIdCommon.AnchorsLoadTypeSNIP);
			if (libData.ContainsId(SetUpIdCommon.coeffPryOutK))
				codeSetup.CoeffPryOutK = libData.ReadDouble(SetUpIdCommon.coeffPryOutK);
			if (libData.ContainsId(SetUpIdCommon.gammaBt))
				codeSetup.GammaBt = libData.ReadDouble(SetUpIdCommon.gammaBt);
			if (libData.ContainsId(SetUpIdCommon.gammaNp))
				codeSetup.GammaNp = libData.ReadDouble(SetUpIdCommon.gammaNp);
			if (libData.ContainsId(SetUpIdCommon.gammaNc))
				codeSetup.GammaNc = libData.ReadDouble(SetUpIdCommon.gammaNc);
			if (libData.ContainsId(SetUpIdCommon.gammaVcp))
				codeSetup.GammaVcp = libData.ReadDouble(SetUpIdCommon.gammaVcp);
			if (libData.ContainsId(SetUpIdCommon.gammaVc))
				codeSetup.GammaVc = libData.ReadDouble(SetUpIdCommon.gammaVc);
            if (libData.ContainsId(SetUpIdCommon.FrictionFactor))
				codeSetup.FrictionCoefficient = libData.ReadDouble(SetUpIdCommon.FrictionFactor);

			ToSMCommon(codeSetup, libData);
		}

		/// <summary>
		/// Unlike the readers below, this one reads the id without a ContainsId check.
		/// </summary>
		public double PlasticStrain(LibItemData libData)
		{
			double value = libData.ReadDouble((int)SetUpIdCommon.CheckLevelPstrain);
			return value;
		}

		/// <summary>
		/// Returns false when the id is absent, so a missing entry reads the same as an unticked
		/// box.
		/// </summary>
		public bool CheckDetailing(LibItemData libData)
		{
			return libData.ContainsId((int)SetUpIdCommon.CheckDetailing) && libData.ReadBool((int)SetUpIdCommon.CheckDetailing);
		}

		/// <summary>
		/// Returns 0 when the id is absent, not the define default of 1.0.
		/// </summary>
		public double Structural_Fi(LibItemData libData)
		{
			if (libData.ContainsId((int)CodeSetupIdRUS.Structural_Fi))
				return libData.ReadDouble((int)CodeSetupIdRUS.Structural_Fi);
			return 0;
		}

		/// <summary>
		/// The field is stored as an int (default 8) and returned as a double.
		/// </summary>
		public double AnchorLenStiff(LibItemData libData)
		{
			return Convert.ToDouble(libData.ReadInt((int)SetUpIdCommon.AnchorLenStiff));
		}

		/// <summary>
		/// Returns the stored enum as a string from the non-generic ReadEnum, or an empty string
		/// when the id is absent; the next two readers work the same way.
		/// </summary>
		public string GetPreloadedBoltsLoadTypeSNIP(LibItemData libData)
		{
			if (libData.ContainsId(SetUpIdCommon.PreloadedBoltsLoadTypeSNIP))
				return libData.ReadEnum(SetUpIdCommon.PreloadedBoltsLoadTypeSNIP);
			return string.Empty;
		}

		public string GetWeldingTypeSNIP(LibItemData libData)
		{
			if (libData.ContainsId(SetUpIdCommon.WeldingTypeSNIP))
				return libData.ReadEnum(SetUpIdCommon.WeldingTypeSNIP);
			return string.Empty;
		}

		public string GetFrictionJointServiceFactorSNIP(LibItemData libData)
		{
			if (libData.ContainsId(SetUpIdCommon.FrictionJointServiceFactorSNIP))
				return libData.ReadEnum(SetUpIdCommon.FrictionJointServiceFactorSNIP);
			return string.Empty;
		}

		/// <summary>
		/// Option tables passed to AddEnum in CreateMyDefine. Each record pairs an enum value with
		/// its resource label, and a default given to AddEnum should be one of these values.
		/// </summary>
		protected static EnumRec<PreloadedBoltsLoadTypeSNIP>[] GetEnumPreloadedBoltsLoadTypeSNIP = new EnumRec<PreloadedBoltsLoadTypeSNIP>[]
		{
			new EnumRec<PreloadedBoltsLoadTypeSNIP>(PreloadedBoltsLoadTypeSNIP.Static, Properties.Resources.LoadTypeStatic),
			new EnumRec<PreloadedBoltsLoadTypeSNIP>(PreloadedBoltsLoadTypeSNIP.Dynamic, Properties.Resources.LoadTypeDynamic)
		};

		protected static EnumRec<WeldingTypeSNIP>[] GetEnumWeldingTypeSNIP = new EnumRec<WeldingTypeSNIP>[]
		{
			new EnumRec<WeldingTypeSNIP>(WeldingTypeSNIP.Manual_MachineBigRodDiam, Properties.Resources.WeldType_Manual),//0
			new EnumRec<WeldingTypeSNIP>(WeldingTypeSNIP.Machine_SmallRodDiam, Properties.Resources.WeldType_MachineSmallRodDiam),//1
			new EnumRec<WeldingTypeSNIP>(WeldingTypeSNIP.Automatic_Machine_Mixture, Properties.Resources.WeldType_AutomaticAndMachine),//2
			new EnumRec<WeldingTypeSNIP>(WeldingTypeSNIP.Automatic, Properties.Resources.WeldType_Automatic)//3
		};

		/// <summary>
		/// Four service factor options, starting with ProgramDetermined, which is the default in
		/// CreateMyDefine.
		/// </summary>
		protected static EnumRec<FrictionJointServiceFactorSNIP>[] GetEnumFrictionJointServiceFactorSNIP = new EnumRec<FrictionJointServiceFactorSNIP>[]
		{
			new EnumRec<FrictionJointServiceFactorSNIP>(FrictionJointServiceFactorSNIP.ProgramDetermined, Properties.Resources.SnipGammaB_ProgramDetermined),
			new EnumRec<FrictionJointServiceFactorSNIP>(FrictionJointServiceFactorSNIP.Gammab10, Properties.Resources.SnipGammaB_γb10),
			new EnumRec<FrictionJointServiceFactorSNIP>(FrictionJointServiceFactorSNIP.Gammab09, Properties.Resources.SnipGammaB_γb09),
			new EnumRec<FrictionJointServiceFactorSNIP>(FrictionJointServiceFactorSNIP.Gammab08, Properties.Resources.SnipGammaB_γb08)
		};

		/// <summary>
		/// Returns false when the id is absent.
		/// </summary>
		public bool StopAtLimitStrain(LibItemData libData)
		{
			return libData.ContainsId((int)SetUpIdCommon.StopAtLimitStrain) && libData.ReadBool((int)SetUpIdCommon.StopAtLimitStrain);
		}

		/// <summary>
		/// Copies form data into a ConnectionSetup. Structural_Fi is read without a ContainsId
		/// check, and only when the steel setup is a SteelSetupRUS. The other values are copied
		/// only if present, and ToIOMCommon runs last.
		/// </summary>
		public override void ToIOM(LibItemData libItemData, ConnectionSetup connectionSetup)
		{
			var steelSeupIOM = connectionSetup.SteelSetup as SteelSetupRUS;
			if (steelSeupIOM != null)
			{
				steelSeupIOM.Structural_Fi = libItemData.ReadDouble(CodeSetupIdRUS.Structural_Fi);
			}

			if (libItemData.ContainsId(SetUpIdCommon.CheckDetailing))
				connectionSetup.CheckDetailing = libItemData.ReadBool(SetUpIdCommon.CheckDetailing);
			if (libItemData.ContainsId(SetUpIdCommon.ApplyConeBreakoutResistanceCheck))
			{
				// Converts from the PrideZa enum to the SyneLin.OpenModel enum, member by member
				// with the same names. As in ToSM, WarningsAndErrors and unlisted values become
				// ForNonWeldedHeadBolts_Errors.
				switch (libItemData.ReadEnum<ConeBreakoutCheckType>(SetUpIdCommon.ApplyConeBreakoutResistanceCheck))
				{
					case ConeBreakoutCheckType.ForNonWeldedHeadBolts_Errors:
						connectionSetup.ApplyConeBreakoutCheck = SyneLin.OpenModel.ConeBreakoutCheckType.ForNonWeldedHeadBolts_Errors;
						break;
					case ConeBreakoutCheckType.ForWeldedHeadBolts_Errors:
						connectionSetup.ApplyConeBreakoutCheck = SyneLin.OpenModel.ConeBreakoutCheckType.ForWeldedHeadBolts_Errors;
						break;
					case ConeBreakoutCheckType.ForNonWeldedHeadBolts_WarningsAndErrors_Sj250mm:
						connectionSetup.ApplyConeBreakoutCheck = SyneLin.OpenModel.ConeBreakoutCheckType.ForNonWeldedHeadBolts_WarningsAndErrors_Sj250mm;
						break;
					case ConeBreakoutCheckType.ForWeldedHeadBolts_WarningsAndErrors_Sj100mm:
						connectionSetup.ApplyConeBreakoutCheck = SyneLin.OpenModel.ConeBreakoutCheckType.ForWeldedHeadBolts_WarningsAndErrors_Sj100mm;
						break;
					case ConeBreakoutCheckType.WarningsAndErrors:
					default:
						connectionSetup.ApplyConeBreakoutCheck = SyneLin.OpenModel.ConeBreakoutCheckType.ForNonWeldedHeadBolts_Errors;
						break;
				}
			}
			// The form's StiffnessFrameBraced value is stored in the model's BracedSystem
			// property, the reverse of the copy in FromIOM.
			if (libItemData.ContainsId(SetUpIdCommon.StiffnessFrameBraced))
				connectionSetup.BracedSystem = libItemData.ReadBool(SetUpIdCommon.StiffnessFrameBraced);

			ToIOMCommon(connectionSetup, libItemData);
		}
	}
}
