/*
 * Holds one row of a stress result table: a fibre ID, a matrix row ID and index, and the
 * StressResult they refer to. Each Double property reads straight through to that result. The copy
 * constructor builds a new StressResult from the source's, so the copy does not share the source's
 * result instance.
 */
using System;
using CssModeler.Service.Check.CheckResults;

namespace CssModeler.PlugIn.Calculation.Calculator
{
   public class ResultTableRowData
    {
        /// <summary>
        /// Leaves Result null, so every read-through property throws NullReferenceException until
        /// Result is assigned.
        /// </summary>
        public ResultTableRowData() { }
        public ResultTableRowData(ResultTableRowData source)
        {
            this.FibreID = source.FibreID;
            this.MatrixRowID = source.MatrixRowID;            
            this.MatrixRowInx = source.MatrixRowInx;            
            this.Result = new StressResult(source.Result);            
        }

        public Int32 FibreID { get; set; }
        public Int32 MatrixRowID { get; set; }
        public Int32 MatrixRowInx { get; set; }  
        public StressResult Result { get; set; }        
        public Double TauVy { get { return this.Result.TauVy; } }
        public Double TauVz { get { return this.Result.TauVz; } }

        public Double TauT { get { return this.Result.TauT; } }
        public Double TauW { get { return this.Result.TauW; } }

        public Double SigN { get { return this.Result.SigN; } }
        public Double SigMy { get { return this.Result.SigMy; } }
        public Double SigMz { get { return this.Result.SigMz; } }

        public Double SigBw { get { return this.Result.SigBw; } }
        public Double SigTotal { get { return this.Result.SigTotal; } }
        public Double TauTotal { get { return this.Result.TauTotal; } }
        public Double VonMises { get { return this.Result.VonMises; } }
        public Double Sig1 { get { return this.Result.Sig1; } }
        public Double Sig2 { get { return this.Result.Sig2; } }
    }
}
