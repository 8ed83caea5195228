/*
 * Holds one min/max result point of a member part, inherited from the base node, together with a
 * name for the value and a table of further named values. Both constructors copy the value table,
 * so later changes to the source table don't reach this node, and GetValue and SetValue read and
 * write that private copy.
 */
using System;
using System.Collections.Generic;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesign;
using System.Windows;

namespace SyneLin.DRDesignCalculator.Check
{
    [Serializable]
    public class CheckMinMaxValueNode : MinMaxValueNodeBase
    {
        private string valueName;
        private IDictionary<string, double> values;

        public CheckMinMaxValueNode(MemberPart2D part, MinMax minmax, Point point, double value, string valueName, IDictionary<string, double> values, int nodeId, bool isNode, int index) : base(part, minmax, point, value, nodeId, isNode, index)
        {
            this.valueName = valueName;
            // Copying the caller's dictionary throws ArgumentNullException if values is null.
            this.values = new Dictionary<string, double>(values);
        }

        public CheckMinMaxValueNode(CheckMinMaxValueNode obj) : base(obj)
        {
            this.valueName = obj.valueName;
            this.values = new Dictionary<string, double>(obj.values);
        }

        public string ValueName
        {
            get
            {
                return valueName;
            }
        }

        public double GetValue(string name)
        {
            if (values != null)
            {
                if (values.ContainsKey(name))
                {
                    return values[name];
                }
            }
            // NaN stands for a name with no stored value, so callers must test with double.IsNaN
            // rather than ==.
            return double.NaN;
        }

        public void SetValue(string name, double value)
        {
            if (values == null)
            {
                values = new Dictionary<string, double>();
            }
            // The indexer adds a new name or overwrites the value already stored under it.
            values[name] = value;
        }

      
    }
}
