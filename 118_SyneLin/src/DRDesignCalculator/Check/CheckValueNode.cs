using System;
using System.Collections.Generic;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignCalculator.Check
{
    /// <summary>
    /// A check evaluated in the nodes and points of the model (a deflection check...): which node
    /// and point results it reads, and its value with the named partial values of the last
    /// evaluation.
    /// </summary>
    [Serializable]
    public abstract class CheckValueNode
    {
        private readonly string name;

        [NonSerialized]
        protected IDictionary<string, double> values;

        protected CheckValueNode(string name)
        {
            this.name = name;
        }

        public string Name => name;

        /// <summary>Gets a copy of the named values of the last evaluation.</summary>
        public IDictionary<string, double> Values => new Dictionary<string, double>(values);

        /// <summary>Gets the node results the check reads, by their names.</summary>
        public IDictionary<string, Tuple<ResultNodeReader.ResultType, int>> NodeResults => GetValueNodeReaders();

        /// <summary>Gets the point results the check reads, by their names.</summary>
        public IDictionary<string, Tuple<ResultPointReader.ResultType, int>> PointResults => GetValuePointReaders();

        /// <summary>Gets a named value of the last evaluation, or NaN if it has none of that name.</summary>
        public double GetValue(string valueName)
        {
            double value;
            return values != null && values.TryGetValue(valueName, out value) ? value : double.NaN;
        }

        public abstract IDictionary<string, Tuple<ResultNodeReader.ResultType, int>> GetValueNodeReaders();

        public abstract IDictionary<string, Tuple<ResultPointReader.ResultType, int>> GetValuePointReaders();

        /// <summary>Prepares what the check needs of the long-term results; false if it cannot.</summary>
        public abstract bool PrepareLongTermResult();

        /// <summary>Gets the names of the values whose extremes are looked for; the base has none.</summary>
        public virtual IEnumerable<string> GetExtremeValues()
        {
            return new HashSet<string>();
        }

        /// <summary>Evaluates the check in a node from its total and long-term results.</summary>
        public abstract double GetValue(IDictionary<ResultNodeReader.ResultType, ResultNode> resultTotalNode, IDictionary<ResultNodeReader.ResultType, ResultNode> resultLongTermNode, MemberPart2D part, IDRModel2D model, DRCalcCase calcCase);

        /// <summary>Evaluates the check in a point from its total and long-term results.</summary>
        public abstract double GetValue(IDictionary<ResultPointReader.ResultType, ResultNode> resultTotalPoint, IDictionary<ResultPointReader.ResultType, ResultNode> resultLongTermPoint, MemberPart2D part, IDRModel2D model, DRCalcCase calcCase);
    }
}
