/*
 * Builds, from one anchor-check context, a nested chain of anchorage calculation decorators that
 * decides which anchor checks apply to a base plate. Each decorator class here wraps an existing
 * IAnchorageCalculation. In its constructor it registers, through the base class, its check
 * methods, a formula delegate and the context properties to display, and the isExecutable flag
 * marks whether that layer is active. AnchorageTypeFactory.GetAnchorageType starts from a plain
 * AnchorageCalculation and wraps it again and again, computing each flag from the code type, plate
 * contact type, ASD mode, anchor type and bolt forces. The axial force is first snapped by
 * GetAxialForce, so small forces can enable both tension-side and compression-side layers.
 */
using SyneLin.Connections.Data;
using System;
using System.Linq.Expressions;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionBasicTypes.Check.Anchorage.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.Check.Anchors;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Stand-off bending layer that compares the bolt moment against the moment resistance; the
    /// factory enables it only for a Gap contact with a positive bolt moment.
    /// </summary>
    public class AnchorageStandOffBendingCalculation : AnchorageCalculationDecorator
    {
        public AnchorageStandOffBendingCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
            : base(anchorsCalculation, isExecutable)
        {
			SetChecks(GetMethodInfo<IStandOffAnchorCommonChecks>((i) => i.StandOffBendingCapacityCheck()));
			// A method group is passed, so the formula generator is turned into a delegate here
			// and is not called while the constructor runs.
			SetFormulas(GetBendingCapacityFormula);
			SetViewProperties(
                GetPropertyName(() => CalculationContext.BoltMomentForce),
                GetPropertyName(() => CalculationContext.MomentResistance));
        }

        private string GetBendingCapacityFormula() => formulasGenerator.GetStandOffAnchorBendingCapacityFormula();
    }
		
	
    /// <summary>
    /// Registers the same two stand-off methods as AnchorageStandOffCompressionCalculation, with
    /// each boolean argument inverted; the factory enables it when the snapped axial force is zero
    /// or positive on a Gap contact.
    /// </summary>
    public class AnchorageStandOffTensionCalculation : AnchorageCalculationDecorator
    {
        public AnchorageStandOffTensionCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
            : base(anchorsCalculation, isExecutable)
        {
			SetChecks(
				GetMethodInfo<IStandOffAnchorCommonChecks>((i) => i.StandOffTensileCapacityCheck(false)),
				GetMethodInfo<IStandOffAnchorCommonChecks>((i) => i.StandOffCompressionCapacity(true)));
			SetFormulas(GetAxialTensileCapacityFormula);
			SetViewProperties(
                GetPropertyName(() => CalculationContext.BoltTensionResistance));
        }

        private string GetAxialTensileCapacityFormula() => formulasGenerator.GetStandOffAnchorAxialTensileCapacityFormula();
    }
		
	
    public class AnchorageStandOffShearCalculation : AnchorageCalculationDecorator
    {
        public AnchorageStandOffShearCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
            : base(anchorsCalculation, isExecutable)
        {
			SetChecks(GetMethodInfo<IStandOffAnchorCommonChecks>((i) => i.StandOffShearCapacityCheck()));
			SetFormulas(GetShearCapacityFormula);
			SetViewProperties(
                GetPropertyName(() => CalculationContext.BoltShearResistanceAnchor));
        }

        private string GetShearCapacityFormula() => formulasGenerator.GetStandOffAnchorShearCapacityFormula();
    }
		
	
    /// <summary>
    /// Compression counterpart of the stand-off tension layer, enabled by the factory when the
    /// snapped axial force is zero or negative on a Gap contact.
    /// </summary>
    public class AnchorageStandOffCompressionCalculation : AnchorageCalculationDecorator
    {
        public AnchorageStandOffCompressionCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
            : base(anchorsCalculation, isExecutable)
        {
			SetChecks(
				GetMethodInfo<IStandOffAnchorCommonChecks>((i) => i.StandOffTensileCapacityCheck(true)),
				GetMethodInfo<IStandOffAnchorCommonChecks>((i) => i.StandOffCompressionCapacity(false)));
			SetFormulas(GetAxialCompressionCapacityFormula);
			SetViewProperties(
                GetPropertyName(() => CalculationContext.BoltTensionForce),
                GetPropertyName(() => CalculationContext.CompressionResistance));
        }

        private string GetAxialCompressionCapacityFormula() => formulasGenerator.GetStandOffAnchorAxialCompressionCapacityFormula();
    }
		
	
    /// <summary>
    /// Adds no checks or formulas, only the bolt shear force as a view property, so enabling it
    /// shows the force without a capacity check of its own.
    /// </summary>
    public class AnchorageBaseShearForceCalculation : AnchorageCalculationDecorator
    {
        public AnchorageBaseShearForceCalculation(IAnchorageCalculation anchorsCalculation, bool isExecutable)
            : base(anchorsCalculation, isExecutable)
        {
			SetViewProperties(
                GetPropertyName(() => CalculationContext.BoltShearForce));
        }
    }
		
	
    public static class AnchorageTypeFactory
    {
        /// <summary>
        /// Each assignment wraps the previous value, so the order of construction below fixes the
        /// nesting: the plain AnchorageCalculation is innermost and AnchorageBearingCalculation,
        /// built last, is the returned outermost layer.
        /// </summary>
        public static IAnchorageCalculation GetAnchorageType(IAnchorCheckResData ctx)
        {
            IAnchorageCalculation anchorageBearingAndTensAndBendCheck = new AnchorageCalculation(ctx);

            // With a null context only the undecorated base calculation is returned; ctx is handed
            // to it before this test.
            if (ctx == null)
            {
                return anchorageBearingAndTensAndBendCheck;
            }

            // Snapped bolt tension force. A value of exactly 0 satisfies both the >= 0 and <= 0
            // conditions below, so tension and compression layers are enabled together, while the
            // layers tested with > 0 (cone tension, washer tension) stay off.
            double axialForce = GetAxialForce(ctx.BoltTensionForce);

            // True for CSN or SNIP when the base plate anchors differ in type. It switches off the
            // base and stand-off tension and compression, washer, base shear, lever-arm and
            // stand-off shear layers. ctx is used through an as-cast to IAnchorFormulasContext
            // here and below, so the context is expected to implement that interface too.
            bool isNotAnchorBearingTensionActive =
                (ctx.CodeType == CodeType.CSN || ctx.CodeType == CodeType.SNIP)
                && !(ctx as IAnchorFormulasContext).AreBasePlatesAnchorsOfSameType;

            // bearing tension check
            anchorageBearingAndTensAndBendCheck = new AnchorageBaseTensileForceCalculation(
                anchorageCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: axialForce >= 0);

            // ASD layer for contacts other than Gap; many layers below require !ctx.Asd and are
            // therefore off in ASD mode.
            anchorageBearingAndTensAndBendCheck = new AnchorageAiscAsdCalculation(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: ctx.Asd && ctx.BasePlateContactType != BasePlateContactType.Gap);

            // Non-ASD base tension for any contact other than Gap.
            anchorageBearingAndTensAndBendCheck = new AnchorageBaseTensionCalculation(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: axialForce >= 0 && ctx.BasePlateContactType != BasePlateContactType.Gap && !ctx.Asd && !isNotAnchorBearingTensionActive);

            // The Gap layers here and below ignore the ASD flag and depend only on the force sign
            // and the bearing-tension flag.
            anchorageBearingAndTensAndBendCheck = new AnchorageStandOffTensionCalculation(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: axialForce >= 0 && ctx.BasePlateContactType == BasePlateContactType.Gap && !isNotAnchorBearingTensionActive);

            anchorageBearingAndTensAndBendCheck = new AnchorageStandOffCompressionCalculation(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: axialForce <= 0 && ctx.BasePlateContactType == BasePlateContactType.Gap && !isNotAnchorBearingTensionActive);

            // cone breakout tension check
            bool isConeBreakoutTensionCheckActive = ApplyTensionConeBreakoutCheck((ctx as IAnchorFormulasContext).ConeBreakoutCheckType)
                && (ctx as IAnchorFormulasContext).AreBasePlatesAnchorsOfSameType;

            // The cone type must include tension and all anchors must be of the same type. The
            // force test is strict, so a snapped force of 0 skips this layer.
            anchorageBearingAndTensAndBendCheck = new AnchorageConeTensionCalculation(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: axialForce > 0 && isConeBreakoutTensionCheckActive && !ctx.Asd);

            // The washer base layer ignores the axial force sign. The washer tension layer below
            // also requires a strictly positive force.
            anchorageBearingAndTensAndBendCheck = new AnchorageWashersBaseCalculation(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: ctx.AnchorType != AnchorType.WeldMushroomHead && !ctx.Asd && !isNotAnchorBearingTensionActive);

            anchorageBearingAndTensAndBendCheck = new AnchorageWashersTensionCalculation(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: axialForce > 0 && ctx.AnchorType != (AnchorType.WeldMushroomHead) && !ctx.Asd && !isNotAnchorBearingTensionActive);

            // shear check
            anchorageBearingAndTensAndBendCheck = new AnchorageBaseShearForceCalculation(
                anchorageBearingAndTensAndBendCheck,
                ctx.BoltShearForce > 0 && ctx.ShearForceTransfer != ShearForceTransferMethods.ShearIron);

            // Base shear applies only to Fixed contact; lever-arm shear covers Mortar contact with
            // anchor bending transfer.
            anchorageBearingAndTensAndBendCheck = new AnchorageBaseShearCalculation(
                anchorageBearingAndTensAndBendCheck,
                ctx.BoltShearForce > 0 && ctx.BasePlateContactType == BasePlateContactType.Fixed && !ctx.Asd && !isNotAnchorBearingTensionActive);

            anchorageBearingAndTensAndBendCheck = new AnchorageLeverArmShearCalculation(
                anchorageBearingAndTensAndBendCheck,
                ctx.BoltShearForce > 0 &&
                ctx.BasePlateContactType == BasePlateContactType.Mortar &&
                ctx.ShearForceTransfer == ShearForceTransferMethods.AnchorBending &&
                !ctx.Asd && !isNotAnchorBearingTensionActive);

            // Stand-off shear for Gap contact, independent of the ASD flag.
            anchorageBearingAndTensAndBendCheck = new AnchorageStandOffShearCalculation(
                anchorageBearingAndTensAndBendCheck,
                ctx.BoltShearForce > 0 && ctx.BasePlateContactType == BasePlateContactType.Gap && !isNotAnchorBearingTensionActive);

            // cone breakout shear check
            bool isConeBreakoutShearCheckActive = ApplyShearConeBreakoutCheck((ctx as IAnchorFormulasContext).ConeBreakoutCheckType)
                && (ctx as IAnchorFormulasContext).AreBasePlatesAnchorsOfSameType;

            // Shear breakout needs a cone type that includes shear, same-type anchors and the
            // anchor bending transfer method.
            anchorageBearingAndTensAndBendCheck = new AnchorageShearBreakOutCalculation(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: ctx.BoltShearForce > 0 && isConeBreakoutShearCheckActive &&
                ctx.ShearForceTransfer == ShearForceTransferMethods.AnchorBending && !ctx.Asd);

            // Pry-out does not go through ApplyShearConeBreakoutCheck: any cone type other than
            // None enables it, provided the anchors can be checked and are of the same type.
            anchorageBearingAndTensAndBendCheck = new AnchoragePryOutCalculation(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: ctx.BoltShearForce > 0 &&
                !ctx.Asd &&
                ctx.CanAnchorsBeChecked &&
                (ctx as IAnchorFormulasContext).AreBasePlatesAnchorsOfSameType &&
                (ctx as IAnchorFormulasContext).ConeBreakoutCheckType != PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.None);

		    // bending moment
			anchorageBearingAndTensAndBendCheck = new AnchorageStandOffBendingCalculation(
                anchorageBearingAndTensAndBendCheck,
                ctx.BoltMomentForce > 0 && ctx.BasePlateContactType == BasePlateContactType.Gap);

            // Plain direct unity checks are for Fixed contact with codes other than EN and CSN. In
            // the extended layer that follows, && binds tighter than ||, so EN always qualifies
            // and CSN only when CanAnchorsBeChecked.
            anchorageBearingAndTensAndBendCheck = new AnchorageUnityChecksCalculationDirectAnchors(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: ctx.BasePlateContactType == BasePlateContactType.Fixed
                && ctx.CodeType != CodeType.EN && ctx.CodeType != CodeType.CSN && !ctx.Asd);

            // extended unity checks for Fixed plate contact
            anchorageBearingAndTensAndBendCheck = new AnchorageUnityChecksCalculationDirectAnchorsExtended(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: ctx.BasePlateContactType == BasePlateContactType.Fixed
                && (ctx.CodeType == CodeType.EN || ctx.CodeType == CodeType.CSN && ctx.CanAnchorsBeChecked));

            // The plain Mortar layer also excludes SNIP; EN, CSN and SNIP are handled by the
            // Mortar layers built after it.
            anchorageBearingAndTensAndBendCheck = new AnchorageUnityChecksCalculationMortarAnchors(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: ctx.BasePlateContactType == BasePlateContactType.Mortar
                && ctx.CodeType != CodeType.EN && ctx.CodeType != CodeType.CSN && ctx.CodeType != CodeType.SNIP && !ctx.Asd);

            // extended unity checks for Mortar plate contact
            anchorageBearingAndTensAndBendCheck = new AnchorageUnityChecksCalculationMortarAnchorsExtended(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: ctx.BasePlateContactType == BasePlateContactType.Mortar && (ctx.CodeType == CodeType.EN
                || ctx.CodeType == CodeType.CSN && ctx.CanAnchorsBeChecked));

            // extended unity checks for Mortar plate contact – SNIP
            anchorageBearingAndTensAndBendCheck = new AnchorageUnityChecksCalculationMortarAnchorsSNIP(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: ctx.BasePlateContactType == BasePlateContactType.Mortar &&
                ctx.CodeType == CodeType.SNIP &&
                ctx.CanAnchorsBeChecked);

            // Gap tension unity checks are split by code: this layer covers non-ASD codes other
            // than CSN, SNIP and EN. The next one covers ASD with any code, then EN or checkable
            // CSN, then checkable SNIP.
            anchorageBearingAndTensAndBendCheck = new AnchorageUnityChecksCalculationStandOffAnchorsInTension(
   anchorsCalculation: anchorageBearingAndTensAndBendCheck,
    isExecutable: axialForce >= 0 && ctx.BasePlateContactType == BasePlateContactType.Gap
                 && !ctx.Asd && ctx.CodeType != SyneLin.WsLibCssService.CodeType.CSN
                 && ctx.CodeType != SyneLin.WsLibCssService.CodeType.SNIP && ctx.CodeType != SyneLin.WsLibCssService.CodeType.EN);

            anchorageBearingAndTensAndBendCheck = new AnchorageUnityChecksCalculationStandOffAnchorsInTensionAsd(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: axialForce >= 0 && ctx.BasePlateContactType == BasePlateContactType.Gap && ctx.Asd);

            anchorageBearingAndTensAndBendCheck = new AnchorageUnityChecksCalculationStandOffAnchorsInTensionExtended(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: axialForce >= 0 && ctx.BasePlateContactType == BasePlateContactType.Gap
                    && (ctx.CodeType == CodeType.EN || ctx.CodeType == CodeType.CSN && ctx.CanAnchorsBeChecked));

            anchorageBearingAndTensAndBendCheck = new AnchorageUnityChecksCalculationStandOffAnchorsInTensionSNIP(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: axialForce >= 0 && ctx.BasePlateContactType == BasePlateContactType.Gap
                && ctx.CodeType == CodeType.SNIP
                && ctx.CanAnchorsBeChecked);

	        // Non-ASD compression for codes other than SNIP, with CSN only when the anchors can be
	        // checked; EN and the other codes pass without that condition.
	        anchorageBearingAndTensAndBendCheck = new AnchorageUnityChecksCalculationStandOffAnchorsInCompression(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: axialForce <= 0 && ctx.BasePlateContactType == BasePlateContactType.Gap
                && !ctx.Asd && ctx.CodeType != CodeType.SNIP && (ctx.CodeType != CodeType.CSN || (ctx.CodeType == CodeType.CSN && ctx.CanAnchorsBeChecked)));

            // The SNIP compression layer is gated on same-type anchors instead of
            // CanAnchorsBeChecked.
            anchorageBearingAndTensAndBendCheck = new AnchorageUnityChecksCalculationStandOffAnchorsInCompressionSNIP(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: axialForce <= 0 && ctx.BasePlateContactType == BasePlateContactType.Gap && ctx.CodeType == CodeType.SNIP && (ctx as IAnchorFormulasContext).AreBasePlatesAnchorsOfSameType);
		
			anchorageBearingAndTensAndBendCheck = new AnchorageUnityChecksCalculationStandOffAnchorsInCompressionAsd(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: axialForce <= 0 && ctx.BasePlateContactType == BasePlateContactType.Gap && ctx.Asd);

            // Always enabled and built last, so it is the outermost layer of every chain returned
            // for a non-null context.
            anchorageBearingAndTensAndBendCheck = new AnchorageBearingCalculation(
                anchorsCalculation: anchorageBearingAndTensAndBendCheck,
                isExecutable: true);

            return anchorageBearingAndTensAndBendCheck;
        }

        public static bool ApplyTensionConeBreakoutCheck(ConeBreakoutCheckType coneBreakoutCheckType)
        {
            // HasFlag on the combined mask returns true when each bit set in the argument is also
            // set in Tension|Both, so Tension and Both both pass.
            return (ConeBreakoutCheckType.Tension | ConeBreakoutCheckType.Both).HasFlag(coneBreakoutCheckType);
        }

        public static bool ApplyShearConeBreakoutCheck(ConeBreakoutCheckType coneBreakoutCheckType)
        {
            // Same test as the tension variant, using the mask Shear|Both.
            return (ConeBreakoutCheckType.Shear | ConeBreakoutCheckType.Both).HasFlag(coneBreakoutCheckType);
        }

        /// <summary>
        /// Forces below 100 in magnitude are snapped to the nearest multiple of 100 with
        /// Math.Round's default to-even midpoint. For example 40 gives round(0.4)=0, so 0; 60 gives
        /// 1, so 100; -70 gives -100; 50 gives round(0.5)=0, so 0. Any magnitude up to 50 therefore
        /// becomes 0, while 150 is outside the band and is returned unchanged.
        /// </summary>
        public static double GetAxialForce(double calculatedAxialForce)
        {
            // Serves both as the absolute band limit and as the rounding step, in the units of the
            // force passed in.
            double percentualTolerance = 100;
            if (Math.Abs(calculatedAxialForce) < percentualTolerance)
                return Math.Round(calculatedAxialForce / percentualTolerance) * percentualTolerance;

            return calculatedAxialForce;
        }
    }
		
	
    /// <summary>
    /// Tension-shear interaction layer. isExecutable defaults to true when omitted, but the factory
    /// always passes an explicit flag.
    /// </summary>
    public class AnchorageUnityChecksCalculationDirectAnchors : AnchorageCalculationDecorator
    {
        public AnchorageUnityChecksCalculationDirectAnchors(IAnchorageCalculation anchorsCalculation, bool isExecutable = true)
            : base(anchorsCalculation, isExecutable)
        {
			// A single interaction check, displayed next to the maximum tension and shear unity
			// checks that feed it.
			SetChecks(GetMethodInfo<IAnchorCommonChecks>((i) => i.InteractionTensionShearCheck()));
			SetFormulas(GetInteractionFormula);
			SetViewProperties(
                GetPropertyName(() => CalculationContext.UnityCheckTensionMax),
                GetPropertyName(() => CalculationContext.UnityCheckShearMax),
                GetPropertyName(() => CalculationContext.InteractionTensionShear));
        }

        private string GetInteractionFormula() => formulasGenerator.GetTensionShearInteractionFormula();
    }
		
	
}
