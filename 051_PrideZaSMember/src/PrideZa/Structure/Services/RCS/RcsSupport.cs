/*
 * Maps a concrete check calculation kind to a result index, and that index to the identifier of
 * the class that computes it for the ec country code. The two lookups chain: GetCheckResultType
 * turns a CalculationType into a CheckResultInx, and GetCalculatorId turns that index into a
 * calculator GUID. For example, CalculationType.Shear gives CheckResultInx.AdmShearForce, which
 * for CountryCode.ec yields the GUID of CheckShearEC2. Values without a mapping end as Unknown or
 * Guid.Empty. The class also holds fixed names for its data directory and files.
 */
using CI.CrossSectionTypes.Entities;
using GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2;
using CI.StructuralElements;
using GALVENO.UI.Services.Concrete.Results;
using Microsoft.Win32;
using System;

namespace PrideZa.Structure.Services.RCS
{
    public static class RcsSupport
    {
        /// <summary>
        /// Fixed names for the data directory, the model database file and the result file. Because
        /// they are const, their values are compiled into any code that references them.
        /// </summary>
        public const string DatabaseFileName = "StructuralModel.dbs";
        public const string ResultFileName = "Result.rcr";
        public const string DataDirectory = "Rcs";

        public static Guid ResConcreteCheckGUID = new Guid("BB8CA689-F436-49B4-AD81-94850C9A2E3D");        

        /// <summary>
        /// Several calculation types map onto one index. The deformation and corrosion types share
        /// AdmStressCompressionConcrete, and the three cracking types share AdmCrackingMoment. For
        /// example, ULS gives SlsEquivalentForce and FailureXY gives SlsQuasipermanentForce, and
        /// callers work with these indices rather than with the calculation type names.
        /// </summary>
        public static GALVENO.UI.Services.Concrete.Results.CheckResultInx GetCheckResultType(GALVENO.Results.Checks.CalculationType calculationType)
        {
            switch (calculationType)
            {
                case GALVENO.Results.Checks.CalculationType.Unknown:                     return CheckResultInx.Unknown;
                case GALVENO.Results.Checks.CalculationType.ULS:                         return CheckResultInx.SlsEquivalentForce;
                case GALVENO.Results.Checks.CalculationType.SLS:                         return CheckResultInx.SlsRequiredForce;
                case GALVENO.Results.Checks.CalculationType.Shear:                       return CheckResultInx.AdmShearForce;
                case GALVENO.Results.Checks.CalculationType.Torsion:                     return CheckResultInx.AdmTorsionForce;
                case GALVENO.Results.Checks.CalculationType.Interaction:                 return CheckResultInx.AdmInteraction;
                case GALVENO.Results.Checks.CalculationType.FatigueCheck:                return CheckResultInx.FatigueForce;

                case GALVENO.Results.Checks.CalculationType.SLSDefTotalForce:
                case GALVENO.Results.Checks.CalculationType.SLSDefDynamicForce:
                case GALVENO.Results.Checks.CalculationType.CheckSLSCorrosion:           return CheckResultInx.AdmStressCompressionConcrete;

                case GALVENO.Results.Checks.CalculationType.Cracking:
                case GALVENO.Results.Checks.CalculationType.CrackingLongTerm:
                case GALVENO.Results.Checks.CalculationType.CrackingShortTerm:           return CheckResultInx.AdmCrackingMoment;

                case GALVENO.Results.Checks.CalculationType.Displacement:                return CheckResultInx.SlsDisplacement;
                case GALVENO.Results.Checks.CalculationType.FailureXY:                   return CheckResultInx.SlsQuasipermanentForce;
                case GALVENO.Results.Checks.CalculationType.CheckDetailing:              return CheckResultInx.AdmDetailingRebar;
                case GALVENO.Results.Checks.CalculationType.FireDesign:                  return CheckResultInx.XRTableResistance;

                // CheckBeam, CheckColumn and CheckSlab are listed explicitly but share the default
                // branch. Like any value not listed, they give Unknown.
                case GALVENO.Results.Checks.CalculationType.CheckBeam:
                case GALVENO.Results.Checks.CalculationType.CheckColumn:
                case GALVENO.Results.Checks.CalculationType.CheckSlab:
                default:                                                            return CheckResultInx.Unknown; // default
            }
        }


