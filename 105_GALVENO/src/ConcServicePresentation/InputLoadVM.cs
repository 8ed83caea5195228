/*
 * Presents one section load row over an InputLoads object: the constructor picks one InputLoad and
 * its use flag from the pair of combination type and load type, and the six force properties read
 * and write that load's impulse as an InternalForce. The Use setter writes a changed flag back
 * through SetUseValue, which picks the flag from the load's own CombiType and, for the permanent
 * rows, its LoadType. Both fatigue rows share UseFatigue, so the setter refreshes the cached value
 * for them before comparing.
 */
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;

namespace GALVENO.ConcServicePresentation
{
    public class InputLoadVM
    {
        InputLoads loads;
        bool use;
        InputLoad inputLoad;
        /// <summary>
        /// A row matches only when both arguments fit: most combinations need LoadType.None,
        /// PermanentCombinationULS needs Permanent and PermanentCombinationSLS needs
        /// PermanentSupportDisplacement. Example: FundamentalCombination with LoadType.Permanent
        /// matches nothing, leaving inputLoad null and use false, and the force and CombiType
        /// properties then need a non-null load.
        /// </summary>
        public InputLoadVM(InputLoads loads, CombinationType combinationType, LoadType loadType)
        {
            this.loads = loads;
            if (combinationType == CombinationType.FundamentalCombination && loadType == LoadType.None)
            {
                use = loads.UseFundamental;
                inputLoad = loads.ULSLoad;
            }
            if (combinationType == CombinationType.AccidentalCombination && loadType == LoadType.None)
            {
                use = loads.UseAccidental;
                inputLoad = loads.AccidentalLoad;
            }
            if (combinationType == CombinationType.FatigueLoadCombination && loadType == LoadType.None)
            {
                use = loads.UseFatigue;
                inputLoad = loads.FatigueLoad;
            }
            if (combinationType == CombinationType.FatigueCyclicLoadCombination && loadType == LoadType.None)
            {
                use = loads.UseFatigue;
                inputLoad = loads.FatigueCyclicLoad;
            }
            if (combinationType == CombinationType.CharacteristicCombination && loadType == LoadType.None)
            {
                use = loads.UseCharacteristic;
                inputLoad = loads.CharacteristicLoad;
            }
            if (combinationType == CombinationType.FrequentCombination && loadType == LoadType.None)
            {
                use = loads.UseFrequent;
                inputLoad = loads.FrequentLoad;
            }
            if (combinationType == CombinationType.QuasiPermanentCombination && loadType == LoadType.None)
            {
                use = loads.UseQuasiPermanent;
                inputLoad = loads.QuasiPermanentLoad;
            }
            if (combinationType == CombinationType.PermanentCombinationULS && loadType == LoadType.Permanent)
            {
                use = loads.UsePermanentULS;
                inputLoad = loads.PermanentULS;
            }
            if (combinationType == CombinationType.PermanentCombinationSLS && loadType == LoadType.PermanentSupportDisplacement)
            {
                // The SLS permanent row shows Permanent_Gkj with the UsePermanentSLS flag.
                use = loads.UsePermanentSLS;
                inputLoad = loads.Permanent_Gkj;
            }
            if (combinationType == CombinationType.FireCombination && loadType == LoadType.None)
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
                // Example: both fatigue rows start false; the first is set to true and writes
                // UseFatigue true. Setting the second to true then reads true, finds no change and
                // writes nothing, as the flag is already right; setting it to false reads true,
                // differs, and clears the shared flag.
                if (inputLoad != null && (inputLoad.CombiType == CombinationType.FatigueLoadCombination || inputLoad.CombiType == CombinationType.FatigueCyclicLoadCombination))
                    use = loads.UseFatigue;
                // Only a real change reaches SetUseValue, so repeating the current value writes
                // nothing.
                if (value != use)
                {
                    use = value;
                    SetUseValue();
                }
            }
        }

        public CombinationType CombiType
        {
            get { return inputLoad.CombiType; }
            // Changing CombiType also changes which flag SetUseValue writes next, and for the
            // permanent rows the LoadType must still match.
            set { inputLoad.CombiType = value; }
        }

        public double N
        {
            // Each force property casts LoadImpulse with as, so it must be an InternalForce; any
            // other type gives null and the access throws NullReferenceException.
            get { return (inputLoad.LoadImpulse as CI.Common.InternalForce).N; }
            set { (inputLoad.LoadImpulse as CI.Common.InternalForce).N = value; }
        }
        public double Qy
        {
            get { return (inputLoad.LoadImpulse as CI.Common.InternalForce).Qy; }
            set { (inputLoad.LoadImpulse as CI.Common.InternalForce).Qy = value; }
        }
        public double Qz
        {
            get { return (inputLoad.LoadImpulse as CI.Common.InternalForce).Qz; }
            set { (inputLoad.LoadImpulse as CI.Common.InternalForce).Qz = value; }
        }
        public double Mx
        {
            get { return (inputLoad.LoadImpulse as CI.Common.InternalForce).Mx; }
            set { (inputLoad.LoadImpulse as CI.Common.InternalForce).Mx = value; }
        }
        public double My
        {
            get { return (inputLoad.LoadImpulse as CI.Common.InternalForce).My; }
            set { (inputLoad.LoadImpulse as CI.Common.InternalForce).My = value; }
        }
        public double Mz
        {
            get { return (inputLoad.LoadImpulse as CI.Common.InternalForce).Mz; }
            set { (inputLoad.LoadImpulse as CI.Common.InternalForce).Mz = value; }
        }

        /// <summary>
        /// CombiType holds one value, so at most one flag is written. The permanent branches also
        /// test LoadType, so a PermanentCombinationULS load whose LoadType is not Permanent writes
        /// no flag.
        /// </summary>
        private void SetUseValue()
        {
            if (inputLoad.CombiType == CombinationType.FundamentalCombination)
            { loads.UseFundamental = use; }
            if (inputLoad.CombiType == CombinationType.AccidentalCombination)
            { loads.UseAccidental = use; }
            if (inputLoad.CombiType == CombinationType.FatigueLoadCombination)
            { loads.UseFatigue = use; }
            // Clearing Use on one fatigue row also clears it for the other row, whose Use setter
            // reads the shared flag again before comparing.
            if (inputLoad.CombiType == CombinationType.FatigueCyclicLoadCombination)
            { loads.UseFatigue = use; }
            if (inputLoad.CombiType == CombinationType.CharacteristicCombination)
            { loads.UseCharacteristic = use; }
            if (inputLoad.CombiType == CombinationType.FrequentCombination)
            { loads.UseFrequent = use; }
            if (inputLoad.CombiType == CombinationType.QuasiPermanentCombination)
            { loads.UseQuasiPermanent = use; }
            if (inputLoad.CombiType == CombinationType.PermanentCombinationULS && inputLoad.LoadType == LoadType.Permanent)
            { loads.UsePermanentULS = use; }
            if (inputLoad.CombiType == CombinationType.PermanentCombinationSLS && inputLoad.LoadType == LoadType.PermanentSupportDisplacement)
            { loads.UsePermanentSLS = use; }
            if (inputLoad.CombiType == CombinationType.FireCombination)
            { loads.UseFireResistance = use; }
        }
    }
}
