/*
 * Reads linear solver results and, when a nonlinear model is given, writes them into the nonlinear
 * model's result folder; it also defines containers that sum and average per-location values.
 * TryProcessResults reads nodal results from the linear model's folder into ResultsData through
 * solverFiles. It then saves them through sessionFiles into the nonlinear folder and passes
 * per-node selection values across with TransferSelectItems. Each model's Uid is used as a folder
 * path, and sessionFiles is created on first need and closed after the transfer. LocationBucket
 * adds float arrays into one total and divides it by a divisor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using GALVENO.Results;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Load;
using SRN = GALVENO.Results.StdResultsNames;
using CI.DataModel;
using AnalysisModel;
using CI.Geometry2D;
using CI.Common;
using CI.Geometry3D;
using StructuralModelTools;


namespace Singletons
{
    internal partial class K2ResultsReader : GALVENO.Results.IGeneralResultsReader, System.IDisposable
    {
        /// <summary>
        /// Returns false only when the linear model is null or lacks the file named by entry 355 in
        /// its folder. Otherwise it reads and updates, then returns true whether or not a nonlinear
        /// model is given.
        /// </summary>
        private bool TryProcessResults(AnalysisModel.IAnalysisModel linearModel, GALVENO.Results.IResultsLocation linearLocation, AnalysisModel.IAnalysisModel nonlinearModel, GALVENO.Results.IResultsLocation nonlinearLocation, GALVENO.StructModel.IStructuralModel structuralModel, GALVENO.Results.TypeResults typeResults)
        {
            if (linearModel != null && File.Exists(Path.Combine(linearModel.GetUid(), NumberFactory.GetString(355))))
            {
                string path = linearModel.GetUid();
                // Called before both the read and the save, so ResultsData follows the result type
                // requested in typeResults each time.
                ResultsData.ComputeNodalStressAccordingChoice(typeResults);
                solverFiles.ReadNodalResults(1001L, linearModel.TypeAnalysis, path, ResultsData, null, null, false, null);
                update(null, structuralModel, linearModel);
            }
            else
            {
                return false;
            }
            if (nonlinearModel != null)
            {
                // Each of the three files is copied from the linear folder only when it is absent,
                // so existing nonlinear files are kept at this point; File.Copy without the
                // overwrite flag throws if the target already exists.
                if (!File.Exists(Path.Combine(nonlinearModel.GetUid(), NumberFactory.GetString(355))))
                    File.Copy(Path.Combine(linearModel.GetUid(), NumberFactory.GetString(355)), Path.Combine(nonlinearModel.GetUid(), NumberFactory.GetString(355)));
                if (!File.Exists(Path.Combine(nonlinearModel.GetUid(), NumberFactory.GetString(373))))
                    File.Copy(Path.Combine(linearModel.GetUid(), NumberFactory.GetString(373)), Path.Combine(nonlinearModel.GetUid(), NumberFactory.GetString(373)));
                if (!File.Exists(Path.Combine(nonlinearModel.GetUid(), NumberFactory.GetString(364))))
                    File.Copy(Path.Combine(linearModel.GetUid(), NumberFactory.GetString(364)), Path.Combine(nonlinearModel.GetUid(), NumberFactory.GetString(364)));

                string name = nonlinearModel.GetUid();

                ResultsData.ComputeNodalStressAccordingChoice(typeResults);
                // sessionFiles is kept between calls and is created only the first time a
                // nonlinear model needs it.
                if (sessionFiles == null)
                {
                    sessionFiles = new GALVENO.Results.SolverK2Files();
                }
                sessionFiles.SaveResults(1001L, name, ResultsData, structuralModel, solverFiles);
                // When the saved version differs from the solver's, the session files are closed
                // and the three files are overwritten from the linear folder. The save is then
                // repeated once.
                if (sessionFiles.Version != solverFiles.Version)
                {
                    sessionFiles.Close();
                    File.Copy(Path.Combine(linearModel.GetUid(), NumberFactory.GetString(355)), Path.Combine(nonlinearModel.GetUid(), NumberFactory.GetString(355)), true);
                    File.Copy(Path.Combine(linearModel.GetUid(), NumberFactory.GetString(373)), Path.Combine(nonlinearModel.GetUid(), NumberFactory.GetString(373)), true);
                    File.Copy(Path.Combine(linearModel.GetUid(), NumberFactory.GetString(364)), Path.Combine(nonlinearModel.GetUid(), NumberFactory.GetString(364)), true);
                    sessionFiles.SaveResults(1001L, name, ResultsData, structuralModel, solverFiles);
                }

                // Runs while sessionFiles is still open; Close follows it.
                TransferSelectItems(structuralModel, linearModel, nonlinearModel);
                sessionFiles.Close();
            }
            return true;
        }
        /// <summary>
        /// For each non-null node, pairs the linear and nonlinear selection items by position. It
        /// reads each linear item's values into coords and writes them, with that item's solver
        /// index, for the matching nonlinear item. ItemsMono must hold at least as many entries as
        /// items, or the indexing throws.
        /// </summary>
        private void TransferSelectItems(GALVENO.StructModel.IStructuralModel structuralModel, AnalysisModel.IAnalysisModel linearModel, AnalysisModel.IAnalysisModel nonlinearModel)
        {
            for (int n = ResultsData.Model.Nodes.Count, i = 0; i < n; i++)
            {
                CI.DataModel.IModelItem node = ResultsData.Model.Nodes[i];
                // coords starts as null for each node and is passed by ref, so ReadItemValues can
                // fill or replace it; the same buffer then carries over to that node's later
                // items.
                float[] coords = null;
                if (node != null)
                {
                    IList<GALVENO.Results.ResObjectSelectItem> items = ObtainIdWithSortingResults(structuralModel, ResultsData, linearModel, node);
                    IList<GALVENO.Results.ResObjectSelectItem> ItemsMono = ObtainIdWithSortingResults(structuralModel, ResultsData, nonlinearModel, node);
                    for (int count = 0; count < items.Count; count++)
                    {
                        GALVENO.Results.ResObjectSelectItem item = items[count];
                        GALVENO.Results.ResObjectSelectItem itemMono = ItemsMono[count];
                        int index = solverFiles.GetIndex(ResultsData.ResultsCount, item);
                        solverFiles.ReadItemValues(linearModel, ResultsData, item, ref coords);
                        sessionFiles.WriteSelectItem(nonlinearModel, ResultsData, itemMono, coords, index);
                    }
                }
            }
        }

        /// <summary>
        /// Value type holding references: a copy gets its own length and divisor but shares the
        /// Values array and the BucketKey object, so sums added through one copy show in the other.
        /// </summary>
        public struct LocationBucket
        {
            private LocationBucket.BucketKey elementNode;
            private int length;
            private int divisor;
            public float[] Values;

            /// <summary>
            /// We create a new element for the results. 
            /// </summary>
            public LocationBucket(int nub)
            {
                // nub sets both the array size and the number of slots that Add and Average touch;
                // Divisor starts at 1, so Average leaves the sums unchanged until a count is set.
                length = nub;
                Values = new float[length];
                elementNode = new LocationBucket.BucketKey();
                divisor = 1;
            }

            public int Divisor
            {
                get { return divisor; }
                set { divisor = value; }
            }

            public LocationBucket.BucketKey Node
            {
                get { return elementNode; }
                set { elementNode = value; }
            }

            /// <summary>
            /// We add the element response to the container
            /// </summary>
            internal void Add(float[] values)
            {
                // Adds element by element over the first length slots only: values needs at least
                // length entries, and any extra are ignored. Example: length 2, Values {1,2},
                // values {3,4,5} gives {4,6}.
                for (int i = 0; i < length; i++)
                {
                    Values[i] += values[i];
                }
            }

            /// <summary>
            /// We make the averages
            /// </summary>
            internal void Average()
            {
                // Divides each sum in place, so calling it twice divides twice. Example: Values
                // {4,6} with Divisor 2 becomes {2,3}.
                for (int i = 0; i < length; i++)
                {
                    Values[i] /= Divisor;
                }
            }

            /// <summary>
            /// Declares no equality override, so comparisons and dictionary lookups on BucketKey
            /// use references, not Elem and IdNode.
            /// </summary>
            public class BucketKey
            {
                private int elemValue;
                private int idNodeValue;
                public BucketKey() { }
                public int Elem
                {
                    get { return elemValue; }
                    set { elemValue = value; }
                }
                public int IdNode
                {
                    get { return idNodeValue; }
                    set { idNodeValue = value; }
                }
            }
        }

        /// <summary>
        /// As a struct, its default equality compares all four identifiers field by field.
        /// </summary>
        internal struct IdKey
        {
            public long Id1;
            public long Id2;
            public long Id3;
            public long Id4;
        }
    }
}
