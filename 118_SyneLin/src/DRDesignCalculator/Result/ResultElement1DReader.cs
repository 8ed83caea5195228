/*
 * Reads per-element results of 1D elements from two binary files for one chosen result type.
 * Construction loads an index file into a map from element id to a position count and a byte
 * offset, then leaves the results file open. Later reads look an element up in that map and walk
 * its block. Each stored position holds one float ratio followed by six floats for every load
 * case, which become one position object per load case result. Reads run one at a time under a
 * single lock, and Closing or Disposing releases the open results file.
 */
using AnalysisModel;
using CI.Math;
using GALVENO.Results;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

namespace SyneLin.DRDesignCalculator.Result
{
    public class ResultElement1DReader : ResultReader
    {
        /// <summary>
        /// Fixes the file pair chosen in Init, the position class built by GetPosition and the map
        /// returned by GetComponentIndexMap.
        /// </summary>
        private readonly ResultType type;
        /// <summary>
        /// Filled once by Init and keyed by element id. Each entry gives how many positions the
        /// element has and where its block starts, in bytes, in the results file.
        /// </summary>
        private IDictionary<int, ElementBlockInfo> idsToPositions;
        private FloatBlockFile floatBlockResults;
        /// <summary>
        /// Makes reads from several threads run one at a time, so their offset-based reads of the
        /// shared results file never interleave.
        /// </summary>
        private readonly object lockObject = new object();

        public enum ResultType
        {
            Deformation,
            InternalForces,
            Strains,
            Stresses
        };

        private struct ElementBlockInfo
        {
            /// <summary>
            /// Count of stored positions, each of which carries one block of six floats per load
            /// case.
            /// </summary>
            public int NumberOfPositions;
            public long PositionInFile;
        }

        /// <summary>
        /// Reads the whole index file here, so every later lookup needs only the in-memory map.
        /// </summary>
        public ResultElement1DReader(ResultType resultType, IAnalysisModel analysisModel, int numberOfLoads)
            : base(numberOfLoads)
        {
            this.type = resultType;
            Init(analysisModel);
        }

        private void Init(IAnalysisModel analysis)
        {
            int sizePositionInFile;

            // The chosen number only feeds the two file path lookups. Any type outside the four
            // throws before a file is opened.
            switch (type)
            {
                case ResultType.InternalForces:
                    {
                        sizePositionInFile = 4;
                        break;
                    }
                case ResultType.Deformation:
                    {
                        sizePositionInFile = 3;
                        break;
                    }
                case ResultType.Strains:
                    {
                        sizePositionInFile = 13;
                        break;
                    }
                case ResultType.Stresses:
                    {
                        sizePositionInFile = 14;
                        break;
                    }
                default:
                    {
                        throw new ArgumentOutOfRangeException(nameof(type), (int)type, "The result type is not supported.");
                    }
            }

            idsToPositions = new Dictionary<int, ElementBlockInfo>();
            Int64BlockReader positionsReader = new Int64BlockReader(GetPositionsFilePath(analysis, sizePositionInFile));
            //header
            var filBlockPosHeader = new long[3];
            int posInBlock = 0;
            // The header is read as two values, and only the first, the element count, is used.
            // Its 16 bytes are then skipped.
            int dimPos = positionsReader.GetData(filBlockPosHeader, posInBlock, dim: 2);
            long elemCount = filBlockPosHeader[0];
            posInBlock += sizeof(double);//fileSizeBytesPos
            posInBlock += sizeof(double);//dimPos
            // Each record is 24 bytes: id, position count and start offset. For example, the third
            // record (i = 2) starts at 16 + 2 × 24 = 64 bytes.
            for (int i = 0; i < elemCount; i++)
            {
                int dimId = positionsReader.GetData(filBlockPosHeader, posInBlock, dim: 3);
                //x axis contains Id, y axis contains number of positions, z axis contains disk position
                ElementBlockInfo blockInfo;
                int id = (int)filBlockPosHeader[0];
                blockInfo.NumberOfPositions = (int)filBlockPosHeader[1];
                blockInfo.PositionInFile = (int)filBlockPosHeader[2];
                posInBlock += sizeof(double);//Id
                posInBlock += sizeof(double);//NumOfPos
                posInBlock += sizeof(long);//position in file
                // Add throws ArgumentException on a duplicate id, so the index must list each
                // element once.
                idsToPositions.Add(id, blockInfo);
            }
            // The map now holds everything from the index, so only the results file stays open.
            positionsReader.Close();

            floatBlockResults = new FloatBlockFile(GetResultsFilePath(analysis, sizePositionInFile), false);
        }

