/*
 * Presents one InputLoad of a section's loading as a row of the column forces grid. The
 * constructor picks the InputLoad from the pair of combination type and load type. Every property
 * then reads and writes that InputLoad directly, so the grid edits the model with no copy. The
 * force properties expose all six components N, Qy, Qz, Mx, My and Mz through the load's
 * LoadImpulse as an InternalForce.
 */
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation.Presenters;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// A view model for the column of the data grid forces in the section.
    /// </summary>
    public class ColumnLoadVM
    {        
        private InputLoads loads;
        /// <summary>
        /// The one load this row stands for; every property goes through it.
        /// </summary>
        private InputLoad inputLoad;

        /// <summary>
        /// Initializes a new instance of the ColumnLoadVM class
        /// </summary>
        /// <param name="loads">The loads in the section</param>
        /// <param name="combinationType">The combination type of the presented load</param>
        /// <param name="loadType">The type of the presented load</param>
        public ColumnLoadVM(InputLoads loads, GALVENO.Analysis.CombinationType combinationType, GALVENO.Analysis.LoadType loadType)
        {
            this.loads = loads;
            // Ten pairs are mapped: begin and end for fundamental, accidental, fatigue,
            // fatigue-cyclic and fire resistance. The checks are independent ifs and at most one
            // matches, so any other pair leaves inputLoad null. Example: Fatigue with End selects
            // loads.FatigueEnd.
            if (combinationType == GALVENO.Analysis.CombinationType.Fundamental && loadType == GALVENO.Analysis.LoadType.Begin)
            {
                this.inputLoad = loads.FundamentalBegin;
            }
            if (combinationType == GALVENO.Analysis.CombinationType.Fundamental && loadType == GALVENO.Analysis.LoadType.End)
            {
                this.inputLoad = loads.FundamentalEnd;
            }
            if (combinationType == GALVENO.Analysis.CombinationType.Accidental && loadType == GALVENO.Analysis.LoadType.Begin)
            {
                this.inputLoad = loads.AccidentalBegin;
            }
            if (combinationType == GALVENO.Analysis.CombinationType.Accidental && loadType == GALVENO.Analysis.LoadType.End)
            {
                this.inputLoad = loads.AccidentalEnd;
            }
            if (combinationType == GALVENO.Analysis.CombinationType.Fatigue && loadType == GALVENO.Analysis.LoadType.Begin)
            {
                this.inputLoad = loads.FatigueBegin;
            }
            if (combinationType == GALVENO.Analysis.CombinationType.Fatigue && loadType == GALVENO.Analysis.LoadType.End)
            {
                this.inputLoad = loads.FatigueEnd;
            }
            if (combinationType == GALVENO.Analysis.CombinationType.FatigueCyclic && loadType == GALVENO.Analysis.LoadType.Begin)
            {
                this.inputLoad = loads.FatigueCyclicBegin;
            }
            if (combinationType == GALVENO.Analysis.CombinationType.FatigueCyclic && loadType == GALVENO.Analysis.LoadType.End)
            {
                this.inputLoad = loads.FatigueCyclicEnd;
            }
            if (combinationType == GALVENO.Analysis.CombinationType.FireResistance && loadType == GALVENO.Analysis.LoadType.Begin)
            {
                this.inputLoad = loads.FireResistanceBegin;
            }
            if (combinationType == GALVENO.Analysis.CombinationType.FireResistance && loadType == GALVENO.Analysis.LoadType.End)
            {
                this.inputLoad = loads.FireResistanceEnd;
            }
        }

        #region CommonInterface ========================================================================   
        /// <summary>
        /// Gets or sets the combination type
        /// </summary>
        public GALVENO.Analysis.CombinationType CombiType
        {
            get
            {
                return this.inputLoad.CombiType;
            }

            // Writes the combination type into the wrapped InputLoad itself, not into this row.
            set
            {
                this.inputLoad.CombiType = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the load
        /// </summary>
        public GALVENO.Analysis.LoadType LoadType
        {
            // ColumnLoadBasicControl compares this with LoadType.End to leave the row header
            // blank.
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
        /// Gets the type of the load as string to present in Gui
        /// </summary>
        public string LoadTypeText
        {
            // Computed from the current load type on every read, so a change made through LoadType
            // shows here at once.
            get
            {
                return InputLoadConverter.GetTypeLoad(this.inputLoad.LoadType);
            }
        }
        #endregion

        #region Values in force table
		/// <summary>
		/// Each force property casts LoadImpulse with as on every access, so LoadImpulse must be an
		/// InternalForce or the null result throws. Setters change the InternalForce held by the
		/// InputLoad, and the change notification comes separately through the control view model's
		/// Edit.
		/// </summary>
		public double N
        {
            get { return (this.inputLoad.LoadImpulse as CI.Common.InternalForce).N; }
            set { (this.inputLoad.LoadImpulse as CI.Common.InternalForce).N = value; }
        }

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

        public double Mx
        {
            get { return (this.inputLoad.LoadImpulse as CI.Common.InternalForce).Mx; }
            set { (this.inputLoad.LoadImpulse as CI.Common.InternalForce).Mx = value; }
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
    }
}
