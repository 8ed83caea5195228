/*
 * Presents one slab load row: the constructor picks, by combination type, one InputLoadSlab from
 * an InputLoadsSlab together with its use flag, and the force and direction properties read and
 * write that load's fields directly. The Use setter writes a changed flag back to InputLoadsSlab
 * through SetUseValue, which picks the flag from the load's own CombiType. Both fatigue rows share
 * the UseFatigue flag, so the setter refreshes the cached value for them before comparing.
 */
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation
{
    public class InputLoadSlabVM
    {
        /// <summary>
        /// Kept so SetUseValue can write the use flags back; the force values live on inputLoad.
        /// </summary>
        InputLoadsSlab loads;
        bool use;
        InputLoadSlab inputLoad;
        /// <summary>
        /// A combination type not listed here leaves inputLoad null and use false; the force,
        /// direction and CombiType properties dereference inputLoad and need it set.
        /// </summary>
        public InputLoadSlabVM(InputLoadsSlab loads, CombinationType combinationType)
        {
            this.loads = loads;
            if (combinationType == CombinationType.FundamentalCombination)
            {
                use = loads.UseFundamental;
                inputLoad = loads.ULSLoad;
            }
            if (combinationType == CombinationType.AccidentalCombination)
            {
                use = loads.UseAccidental;
                inputLoad = loads.AccidentalLoad;
            }
            if (combinationType == CombinationType.FatigueLoadCombination)
            {
                use = loads.UseFatigue;
                inputLoad = loads.FatigueLoad;
            }
            if (combinationType == CombinationType.FatigueCyclicLoadCombination)
            {
                use = loads.UseFatigue;
                inputLoad = loads.FatigueCyclicLoad;
            }
            if (combinationType == CombinationType.CharacteristicCombination)
            {
                use = loads.UseCharacteristic;
                inputLoad = loads.CharacteristicLoad;
            }
            if (combinationType == CombinationType.FrequentCombination)
            {
                use = loads.UseFrequent;
                inputLoad = loads.FrequentLoad;
            }
            if (combinationType == CombinationType.QuasiPermanentCombination)
            {
                use = loads.UseQuasiPermanent;
                inputLoad = loads.QuasiPermanentLoad;
            }
            if (combinationType == CombinationType.FireCombination)
            {
                use = loads.UseFireResistance;
                inputLoad = loads.FireResistanceLoad;
            }
        }

        public bool Use
        {
            get { return use; }
            set
            {
                // Example: both fatigue rows start with use true; the first is set to false and
                // writes UseFatigue false. When the second is then set to true, the refresh reads
                // false, the values differ and true is written back; with its stale true the
                // comparison would match and UseFatigue would stay false.
                if (inputLoad != null && (inputLoad.CombiType == CombinationType.FatigueLoadCombination || inputLoad.CombiType == CombinationType.FatigueCyclicLoadCombination))
                    use = loads.UseFatigue;
                // Only a real change reaches SetUseValue, so setting the current value leaves
                // InputLoadsSlab untouched.
                if (value != use)
                {
                    use = value;
                    SetUseValue();
                }
            }
        }
        /// <summary>
        /// Direction settings go straight to the load object taken in the constructor; no
        /// write-back step is needed.
        /// </summary>
        public TypeCheckDirection TypeCheckDirection
        {
            get { return inputLoad.TypeCheckDirection; }
            set { inputLoad.TypeCheckDirection = value; }
        }
        public double UserDirection
        {
            get { return inputLoad.UserDirection; }
            set { inputLoad.UserDirection = value; }
        }
        public CombinationType CombiType
        {
            get { return inputLoad.CombiType; }
            // Changing CombiType also changes which flag SetUseValue writes on the next Use
            // change.
            set { inputLoad.CombiType = value; }
        }

        public double Mx
        {
            // Every force property casts LoadImpulse with as, so LoadImpulse must be an
            // InternalForceMember2D; any other type yields null and the member access throws
            // NullReferenceException.
            get { return (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).Mx; }
            set { (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).Mx = value; }
        }
        public double My
        {
            get { return (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).My; }
            set { (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).My = value; }
        }
        public double Mxy
        {
            get { return (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).Mxy; }
            set { (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).Mxy = value; }
        }

        public double Nx
        {
            get { return (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).Nx; }
            set { (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).Nx = value; }
        }
        public double Ny
        {
            get { return (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).Ny; }
            set { (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).Ny = value; }
        }
        public double Nxy
        {
            get { return (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).Nxy; }
            set { (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).Nxy = value; }
        }

        public double Qx
        {
            get { return (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).Qx; }
            set { (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).Qx = value; }
        }
        public double Qy
        {
            get { return (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).Qy; }
            set { (inputLoad.LoadImpulse as CI.Common.InternalForceMember2D).Qy = value; }
        }

        /// <summary>
        /// Each check runs on its own, but CombiType holds one value, so at most one flag is
        /// written; a type not listed writes nothing.
        /// </summary>
        private void SetUseValue()
        {
            if (inputLoad.CombiType == CombinationType.FundamentalCombination)
            { loads.UseFundamental = use; }
            if (inputLoad.CombiType == CombinationType.AccidentalCombination)
            { loads.UseAccidental = use; }
            if (inputLoad.CombiType == CombinationType.FatigueLoadCombination)
            { loads.UseFatigue = use; }
            // Changing Use on either fatigue row sets the shared UseFatigue flag. The sibling row
            // reads it again in its Use setter before comparing.
            if (inputLoad.CombiType == CombinationType.FatigueCyclicLoadCombination)
            { loads.UseFatigue = use; }
            if (inputLoad.CombiType == CombinationType.CharacteristicCombination)
            { loads.UseCharacteristic = use; }
            if (inputLoad.CombiType == CombinationType.FrequentCombination)
            { loads.UseFrequent = use; }
            if (inputLoad.CombiType == CombinationType.QuasiPermanentCombination)
            { loads.UseQuasiPermanent = use; }
            if (inputLoad.CombiType == CombinationType.FireCombination)
            { loads.UseFireResistance = use; }
        }
    }
}
