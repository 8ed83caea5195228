/*
 * Wraps one InputLoads object for the fundamental or the accidental combination, copying that
 * combination's check-limitation setting and use flag into fields and showing the setting as a
 * bool. Only the CheckLimitation setter writes back to InputLoads, through
 * SetCheckLimitationValue; Use and CombiType change fields of this object alone.
 */
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;

namespace GALVENO.ConcServicePresentation
{
    public class CheckLimitationVM
    {
        CheckLimitation checkLimitation;
        CombinationType combinationType;
        bool use;
        InputLoads loads;
        /// <summary>
        /// Any other combination type matches neither branch, so checkLimitation keeps its enum
        /// default and use stays false.
        /// </summary>
        public CheckLimitationVM(InputLoads loads, CombinationType combinationType)
        {
            this.loads = loads;
            this.combinationType = combinationType;
            if (combinationType == CombinationType.FundamentalCombination)
            {
                checkLimitation = loads.CheckLimitationFundamental;
                use = loads.UseFundamental;
            }
            if (combinationType == CombinationType.AccidentalCombination)
            {
                checkLimitation = loads.CheckLimitationAccidental;
                use = loads.UseAccidental;
            }
        }

        public CombinationType CombiType
        {
            get
            {
                return combinationType;
            }
            set
            {
                combinationType = value;
            }
        }
        public bool Use
        {
            get
            {
                return use;
            }
            set
            {
                use = value;
            }
        }

        public bool CheckLimitation
        {
            get
            {
                return checkLimitation == GALVENO.Analysis.CheckLimitation.Yes;
            }
            // True maps to Yes and false to No before the value is written through.
            set
            {
                checkLimitation = value ? GALVENO.Analysis.CheckLimitation.Yes : GALVENO.Analysis.CheckLimitation.No;
                SetCheckLimitationValue();
            }
        }

        /// <summary>
        /// Picks the target field from the current combinationType, so setting CombiType after
        /// construction redirects later writes; any other type writes nothing.
        /// </summary>
        private void SetCheckLimitationValue()
        {
            if (combinationType == CombinationType.FundamentalCombination)
                loads.CheckLimitationFundamental = checkLimitation;
            if (combinationType == CombinationType.AccidentalCombination)
                loads.CheckLimitationAccidental = checkLimitation;
        }
    }
}
