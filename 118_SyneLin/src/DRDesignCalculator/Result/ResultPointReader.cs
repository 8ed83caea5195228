/*
 * Reads per-node deformation results from a block file for a number of increments passed to the
 * base class. The constructor builds an index of node id to file position with an
 * Int64BlockReader, then reopens the same file as a FloatBlockFile. ReadNodes looks up a node and
 * reads one float record per increment into ResultDeformationNode objects. The file name is built
 * from the element catalog and a value count of 17.
 */
using SyneLin.DRDesign;
using System;
using System.Collections;
using System.Collections.Generic;
using GALVENO.Results;
using AnalysisModel;
using MemberResultDeformation = SyneLin.DRDesignCalculator.Result.ResultDeformationNode;

namespace SyneLin.DRDesignCalculator.Result
{
	public class ResultPointReader : ResultReader
    {
		/// <summary>
		/// Type of the point results.
		/// </summary>
		public enum ResultType
        {
            Deformation = 0
        }

        private readonly ResultType _resultType;
        /// <summary>
        /// Node id to the byte offset of that node's first increment record.
        /// </summary>
        private Dictionary<int, long> _buffer;
        private FloatBlockFile _file;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResultPointReader"/> class.
        /// </summary>
        /// <param name="resultType">Type of the result.</param>
        /// <param name="analysisModel">The analysis model.</param>
        /// <param name="numberIncrement">The number increment.</param>
        public ResultPointReader(ResultType resultType, IAnalysisModel analysisModel, int numberIncrement) : base(numberIncrement)
        {
            _resultType = resultType;
            ReadFromFile(analysisModel);
        }

        private void ReadFromFile(IAnalysisModel analysisModel)
        {
            int valuesCount = 0;

            if (_resultType == ResultType.Deformation)
            {
                valuesCount = 17;
            }
            else
            {
                throw new NotSupportedException("_resultType");
            }

            _buffer = new Dictionary<int, long>();
            Int64BlockReader reader = new Int64BlockReader();
            // The result of Open is ignored here, unlike in the group reader.
            Open(reader, GetFileName(analysisModel.ElmCatalog, valuesCount));

            long[] indexBuffer = new long[2];
            int offset = 0;
            // The header is two longs: the first is the node count, and the second is skipped by
            // the two offset steps below.
            reader.ReadToBuffer(indexBuffer, offset, 2);
            long nodesCount = indexBuffer[0];
            offset += 8;
            offset += 8;
            // Each entry is a node id and a position, 16 bytes in all. A duplicate node id makes
            // Dictionary.Add throw.
            for (int i = 0; i < nodesCount; i++)
            {
                reader.ReadToBuffer(indexBuffer, offset, 2);
                int nodeId = (int)(indexBuffer[0]);
                offset += 8;
                offset += 8;
                _buffer.Add(nodeId, indexBuffer[1]);
            }
            reader.Close();

            _file = new FloatBlockFile();
            Open(_file, GetFileName(analysisModel.ElmCatalog, valuesCount), false);
        }

        /// <summary>
        /// Gets the deformation nodes.
        /// </summary>
        /// <param name="nodeId">The node identifier.</param>
        /// <returns></returns>
        internal IList<ResultNode> ReadNodes(IVertex nodeId)
        {
            // Resolves the vertex to its integer id and uses the same lookup as the integer
            // overload.
            int internalId = nodeId.GetId();
            return ReadNodes(internalId);
        }

        /// <summary>
        /// Gets the deformation nodes.
        /// </summary>
        /// <param name="internalId">The node identifier.</param>
        /// <returns></returns>
        internal IList<ResultNode> ReadNodes(int internalId)
        {
            int valueCount = 0;
            if (_resultType == ResultType.Deformation)
            {
                // Each increment record read here holds 6 floats, although the file name was built
                // with 17.
                valueCount = 6;
            }
            else
            {
                throw new NotSupportedException("_resultType");
            }

            IList<ResultNode> nodes = new List<ResultNode>();
            long index;
            // A node missing from the index yields an empty list, not an exception.
            if (_buffer.TryGetValue(internalId, out index))
            {
                int offset = (int)index;
                float[] buffer = new float[valueCount];
                // Records for one node are stored one after another, one per increment. For
                // example, a start of 1000 reads 6 floats at 1000, 1024 and 1048 for three
                // increments.
                for (int i = 0; i < NumberOfIncrements; i++)
                {
                    _file.Read(buffer, offset, valueCount);
                    ResultNode resultNode = null;
                    if (_resultType == ResultType.Deformation)
                    {
                        // The loop counter becomes the node's increment index, and the false flag
                        // is passed to the node's constructor.
                        resultNode = new MemberResultDeformation(internalId, i, false);
                    }
                    else
                    {
                        throw new NotSupportedException("_resultType");
                    }
                    resultNode.SetValues(buffer);
                    nodes.Add(resultNode);
                    // The offset moves by 4 bytes per float times 6 floats, which is 24 bytes per
                    // increment.
                    offset += 4 * valueCount;
                }
            }
            return nodes;
        }

        protected override void Disposing()
        {
            // This assumes _file was created; the constructor always does this unless an exception
            // stops it first.
            _file.Dispose();
        }

        protected override void Closing()
        {
            _file.Close();
        }
    }
}
