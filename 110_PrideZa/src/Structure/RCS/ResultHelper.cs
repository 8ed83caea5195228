/*
 * Reads solver internal forces for structural members and groups them by element. The constructor
 * opens the force result files once, ReadResult then reads through them, and Close or Dispose
 * closes them, so reads belong between construction and closing. Each structural element maps to
 * one or more finite elements, and their force samples are merged into that element's list.
 */
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;

namespace PrideZa.Structure.RCS
{

    internal class ResultHelper : IDisposable
    {
        /// <summary>
        /// Set after the first Dispose so that later calls do not close the files again.
        /// </summary>
        private bool disposed = false;

        private AnalysisModel.IAnalysisModel analysisModel;

        private SolverK2Files resFiles;

        internal ResultHelper(AnalysisModel.IAnalysisModel analysisModel)
        {
            this.analysisModel = analysisModel;
            this.resFiles = new SolverK2Files();
            resFiles.OpenInternalForcesFiles(analysisModel);
        }


       internal Member1DResult ReadResult(IMember1D member, double length)
        {
            Member1DResult m1Res = new Member1DResult(member);
            foreach (IElement1D item in member.Elements1D)
            {
                double elemLength = GeomOperation.GetLength(item.LineSegment);
                IList<AnalysisModel.IFemElement1D> femList = analysisModel.MapStructureElem1D[((IModelItem)item).Id];

                // The entry is added before any forces are read, so an element whose finite
                // elements give no samples still appears, with an empty list.
                Tuple<IElement1D, IList<global::System.Tuple<double, CI.Common.InternalForce>>> m1result = Tuple.Create(item, (IList<global::System.Tuple<double, CI.Common.InternalForce>>)new List<global::System.Tuple<double, CI.Common.InternalForce>>());
                m1Res.ElementResults.Add(m1result);
                foreach (AnalysisModel.IFemElement1D fem in femList)
                {
                    IList<Tuple<float, float[]>> forces;
                    resFiles.ReadInternalForcesForElement1D(fem, 0, out forces);
                    foreach (var force in forces)
                    {
                        // The sample position is scaled by the length of the whole structural
                        // element, so 0.25 on an element of length 4 gives x = 1.0.
                        double x = force.Item1 * elemLength;
                        // Expects at least six values per sample, passed in index order 0 to 5.
                        CI.Common.InternalForce ifc = new CI.Common.InternalForce(force.Item2[0], force.Item2[1], force.Item2[2], force.Item2[3], force.Item2[4], force.Item2[5]);
                        m1result.Item2.Add(Tuple.Create(x, ifc));
                    }
                }
            }

            return m1Res;
        }

        internal void Close()
        {
            resFiles.CloseInternalForcesFiles();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // The files are closed only on an explicit Dispose call, not from a finalizer
                // path.
                if (disposing)
                {
                    resFiles.CloseInternalForcesFiles();
                }
                disposed = true;
            }
        }
    }
}