        /// <summary>
        /// Picks the position class that matches the result type. The ratio and position number are
        /// passed through unchanged.
        /// </summary>
        internal ResultElement1DPosition GetPosition(float xRatio, int actualPositionNumber)
        {
            switch (type)
            {
                case ResultType.InternalForces: return new ResultElement1DInternalForcesPosition(xRatio, actualPositionNumber);
                case ResultType.Deformation: return new ResultDeformationElement1DPosition(xRatio, actualPositionNumber);
                case ResultType.Strains: return new ResultElement1DStrainPosition(xRatio, actualPositionNumber);
                case ResultType.Stresses: return new ResultElement1DStressPosition(xRatio, actualPositionNumber);
                default: throw new ArgumentOutOfRangeException(nameof(type), (int)type, "The result type is not supported.");
            }
        }

        /// <summary>
        /// Returns an empty map for deformation and a single entry for each of the other three
        /// types.
        /// </summary>
        internal IDictionary<int, int> GetComponentIndexMap()
        {
            var map = new Dictionary<int, int>();

            switch (type)
            {
                case ResultType.InternalForces:
                    {
                        map.Add(0, 0);
                        break;
                    }
                case ResultType.Deformation:
                    {
                        break;
                    }
                case ResultType.Strains:
                    {
                        map.Add(0, 5);
                        break;
                    }
                case ResultType.Stresses:
                    {
                        map.Add(0, 0);
                        break;
                    }
                default: throw new ArgumentOutOfRangeException(nameof(type), (int)type, "The result type is not supported.");
            }

            return map;
        }

        /// <summary>
        /// The bar check comes first, so an element matching both interfaces is read as a bar. Any
        /// other element yields null rather than an empty list.
        /// </summary>
        internal IList<ResultElement1DBase> ReadElementResults(IAnalysisElemBase analysisElement)
        {
            if (analysisElement is IFemElement1D)
            {
                return ReadFemElementResults(analysisElement as IFemElement1D).ToList<ResultElement1DBase>();
            }

            if (analysisElement is IConcreteReinforcementBushElement)
            {
                return ReadBushElementResults(analysisElement as IConcreteReinforcementBushElement).ToList<ResultElement1DBase>();
            }

            return null;
        }

