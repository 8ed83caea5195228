/*
 * Sorts presentation states into check and result views on one side and all other states on the
 * other, using an explicit list.
 */
using CI.Common;

namespace GALVENO.ConcServicePresentation
{
    internal static class ConcServicePresentStateHelper
    {
        /// <summary>
        /// Returns true for the 27 listed states, which cover the ULS and SLS checks, fatigue,
        /// detailing, section characteristics, creep and shrinkage, losses, redistribution, fire
        /// resistance and AllResults. Any member not listed falls to default and returns false, so
        /// a new result state counts as a check only once it is added here.
        /// </summary>
        internal static bool IsCheck(ConcServicePresentStateEnum state) {
            switch (state)
            {
                case ConcServicePresentStateEnum.SectionCheck:
                case ConcServicePresentStateEnum.UlsCheck:
                case ConcServicePresentStateEnum.UlsCheckDiagram:
                case ConcServicePresentStateEnum.UlsCheckResponse:
                case ConcServicePresentStateEnum.UlsCheckShear:
                case ConcServicePresentStateEnum.UlsCheckTorsion:
                case ConcServicePresentStateEnum.UlsCheckInteraction:
                case ConcServicePresentStateEnum.UlsCheckLateralShear:
                case ConcServicePresentStateEnum.SlsCheck:
                case ConcServicePresentStateEnum.SlsCheckStressLimitation:
                case ConcServicePresentStateEnum.SlsCheckCrackWidth:
                case ConcServicePresentStateEnum.SlsCheckStiffness:
                case ConcServicePresentStateEnum.SlsCheckDeflections:
                case ConcServicePresentStateEnum.SlsCheckBrittleFailure:
                case ConcServicePresentStateEnum.CheckFatigue:
                case ConcServicePresentStateEnum.UlsDetailing:
                case ConcServicePresentStateEnum.MNKappaDiagram:
                case ConcServicePresentStateEnum.CrossSectionCharacteristics:
                case ConcServicePresentStateEnum.ConcreteCover:
                case ConcServicePresentStateEnum.CreepAndShrinkage:
                case ConcServicePresentStateEnum.LinearStress:
                case ConcServicePresentStateEnum.LongTermLosses:
                case ConcServicePresentStateEnum.StateOfCrossSection:
                case ConcServicePresentStateEnum.Redistribution:
                case ConcServicePresentStateEnum.SectionCheckDiagram:
                case ConcServicePresentStateEnum.FireResistance:
                case ConcServicePresentStateEnum.AllResults:
                    return true;
                default:
                    return false;
            }
        }
    }
}
