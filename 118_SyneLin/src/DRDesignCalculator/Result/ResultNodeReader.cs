/*
 * Reads node results stored per analysis step. On construction it loads an index that maps node
 * ids to byte offsets, then keeps a float block file open for later lookups. GetResultsById goes
 * to a node's offset and reads one fixed-size block per step, wrapping each block in the node
 * result class for the chosen type. Init must finish before any lookup, and Closing or Disposing
 * closes the float file.
 */
using AnalysisModel;
using CI.BasicTypes;
using CI.BasicTypes.Member;
using CI.DataModel;
using CI.Geometry3D;
using CI.Math;
using GALVENO.Results;
using System;
using System.Collections.Generic;

namespace SyneLin.DRDesignCalculator.Result
{
	public class ResultNodeReader : ResultReader
	{
        public enum ResultType
        {
            Deformation,
            Reaction,
            Density
        };

        private readonly ResultType _resultType;
        IDictionary<int, long> _dictNodeIdResOffset;
        FloatBlockFile _floatBlockReader;

        public ResultNodeReader(ResultType resultType, AnalysisModel.IAnalysisModel analysisModel, int numberIncrement)
            : base(numberIncrement)
        {
            _resultType = resultType;
            Init(analysisModel);
        }

        private void Init(AnalysisModel.IAnalysisModel analysisModelBuilder)
        {
            // The section code chosen for each result type picks which stored file
            // CreateDataStorerFileName names; an unknown type throws.
            int nodeTypeForSection = 0;
            switch (_resultType)
            {
                case ResultType.Deformation:
                    nodeTypeForSection = 1;
                    break;
                case ResultType.Reaction:
                    nodeTypeForSection = 2;
                    break;
                case ResultType.Density:
                    nodeTypeForSection = 40;
                    break;
                default:
                    throw new ArgumentException("Error in CResReader.C_Init(CAnalysisCPDataStore* analysisCPDataReader) _resultType");
            }

            _dictNodeIdResOffset = new Dictionary<int, long>();

            Int64BlockReader reader = new Int64BlockReader();
            reader.Open(CreateDataStorerFileName(CalcDataStorageFile(analysisModelBuilder), nodeTypeForSection));

            // The file starts with two Int64 values: the number of node records, then a second
            // value kept as numIncrement.
            Int64[] res = new Int64[2];
            int byteErrorInd = 0;
            reader.Read(res, byteErrorInd, res.Length);
            Int64 numNodeInResults = res[0]; Int64 numIncrement = res[1];
            byteErrorInd += sizeof(Int64);
            byteErrorInd += sizeof(Int64);
            // Each record is an Int64 pair, node id then byte offset of its results, and the
            // position passed to Read moves on 16 bytes per pair; a repeated node id makes
            // Dictionary.Add throw.
            for (int ix = 0; ix < numNodeInResults; ix++)
            {
                reader.Read(res, byteErrorInd, res.Length);
                int nodeId = (int)(res[0]);
                byteErrorInd += sizeof(Int64);
                byteErrorInd += sizeof(Int64);

                Int64 fileOffset = res[1];
                _dictNodeIdResOffset.Add(nodeId, fileOffset);
            }
            reader.Close();

            // Create float block reader
            _floatBlockReader = new FloatBlockFile();
            // The same file is reopened for float reads so lookups can read at the stored offsets.
            _floatBlockReader.Open(CreateDataStorerFileName(CalcDataStorageFile(analysisModelBuilder), nodeTypeForSection), false);
        }

        internal IList<ResultNode> GetResultsAt(IPoint3D pt)
        {
            // The point must also be an IModelItem; its InitId serves as the node id to look up.
            int modelId = (pt as IModelItem).InitId();
            return GetResultsById(modelId);
        }

        internal IList<ResultNode> GetResultsById(int nodeId)
        {
            //Get count of results
            int size = 6;
            // Floats per step: six for deformation and reaction, one for density.
            switch (_resultType)
            {
                case ResultType.Deformation:
                    size = 6;
                    break;
                case ResultType.Reaction:
                    size = 6;
                    break;
                case ResultType.Density:
                    size = 1;
                    break;
                default:
                    throw new ArgumentException("Error in COMResReader.C_GetResults(int nodeId) _resultType");
            }

            IList<ResultNode> retVal = new List<ResultNode>();

            long fileOffset;
            // A node absent from the index yields an empty list, not an exception.
            if (_dictNodeIdResOffset.TryGetValue(nodeId, out fileOffset))
            {
                Int32 start = (int)fileOffset;
                float[] values = new float[size];
                // Steps are stored back to back from the node's offset, so with six floats per
                // step the block for step 2 begins 48 bytes after that offset.
                for (int ix = 0; ix < NumIncrement; ix++)
                {
                    Int32 readSize = _floatBlockReader.Read(values, start, size);
                    ResultNode node = null;
                    switch (_resultType)
                    {
                        case ResultType.Deformation:
                            node = new ResultNodeDeformation(nodeId, ix, true);
                            break;
                        case ResultType.Reaction:
                            node = new ResultNodeReaction(nodeId, ix, true);
                            break;
                        case ResultType.Density:
                            node = new ResultNodeDensity(nodeId, ix, true);
                            break;
                        default:
                            throw new ArgumentException("Error in COMResReader.C_GetResults(int nodeId) _resultType");
                    }
                    // The same values buffer is passed to every node and refilled by the next
                    // Read.
                    node.SetValues(values);
                    retVal.Add(node);
                    start += sizeof(float) * size;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Both teardown paths close the float reader; the Int64 index reader was already closed in
        /// Init.
        /// </summary>
        protected override void Disposing()
        {
            _floatBlockReader.Close();
        }

        protected override void Closing()
        {
            _floatBlockReader.Close();
        }
    }
}
