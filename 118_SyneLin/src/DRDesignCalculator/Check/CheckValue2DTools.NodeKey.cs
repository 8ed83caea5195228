/*
 * Defines a key pairing an integer id with a flag for whether it refers to a node, equal only when
 * both values match.
 */
using AnalysisModel;
using CI.BasicTypes;
using CI.Geometry2D;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;

namespace SyneLin.DRDesignCalculator.Check
{
    public static partial class CheckValue2DTools
    {
        public class NodeKey : IEquatable<NodeKey>
        {
            public int Id;
            public bool IsNode;

            public NodeKey(int id, bool isNode)
            {
                Id = id;
                IsNode = isNode;
            }

            public bool Equals(NodeKey other)
            {
                return Id == other.Id && IsNode == other.IsNode;
            }

            public override int GetHashCode()
            {
                // Puts the flag at bit 30 and adds the id, so id 5 hashes to 1073741829 as a node
                // and 5 otherwise.
                return ((IsNode ? 1 : 0) << 30) + Id;
            }
        }
    }
}
