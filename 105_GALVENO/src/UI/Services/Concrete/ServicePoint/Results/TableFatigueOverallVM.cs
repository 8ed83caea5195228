/*
 * Reduces a Eurocode 2 fatigue result for one combination to an overall summary for display. It
 * holds the check value, the limit value, the pass/fail result and a localized name of the
 * governing check. All values are filled once in the constructor from the result. The governing
 * check name is chosen by a switch on the result's decision method, which maps each known method
 * to a table header string and every other value to a "not determined" text.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.UI.Concrete.ServicePoint.Properties;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
    public class TableFatigueOverallVM
    {                                
        /// <summary>
        /// A null result leaves every property at its default: GoverningCheck stays null, both
        /// numbers stay 0 and Result keeps its default value.
        /// </summary>
        public TableFatigueOverallVM(ResFatigueOneCombiEC2 result)
        {
            this.SetResult(result);
        }

        public string GoverningCheck { get; set; }

        public double CheckValue { get; set; }

        public double LimitCheckValue { get; set; }

        /// <summary>
        /// Result can only be set from inside the assembly, while the other properties are publicly
        /// writable.
        /// </summary>
        public CheckResult Result { get; internal set; }

        private void SetResult(ResFatigueOneCombiEC2 result)
        {
            if (result == null)
                return;

            CheckValue = result.CheckValue;
            LimitCheckValue = result.LimitCheckValue;
            Result = result.Result;
            GoverningCheck = string.Empty;

            // Each branch assigns GoverningCheck, so after the switch it always holds a resource
            // string and never the empty value set just above.
            switch (result.DecissionMethod)
            {
                case FatigueMethod.Concrete:
                    GoverningCheck = Resources.HeaderFatigueConcreteResistanceTable;
                        break;
                case FatigueMethod.ConcreteCompression:
                        GoverningCheck = Resources.HeaderFatigueConcreteCompressionTable;
                        break;
                // ConcreteShear and ConcreteShear2_2 share the same header, so the summary does
                // not tell these two methods apart.
                case FatigueMethod.ConcreteShear:
                case FatigueMethod.ConcreteShear2_2 :
                    GoverningCheck = Resources.HeaderFatigueConcreteResistance_2_2Table;
                    break;
                case FatigueMethod.ConcreteShearNN_32 :
                        GoverningCheck = Resources.HeaderFatigueConcreteResistance_NN_32_Table;
                        break;
                // ConcreteShearTableVrdc and ConcreteShearTableVrdcLessThan are separate methods
                // and get separate headers.
                case FatigueMethod.ConcreteShearTableVrdc:
                        GoverningCheck = Resources.HeaderFatigueConcreteShearTable;
                        break;
                case FatigueMethod.ReinforcementTensionResistance:
                        GoverningCheck = Resources.HeaderFatigueReinfResistanceTable;
                        break;
                case FatigueMethod.PrestressResistance:
                        GoverningCheck = Resources.HeaderFatiguePrestressResistanceTable;
                        break;
                case FatigueMethod.ShearReinfResistance:
                        GoverningCheck = Resources.HeaderFatigueShearReinfResistanceTable;
                        break;
                case FatigueMethod.ConcreteShearTableVrdcLessThan:
                        GoverningCheck = Resources.HeaderFatigueConcreteShearTableVrdcLessThan;
                        break;
                case FatigueMethod.ConcreteShearNN_21:
                        GoverningCheck = Resources.HeaderFatigueReinfResistance_NN_21_Table;
                        break;
                case FatigueMethod.ConcreteShearNN_31:
                        GoverningCheck = Resources.HeaderFatigueReinfResistance_NN_31_Table;
                        break;
                case FatigueMethod.PrestressResistanceNN_21:
                        GoverningCheck = Resources.HeaderFatiguePrestressResistance_NN_21_Table;
                        break;
                case FatigueMethod.PrestressResistanceNN_31:
                        GoverningCheck = Resources.HeaderFatiguePrestressResistance_NN_31_Table;
                        break;
                // Any method without its own case, including values added to FatigueMethod later,
                // is shown with the NotDeterminated text.
                default:
                        GoverningCheck = Resources.NotDeterminated;
                        break;
            }
        }
    }
}
