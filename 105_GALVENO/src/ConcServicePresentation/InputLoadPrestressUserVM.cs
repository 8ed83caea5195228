/*
 * Wraps one InputLoadInComponent as a grid row for user-entered prestress values. Tendon and Time
 * are read from the record and ignore writes. The five stress and loss properties pass reads and
 * writes through to LoadImpulse cast as InputLoadLosses, which must be of that type or the access
 * throws a NullReferenceException.
 */
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Validation;
using GALVENO.Material;
using System.Windows;
using CIUI = GALVENO.UI.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation
{
    public class InputLoadPrestressUserVM
    {
        InputLoadInComponent inputLoad;

        public InputLoadPrestressUserVM(InputLoadInComponent inputLoad)
        {
            this.inputLoad = inputLoad;
        }

        public string Tendon
        {
            get => inputLoad.ComponentsId;
            set { }
        }


        public double Time
        {
            get => inputLoad.Time;
            // Writes are discarded, so the row's time always stays that of the record.
            set { }
        }

        public double Sigmapmax
        {
            get => (inputLoad.LoadImpulse as InputLoadLosses).Sigmapmax;
            set => (inputLoad.LoadImpulse as InputLoadLosses).Sigmapmax = value;
        }

        /// <summary>
        /// The loss percentage and Sigmastl are set independently here; this wrapper computes
        /// neither from the other, and the same holds for LongTermLossesPerc and Sigmaltl.
        /// </summary>
        public double ShortTermLossesPerc
        {
            get => (inputLoad.LoadImpulse as InputLoadLosses).ShortTermLossesPerc;
            set => (inputLoad.LoadImpulse as InputLoadLosses).ShortTermLossesPerc = value;
        }

        public double Sigmastl
        {
            get => (inputLoad.LoadImpulse as InputLoadLosses).Sigmastl;
            set => (inputLoad.LoadImpulse as InputLoadLosses).Sigmastl = value;
        }

        public double LongTermLossesPerc
        {
            get => (inputLoad.LoadImpulse as InputLoadLosses).LongTermLossesPerc;
            set => (inputLoad.LoadImpulse as InputLoadLosses).LongTermLossesPerc = value;
        }

        public double Sigmaltl
        {
            get => (inputLoad.LoadImpulse as InputLoadLosses).Sigmaltl;
            set => (inputLoad.LoadImpulse as InputLoadLosses).Sigmaltl = value;
        }
    }
}
