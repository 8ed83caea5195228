/*
 * Base for per-node result records: each holds a node id, a step index and a flag, while
 * subclasses store the floats and report how many there are. Values rebuilds an array through
 * GetValue, and the check helpers let subclasses validate input against ValuesCount before storing
 * it.
 */
using System;
using CI.BasicTypes;
using CI.BasicTypes.Member;
using CI.DataModel;
using CI.Geometry3D;
using AnalysisModel;
using GALVENO.Results;

namespace SyneLin.DRDesignCalculator.Result
{
    public abstract class ResultNode
    {
        private int _nodeId;
        private bool _isNode;
        private int _index;

        /// <summary>
        /// Index is the result step this record belongs to; ResultNodeReader passes its step loop
        /// counter here.
        /// </summary>
        protected ResultNode(int nodeId, int index, bool isNode)
        {
            NodeId = nodeId;
            IsNode = isNode;
            _index = index;
        }

        public abstract void SetValues(float[] values);

        public abstract float GetValue(int inx);
        public abstract void SetValue(int inx, float value);

        public int NodeId {
            get => _nodeId; protected set => _nodeId = value;
        }
        public bool IsNode
        {
            get => _isNode; protected set => _isNode = value;
        }
        public int Index { get => _index; protected set => _index = value; }

        // The names the DRD result's bar and support readers and the node check give the same
        // data: the step (result case) the values belong to, the node's id and a copy of its values.
        public int ResultCase => Index;

        public int NodeNo => NodeId;

        /// <summary>
        /// A fresh array is built on every get, so editing it leaves the node unchanged; use
        /// SetValue to change a stored value.
        /// </summary>
        public float[] Values
        {
            get
            {
                var values = new float[ValuesCount()];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = GetValue(i);
                }

                return values;
            }
        }

        protected abstract int ValuesCount();
        /// <summary>
        /// Null throws ArgumentNullException; a length other than ValuesCount, such as 5 for a
        /// six-value node, throws ArgumentOutOfRangeException.
        /// </summary>
        protected void CheckValuesCount(float[] values)
        {
            if (values == null)
                throw new ArgumentNullException("values");
            if (values.Length != ValuesCount())
                throw new ArgumentOutOfRangeException("values");
        }

        /// <summary>
        /// Valid indices run from 0 to ValuesCount minus one.
        /// </summary>
        protected void CheckIndexRange(int inx)
        {
            if (inx < 0 || inx >= ValuesCount())
                throw new ArgumentOutOfRangeException("inx");
        }
    }
}