        /// <summary>
        /// Returns an empty list when the id isn't in the index. Otherwise it returns one result
        /// per load case, each holding one position per stored position, in file order.
        /// </summary>
        internal IList<ResultElement1D> ReadFemElementResults(IFemElement1D anaParentFiniteelement)
        {
            IList<ResultElement1D> results = new List<ResultElement1D>();

            lock (lockObject)
            {
                //try get values block - BlockData
                ElementBlockInfo actualValueValues;
                if (idsToPositions.TryGetValue(anaParentFiniteelement.Id, out actualValueValues))
                {
                    // Convert.ToInt32 throws OverflowException for an offset above int.MaxValue.
                    int actPosInResultFile = Convert.ToInt32(actualValueValues.PositionInFile);

                    //for each position
                    for (int actualPositionNumber = 0; actualPositionNumber < actualValueValues.NumberOfPositions; actualPositionNumber++)
                    {
                        float[] dataPosition = new float[6];
                        // Reads only the leading ratio of this position into the first slot. The
                        // per-load reads below then overwrite all six slots.
                        floatBlockResults.GetData(dataPosition, actPosInResultFile, 1);

                        float gp2xRatio = dataPosition[0];

                        // Offsets are in bytes, so skipping one float adds 4.
                        actPosInResultFile += 1 * 4;
                        for (int i = 0; i < NumberOfLoads; i++)
                        {
                            // Results are created on the first position and found again by load
                            // case on later ones. The search is linear in the number of load
                            // cases.
                            ResultElement1D resultElement1D = results.FirstOrDefault(p => p.LoadCase == i);
                            if (resultElement1D == null)
                            {
                                //create new
                                resultElement1D = CreateResultElement(anaParentFiniteelement, i);
                                results.Add(resultElement1D);
                            }

                            floatBlockResults.GetData(dataPosition, actPosInResultFile, 6);

                            ResultElement1DPosition resultPosition = GetPosition(gp2xRatio, actualPositionNumber);
                            resultPosition.SetFromArray(dataPosition);

                            resultElement1D.Positions.Add(resultPosition);

                            // Example: with 3 load cases, each position spans 4 + 3 × 24 = 76
                            // bytes, so the second position starts 76 bytes after the element's
                            // offset.
                            actPosInResultFile += 6 * 4;
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Walks the same block layout as ReadFemElementResults, but builds bush results.
        /// </summary>
        internal IList<ResultBushElement1D> ReadBushElementResults(IConcreteReinforcementBushElement concreteReinforcementBushElement)
        {
            IList<ResultBushElement1D> results = new List<ResultBushElement1D>();

            lock (lockObject)
            {
                //try get values block - BlockData
                ElementBlockInfo actualValueValues;
                if (idsToPositions.TryGetValue(concreteReinforcementBushElement.Id, out actualValueValues))
                {
                    int actPosInResultFile = Convert.ToInt32(actualValueValues.PositionInFile);

                    //for each position
                    for (int actualPositionNumber = 0; actualPositionNumber < actualValueValues.NumberOfPositions; actualPositionNumber++)
                    {
                        float[] dataPosition = new float[6];
                        floatBlockResults.GetData(dataPosition, actPosInResultFile, 1);

                        float gp2xRatio = dataPosition[0];

                        actPosInResultFile += 1 * 4;
                        for (int i = 0; i < NumberOfLoads; i++)
                        {
                            ResultBushElement1D resultElement1D = results.FirstOrDefault(p => p.LoadCase == i);
                            if (resultElement1D == null)
                            {
                                //create new
                                resultElement1D = CreateResultElement(concreteReinforcementBushElement, i);
                                results.Add(resultElement1D);
                            }

                            floatBlockResults.GetData(dataPosition, actPosInResultFile, 6);

                            ResultElement1DPosition resultPosition = GetPosition(gp2xRatio, actualPositionNumber);
                            resultPosition.SetFromArray(dataPosition);

                            resultElement1D.Positions.Add(resultPosition);

                            actPosInResultFile += 6 * 4;
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// The result of one load case of a bar or bush element, which the read fills with its
        /// positions.
        /// </summary>
        private static ResultElement1D CreateResultElement(IFemElement1D element, int loadCase)
        {
            return new ResultElement1D(element, loadCase);
        }

        /// <summary>
        /// The overload is chosen by the element's static type, which lets both read methods share
        /// the same loop shape.
        /// </summary>
        private static ResultBushElement1D CreateResultElement(IConcreteReinforcementBushElement element, int loadCase)
        {
            return new ResultBushElement1D(element, loadCase);
        }

        /// <summary>
        /// Nulling the field turns a second call into a no-op.
        /// </summary>
        protected override void Disposing()
        {
            if (floatBlockResults != null)
            {
                floatBlockResults.Dispose();
                floatBlockResults = null;
            }
        }

        /// <summary>
        /// Unlike Disposing, this keeps the field, so a later Disposing still disposes the file.
        /// </summary>
        protected override void Closing()
        {
            if (floatBlockResults != null)
            {
                floatBlockResults.Close();
            }
        }
    }
}
