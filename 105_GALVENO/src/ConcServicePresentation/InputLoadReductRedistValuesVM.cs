/*
 * Wraps one InputLoad as a row of the beam reduction and redistribution grid. It reads and writes
 * the load's combination type, load type and force components directly on the model object. Only
 * Qy, Qz, My and Mz of the InternalForce are exposed; N and Mx are not shown in this grid.
 */
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.Services.Concrete.SIA;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// View model for data grid column
    /// </summary>
    public class InputLoadReductRedistValuesVM
    {
        /// <summary>
        /// Held by reference, so edits through this row change the InputLoad passed in, which
        /// BeamLoadRedistReductControlVM takes from the section's loading.
        /// </summary>
        private InputLoad inputLoad;        

        /// <summary>
        /// Initializes a new instance of the InputLoadReductRedistValuesVM
        /// </summary>
        /// <param name="load">The input load presented in the column</param>
        public InputLoadReductRedistValuesVM(InputLoad load)
        {
            this.inputLoad = load;
        }


        #region CommonInterface ========================================================================   
        public GALVENO.Analysis.CombinationType CombiType
        {
            get
            {
                return this.inputLoad.CombiType;
            }

            set
            {
                this.inputLoad.CombiType = value;
            }
        }

        public GALVENO.Analysis.LoadType LoadType
        {
            get
            {
                return this.inputLoad.LoadType;
            }

            set
            {
                this.inputLoad.LoadType = value;
            }
        }

        /// <summary>
        /// Built from the current load type on every read rather than stored.
        /// </summary>
        public string LoadTypeText
        {
            get
            {
                return InputLoadConverter.GetTypeLoad(this.inputLoad.LoadType);
            }
        }

        #region Force for beams
        /// <summary>
        /// Each access casts LoadImpulse to InternalForce with as, so it must be one or the null
        /// result throws; setters write into that shared InternalForce.
        /// </summary>
        public double Qy
        {
            get { return (this.inputLoad.LoadImpulse as CI.Common.InternalForce).Qy; }
            set { (this.inputLoad.LoadImpulse as CI.Common.InternalForce).Qy = value; }
        }

        public double Qz
        {
            get { return (this.inputLoad.LoadImpulse as CI.Common.InternalForce).Qz; }
            set { (this.inputLoad.LoadImpulse as CI.Common.InternalForce).Qz = value; }
        }

        public double My
        {
            get { return (this.inputLoad.LoadImpulse as CI.Common.InternalForce).My; }
            set { (this.inputLoad.LoadImpulse as CI.Common.InternalForce).My = value; }
        }

        public double Mz
        {
            get { return (this.inputLoad.LoadImpulse as CI.Common.InternalForce).Mz; }
            set { (this.inputLoad.LoadImpulse as CI.Common.InternalForce).Mz = value; }
        }
        #endregion        
        #endregion    
    }
}
