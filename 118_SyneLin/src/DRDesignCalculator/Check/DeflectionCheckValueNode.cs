using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Runtime.Serialization;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignCalculator.Check
{
    /// <summary>
    /// Result of deflection of model node. It is result of the force of the selected resultType
    /// </summary>
    [Serializable]
    public class DeflectionCheckValueNode : CheckValueNode
    {
        // cached
		[NonSerialized]
		private IDictionary<string, Tuple<ResultNodeReader.ResultType, int>> valReaders;
        /// <summary>
        /// This is built on the first GetValuePointReaders call with the same keys as the node
        /// readers. That lets the same names drive both node and point lookups.
        /// </summary>
        private IDictionary<string, Tuple<ResultPointReader.ResultType, int>> pointVals;

        /// <summary>
        /// Drops the cached point readers so they are rebuilt in the current language.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            pointVals = null;
        }

        /// <summary>
        /// Direction to calculate
        /// </summary>
        private Vector dir;

        /// <summary>
        /// Type of deflection
        /// </summary>
        private DRDeflectionLimitData checkData;

		/// <summary>
		/// Initializes a new instance of the <see cref="DeflectionCheckValueNode"/> class.
		/// </summary>
		/// <param name="name">The check name.</param>
		/// <param name="dir">The direction to calculate.</param>
		/// <param name="checkData">The deflection limits.</param>
		public DeflectionCheckValueNode(String name, Vector dir, DRDeflectionLimitData checkData)
			: base(name)
		{
			this.dir = dir;
            this.checkData = checkData;
		}

        /// <summary>
        /// Gets list of readers of results from node results
        /// </summary>
        /// <returns>list of readers of results for nodes</returns>
        public override IDictionary<string, Tuple<ResultNodeReader.ResultType, int>> GetValueNodeReaders()
        {
            // valReaders is not serialized, so after deserialization it is null and gets rebuilt
            // here. The keys are resource strings, so they follow the language active at that
            // moment.
            if (valReaders == null)
            {
                valReaders = new Dictionary<String, Tuple<ResultNodeReader.ResultType, int>>();
                // Component 0 becomes X and component 1 becomes Y of the 2D vector. The second
                // component is used as the vertical axis.
                valReaders[Language.ResourceProvider.GetString("M00_400")] = Tuple.Create(ResultNodeReader.ResultType.Deformation, 0);
                valReaders[Language.ResourceProvider.GetString("M00_401")] = Tuple.Create(ResultNodeReader.ResultType.Deformation, 1);
            }

            return valReaders;
        }

        /// <summary>
        /// Gets list of readers of results from point results
        /// </summary>
        /// <returns>list of readers of results for points</returns>
        public override IDictionary<string, Tuple<ResultPointReader.ResultType, int>> GetValuePointReaders()
        {
            if (pointVals == null)
            {
                pointVals = new Dictionary<String, Tuple<ResultPointReader.ResultType, int>>();
                pointVals[Language.ResourceProvider.GetString("M00_400")] = Tuple.Create(ResultPointReader.ResultType.Deformation, 0);
                pointVals[Language.ResourceProvider.GetString("M00_401")] = Tuple.Create(ResultPointReader.ResultType.Deformation, 1);
            }

            return pointVals;
        }

        /// <summary>
        /// Prepares the long term results
        /// </summary>
        /// <returns>always true</returns>
        public override bool PrepareLongTermResult()
        {
            // No preparation is needed, because long-term results are read directly inside
            // GetValue.
            return true;
        }

        public override IEnumerable<string> GetExtremeValues()
        {
            // Only node reader keys are used. They match the point reader keys, and the set drops
            // any duplicates.
            HashSet<string> vals = new HashSet<string>(GetValueNodeReaders().Keys);

            return vals;
        }

        /// <summary>
        /// Gets the value of this check as description and values
        /// </summary>
        /// <param name="resultTotalNode">results for part</param>
        /// <param name="resultLongTermNode">long term results for part</param>
        /// <param name="part">the joint part</param>
        /// <param name="model">the model</param>
        /// <param name="calcCase">the calculation case</param>
        /// <returns>the check ratio</returns>
        public override double GetValue(IDictionary<ResultNodeReader.ResultType, ResultNode> resultTotalNode, IDictionary<ResultNodeReader.ResultType, ResultNode> resultLongTermNode, MemberPart2D part, IDRModel2D model, DRCalcCase calcCase)
        {
            double x = CheckValueNodeTools.GetValue(Language.ResourceProvider.GetString("M00_400"), resultTotalNode, GetValueNodeReaders());
            double z = CheckValueNodeTools.GetValue(Language.ResourceProvider.GetString("M00_401"), resultTotalNode, GetValueNodeReaders());

            Vector totalVector = new Vector();
            totalVector.X = x;
            totalVector.Y = z;
            // Vector.Multiply of two vectors is the dot product, so this equals the displacement
            // along dir only when dir has unit length. For example (3, -4)·(0, -1) = 4, but with
            // dir (0, -2) it gives 8.
            double totalValue = Vector.Multiply(totalVector, dir);

            // A fresh dictionary is created on each call, so entries from a previous node never
            // remain in the report.
            values = new Dictionary<string, double>();
            values[Language.ResourceProvider.GetString("M00_410")] = totalValue;

            //results
            values[Language.ResourceProvider.GetString("M00_403")] = x;
            values[Language.ResourceProvider.GetString("M00_404")] = z;

            // These are the defaults when no limit is enabled: ratio 0 with deform 1.
            double deform = 1;
            double lQPValue = 0;
            double ratio = 0;

            if (resultLongTermNode != null)
            {
                // x and z are overwritten with long-term values here. The total values were
                // already copied into totalVector and values, so later code must not use x and z
                // as totals.
                z = CheckValueNodeTools.GetValue(Language.ResourceProvider.GetString("M00_401"), resultLongTermNode, GetValueNodeReaders());
                x = CheckValueNodeTools.GetValue(Language.ResourceProvider.GetString("M00_400"), resultLongTermNode, GetValueNodeReaders());

                Vector ltVector = new Vector();
                ltVector.X = x;
                ltVector.Y = z;
                double ltValue = Vector.Multiply(ltVector, dir);

                values[Language.ResourceProvider.GetString("M00_411")] = ltValue;
                values[Language.ResourceProvider.GetString("M00_406")] = x;
                values[Language.ResourceProvider.GetString("M00_407")] = z;

                //there are lt results
                Vector lQPVector = Vector.Add(totalVector, ltVector);
                // This is the sum of the total and long-term vectors, projected on dir. For
                // example (0, -10) + (0, -4) with dir (0, -1) gives 14.
                lQPValue = Vector.Multiply(lQPVector, dir);

                values[Language.ResourceProvider.GetString("M00_412")] = lQPValue;
                values[Language.ResourceProvider.GetString("M00_415")] = lQPVector.X;
                values[Language.ResourceProvider.GetString("M00_416")] = lQPVector.Y;

                if (checkData != null)
                {
                    if (checkData.CalcLongTermDef)
                    {
                        //ratio
                        ratio = Math.Abs(checkData.LongTermDef) > 0.000001 ? Math.Abs(lQPValue / checkData.LongTermDef) : 1;
                        deform = checkData.LongTermDef;

                        values[DomainLanguage.ResourceProvider.GetString("M27_139")] = ratio;
                        values[Language.ResourceProvider.GetString("M00_413")] = deform;
                    }
                }
            }

            //ratio for st+lt
            if (checkData != null)
            {                
                // This block runs after the long-term block and overwrites ratio and deform. When
                // both limits are enabled, the returned ratio is therefore the short+long-term
                // one.
                if (checkData.CalcSTLTDef)
                {
                    //ratio
                    deform = checkData.STLTDef;
                    // As for the long-term ratio, a near-zero STLTDef gives a ratio of 1.
                    ratio = Math.Abs(deform) > 0.000001 ? Math.Abs(totalValue / deform) : 1;
                    
                    // The constant 1 is stored under this key whenever the short+long-term limit
                    // is checked.
                    values[Language.ResourceProvider.GetString("M00_402")] = 1;
                    values[Language.ResourceProvider.GetString("M00_414")] = deform;
                }
            }

            //ratio for total            
            values[Language.ResourceProvider.GetString("M00_405")] = totalValue;
            // Whichever limit was applied last is reported here. It is 1 when no limit is enabled.
            values[Language.ResourceProvider.GetString("M00_001")] = deform;
            values[Language.ResourceProvider.GetString("M00_003")] = ratio;

            // This is 0 when no limit is enabled or checkData is null.
            return ratio;
        }

        /// <summary>
        /// Gets the value of this check as description and values
        /// </summary>
        /// <param name="resultTotalPoint">results for point</param>
        /// <param name="resultLongTermPoint">long term results for point</param>
        /// <param name="part">the joint part</param>
        /// <param name="model">the model</param>
        /// <param name="calcCase">the calculation case</param>
        /// <returns>the check ratio</returns>
        public override double GetValue(IDictionary<ResultPointReader.ResultType, ResultNode> resultTotalPoint, IDictionary<ResultPointReader.ResultType, ResultNode> resultLongTermPoint, MemberPart2D part, IDRModel2D model, DRCalcCase calcCase)
        {
            // This mirrors the node overload using point results. Keep both in step when changing
            // either one.
            double x = CheckValueNodeTools.GetValue(Language.ResourceProvider.GetString("M00_400"), resultTotalPoint, GetValuePointReaders());
            double z = CheckValueNodeTools.GetValue(Language.ResourceProvider.GetString("M00_401"), resultTotalPoint, GetValuePointReaders());

            Vector totalVector = new Vector();
            totalVector.X = x;
            totalVector.Y = z;
            double totalValue = Vector.Multiply(totalVector, dir);

            values = new Dictionary<string, double>();
            values[Language.ResourceProvider.GetString("M00_410")] = totalValue;

            //results
            values[Language.ResourceProvider.GetString("M00_403")] = x;
            values[Language.ResourceProvider.GetString("M00_404")] = z;

            double deform = 1;
            double lQPValue = 0;
            double ratio = 0;

            // Without long-term results, the long-term values are absent from the report and only
            // the short+long-term limit can set the ratio.
            if (resultLongTermPoint != null)
            {
                z = CheckValueNodeTools.GetValue(Language.ResourceProvider.GetString("M00_401"), resultLongTermPoint, GetValuePointReaders());
                x = CheckValueNodeTools.GetValue(Language.ResourceProvider.GetString("M00_400"), resultLongTermPoint, GetValuePointReaders());

                Vector ltVector = new Vector();
                ltVector.X = x;
                ltVector.Y = z;
                double ltValue = Vector.Multiply(ltVector, dir);

                values[Language.ResourceProvider.GetString("M00_411")] = ltValue;
                values[Language.ResourceProvider.GetString("M00_406")] = x;
                values[Language.ResourceProvider.GetString("M00_407")] = z;

                //there are lt results
                Vector lQPVector = Vector.Add(totalVector, ltVector);
                lQPValue = Vector.Multiply(lQPVector, dir);

                values[Language.ResourceProvider.GetString("M00_412")] = lQPValue;
                values[Language.ResourceProvider.GetString("M00_415")] = lQPVector.X;
                values[Language.ResourceProvider.GetString("M00_416")] = lQPVector.Y;

                if (checkData != null)
                {
                    if (checkData.CalcLongTermDef)
                    {
                        //ratio
                        ratio = Math.Abs(checkData.LongTermDef) > 0.000001 ? Math.Abs(lQPValue / checkData.LongTermDef) : 1;
                        deform = checkData.LongTermDef;

                        values[DomainLanguage.ResourceProvider.GetString("M27_139")] = ratio;
                        values[Language.ResourceProvider.GetString("M00_413")] = deform;
                    }
                }
            }

            //ratio for st+lt
            if (checkData != null)
            {
                if (checkData.CalcSTLTDef)
                {
                    //ratio
                    deform = checkData.STLTDef;
                    // A near-zero STLTDef gives a ratio of 1.
                    ratio = Math.Abs(deform) > 0.000001 ? Math.Abs(totalValue / deform) : 1;

                    values[Language.ResourceProvider.GetString("M00_402")] = 1;
                    values[Language.ResourceProvider.GetString("M00_414")] = deform;
                }
            }

            //ratio for total            
            values[Language.ResourceProvider.GetString("M00_405")] = totalValue;
            values[Language.ResourceProvider.GetString("M00_001")] = deform;
            values[Language.ResourceProvider.GetString("M00_003")] = ratio;

            return ratio;
        }
    }
}