        /// <summary>
        /// ForceAction and Unknown give Guid.Empty before the code is even checked, and so does
        /// every country code other than ec. Only ec reaches the per-index table.
        /// </summary>
        public static Guid GetCalculatorId(CheckResultInx calculationType, GALVENO.CountryCode code)
        {
            if (calculationType == CheckResultInx.ForceAction || calculationType == CheckResultInx.Unknown) return Guid.Empty;

            if (code == GALVENO.CountryCode.ec) return GetCalculatiorIdEc2(calculationType);
            return Guid.Empty;
        }

        /// <summary>
        /// Each case returns the Type.GUID of a check class, which takes its value from a
        /// GuidAttribute on that class when one is present. Several indices can share one class;
        /// for example, all four shear indices yield the GUID of CheckShearEC2.
        /// </summary>
        private static Guid GetCalculatiorIdEc2(CheckResultInx calculationType)
        {
            switch (calculationType)
            {
                case CheckResultInx.SlsEquivalentForce:
                case CheckResultInx.AdmBrittleFailureForce:
                case CheckResultInx.AdmBrittleFailureStress:
                case CheckResultInx.AdmBrittleFailureConnection:
                    return typeof(CheckDiagramEC2).GUID;

                case CheckResultInx.SlsRequiredForce:
                    return typeof(CheckResponseEC2).GUID;

                case CheckResultInx.AdmShearForce:
                case CheckResultInx.AdmShearStirrups:
                case CheckResultInx.AdmShearTopRebar:
                case CheckResultInx.AdmShearBottomRebar:
                    return typeof(CheckShearEC2).GUID;

                case CheckResultInx.AdmTorsionForce:
                case CheckResultInx.AdmTorsionStirrups:
                case CheckResultInx.AdmTorsionLongBars:
                    return typeof(CheckTorsionEC2).GUID;

                case CheckResultInx.AdmInteraction:
                case CheckResultInx.AdmInteractionAdm:
                case CheckResultInx.AdmInteractionX:
                    return typeof(CheckInteractionEC2).GUID;

                // These seven stress indices, from both the Adm and Sls groups, all resolve to the
                // stress limitation calculator.
                case CheckResultInx.AdmStressCompressionConcrete:
                case CheckResultInx.AdmStressCompressionRebar:
                case CheckResultInx.SlsStressForce:
                case CheckResultInx.SlsStressConcrete:
                case CheckResultInx.SlsStressRebar:
                case CheckResultInx.SlsStressHighCycle:
                case CheckResultInx.SlsStressTendon:

                    return typeof(CheckStressLimitationEC2).GUID;

                case CheckResultInx.AdmCrackingMoment:
                case CheckResultInx.CrackingWidth:
                case CheckResultInx.CrackingSigmaCritical:
                case CheckResultInx.CrackingForce:
                case CheckResultInx.CrackingStress:
                case CheckResultInx.CrackingForceCritical:
                    return typeof(CheckCrackWidthEC2).GUID;

                case CheckResultInx.AdmDetailingRebar:
                    return typeof(CheckDetailingEC2).GUID;

                case CheckResultInx.SlsDisplacement:
                    return typeof(SlsDeflectionCalcEC2).GUID;

                case CheckResultInx.FatigueForce:
                    return typeof(CheckFatigueEC2).GUID;

                case CheckResultInx.SlsQuasipermanentForce:
                    return typeof(SLSBrittleFailureEc2_2).GUID;

                case CheckResultInx.XRTableResistance:
                    return typeof(CheckFireResistanceEC2).GUID;

                // Every index other than Unknown that GetCheckResultType can return has a case
                // above. This default is therefore reached only by indices produced elsewhere,
                // such as the stirrup or rebar variants that have no case here.
                default:
                    return Guid.Empty;
            }
        }
    }
}
