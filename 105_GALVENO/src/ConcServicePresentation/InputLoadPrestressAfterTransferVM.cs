/*
 * Wraps one InputLoadInComponent as a grid row for stresses after transfer. Tendon and Time are
 * read straight from the record. Both stress properties read and write the record's LoadImpulse
 * cast as InputLoadLosses, so LoadImpulse must be an InputLoadLosses or every stress access throws
 * a NullReferenceException.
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
    public class InputLoadPrestressAfterTransferVM
    {
        InputLoadInComponent inputLoad;

        public InputLoadPrestressAfterTransferVM(InputLoadInComponent inputLoad)
        {
            this.inputLoad = inputLoad;
        }

        public string Tendon
        {
            get => inputLoad.ComponentsId;
            // The empty setter discards any assigned value, so the tendon id can't be changed
            // through this row.
            set { }
        }


        public double Time
        {
            get => inputLoad.Time;
            set { }
        }

        public double SigmaAfterTransfer
        {
            get => (inputLoad.LoadImpulse as InputLoadLosses).SigmaAfterTransfer;
            set => (inputLoad.LoadImpulse as InputLoadLosses).SigmaAfterTransfer = value;
        }

        public double SigmaRelaxationPassed
        {
            get => (inputLoad.LoadImpulse as InputLoadLosses).SigmaRelaxationPassed;
            set => (inputLoad.LoadImpulse as InputLoadLosses).SigmaRelaxationPassed = value;
        }
    }
}
