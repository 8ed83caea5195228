/*
 * Reads solver results back from binary result files and builds the transformation matrices that
 * turn them into model coordinates for supports, springs and 1D members. Floats are read at seek
 * offsets that are looked up per stage, per element or per node, using the shared stages and
 * deformationSeeker tables. Matrices for point supports, line supports, coordinate systems and
 * member axes come from ResultsHelper. AccumulateSpringLoads combines these steps: it builds a
 * coordinate-system table, reads each spring's result, rotates it with the chosen matrix and
 * subtracts it from the caller's results array.
 */
using System;
using System.Linq;

using System.Collections.Generic;
using AnalysisModel;
using AnalysisModel.Results;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Loading;

using GALVENO.StructModel.Structure;
using CI.StructuralModel;

namespace GALVENO.Results
{
    public partial class SolverK2Files : IDisposable
    {
        /// <summary>
        /// If iSeq has no stage, eccy and eccz keep the values passed in. Otherwise nsec*4 floats
        /// are read from the member's seek, four per section, and slots 2 and 3 of section lay
        /// become eccy and eccz. For example, lay=1 reads tmp[6] and tmp[7]. lay must be below nsec
        /// or the index goes out of range.
        /// </summary>
        private void ReadEndValues(int iSeq, int ele, int lay, double siz, ref double eccy, ref double eccz)
        {
            var seek = 0;
            if (stages.ContainsKey(iSeq))
            {
                var act = stages[iSeq];
                var femele = act.SeekMember[ele];

                seek = femele.Seek;
                var k = act.SeekMember[ele];
                var nsec = k.NumSection;

                var tmp = new float[nsec * 4];

                var bl = ResultsHelper.ReadFloats(filer55, tmp, seek, nsec * 4);

                eccy = (double)tmp[(lay * 4) + 2];
                eccz = (double)tmp[(lay * 4) + 3];

            }
        }

        /// <summary>
        /// A point support yields a new Matrix44 built from its matrix. A line support yields the
        /// matrix at parameter 0.5, and the section's coordinate system is set from that matrix's
        /// axes. If nodeD is neither, rt2 stays null; if it were both, the line result wins because
        /// it is assigned last.
        /// </summary>
        private void ComputeSupportMatrixWithLines(AnalysisModel.IAnalysisModel iModel, IContainer<IPoint3D> pts, IContainer<IPointSupportNode> spt, IList<ILoadCase> lasteinwirkungen, int iLc, IModelItem nodeD, IIdentSection iSection1, out IMatrix44 rt2)
        {
            IPointSupportNode sup = nodeD as IPointSupportNode;
            rt2 = null;
            if (sup != null)
            {
                rt2 = ResultsHelper.ComputePointSupUCOV(sup);
                rt2 = new Matrix44(rt2 as Matrix44);
            }
            var line = nodeD as ILineSupportSegment;
            if (line != null)
            {
                var mtrx1 = ResultsHelper.ComputeLineSupUCOV(line, 0.5, true);
                rt2 = new Matrix44(mtrx1 as Matrix44);
                ResultsHelper.SetCoordinateSystem(iSection1 as LineSupDx, new CoordSystemByVector(mtrx1.AxisX, mtrx1.AxisY, mtrx1.AxisZ));
            }

        }

        /// <summary>
        /// This works like ComputeSupportMatrixWithLines but returns the helper matrices directly
        /// and leaves no section coordinate system set.
        /// </summary>
        private void ComputeItemMatrix(IAnalysisModel model, IModelItem nodeD, out IMatrix44 rt2)
        {
            IPointSupportNode sup = nodeD as IPointSupportNode;
            rt2 = null;
            if (sup != null)
            {
                rt2 = ResultsHelper.ComputePointSupUCOV(sup);
            }
            var line = nodeD as ILineSupportSegment;
            if (line != null)
            {
                rt2 = ResultsHelper.ComputeLineSupUCOV(line, 0.5, true);
            }
        }

        /// <summary>
        /// The load case id comes from loadCaseCoefficients when present, otherwise from
        /// lasteinwirkungen, both indexed by iLc. Only the constraint group whose key equals that
        /// id is searched.
        /// </summary>
        private IPointSupportNode FindConstrainedNode(AnalysisModel.IAnalysisModel iModel, IContainer<IPoint3D> pts, IContainer<IPointSupportNode> spt, IList<ILoadCase> lasteinwirkungen, int iLc, IModelItem nodeD)
        {

            int allcac = 0;

            if (loadCaseCoefficients != null)
                allcac = loadCaseCoefficients[iLc].LoadCaseId;
            else
                allcac = lasteinwirkungen[iLc].Id;

            foreach (var el in iModel.ExtSinglePointConstraints)
            {
                if (el.Key == allcac)
                {
                    var found = el.Value.TryGetValue(nodeD.Id, out ISinglePointConstraint constraint);
                    foreach (var entry in el.Value)
                    {
                        // The first constraint on nodeD decides the result, even if spt has no
                        // support under its key, in which case item is null.
                        if (entry.Value.NodeId == nodeD.Id)
                        {
                            spt.Items.TryGetValue(entry.Key, out IPointSupportNode item);

                            return item;

                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if two systems share the same index.
        /// </summary>
        private IDictionary<int, ICord2R> BuildCordDictionary(IList<ICord2R> coordinateSystems)
        {
            IDictionary<int, ICord2R> CoordSystems = new Dictionary<int, ICord2R>();
            foreach (var item in coordinateSystems)
            {
                CoordSystems.Add(ResultsHelper.GetIndex(item), item);
            }

            return CoordSystems;
        }

        private IMatrix44 GetCordMatrix(IDictionary<int, ICord2R> cord, int iCord)
        {
            ICord2R iCord2R = null;
            if (cord.TryGetValue(iCord, out iCord2R))
            {
                // The matrix is built from the system's three defining points and the XY plane; a
                // missing index gives null.
                return new Matrix44(iCord2R.PointX, iCord2R.PointY, iCord2R.PointZ, Plane.XY);
            }
            return null;

        }

        /// <summary>
        /// The system index stored in AnalysisData for the spring takes priority. Only when
        /// AnalysisData is null, empty or lacks the spring does the spring's node supply the index.
        /// If the stored index is not in cord, the result is null and the node is not tried.
        /// </summary>
        private IMatrix44 GetSpringCordMatrix(AnalysisModel.IAnalysisModel iModel, IDictionary<int, ICord2R> cord, ISpring spring)
        {
            if (iModel.AnalysisData != null)
            {
                if (iModel.AnalysisData.Any())
                {
                    int aPLanStifLocCoSys = 0;
                    if (iModel.AnalysisData.TryGetValue(ResultsHelper.GetIndex(spring), out aPLanStifLocCoSys))
                    {
                        return GetCordMatrix(cord, aPLanStifLocCoSys);
                    }

                }
            }
            IPoint3D p = null;
            if (iModel.Nodes.TryGetValue(spring.NodeId, out p))
            {
                return GetCordMatrix(cord, ResultsHelper.GetCoordinateSystemIndex(p as INode));
            }
            else return null;

        }

        private void AccumulateSpringLoads(IAnalysisModel iModel, int nk, int nz, float[] results)
        {

            var cord = BuildCordDictionary(iModel.Cord2Rs);

            foreach (var spring in iModel.GetSprings(nk))
            {
                // This covers one leading value plus six per loaded version for each load case;
                // with currentLoadCase=1 and loadedVersion=2, len=13.
                int len = (currentLoadCase * 1) + currentLoadCase * loadedVersion * 6;
                float[] resVal = new float[len];
                ReadResultAt(TypeResults.Displacements, ResultsHelper.GetIndex(spring), len, ref resVal);

                var mtrx = GetSpringCordMatrix(iModel, cord, spring);

                for (var i = 0; i < loadedVersion; i++)
                {
                    // Each version's value is taken at i*6+1, so version 0 reads resVal[1] and
                    // version 1 reads resVal[7].
                    var n = i * 6 + 0 + 1;
                    // pos is the direction's slot within the version's block of six; direction 3
                    // in version 1 gives pos=8.
                    var pos = (i * 6) + ResultsHelper.GetDirection(spring) - 1;

                    // Slots past the read length are skipped instead of indexing outside resVal's
                    // range.
                    if (pos >= len)
                        continue;
                    var p = (double)resVal[n];
                    if (mtrx != null)
                    {
                        // The value is put on the local axis named by the direction and rotated.
                        // The rotated Y, Z and X are subtracted into the three slots of the
                        // direction's group of three: slots 0..2 for directions 1 to 3 and slots
                        // 3..5 for directions 4 to 6. Other directions, or a null matrix, subtract
                        // the raw value at pos.
                        switch (ResultsHelper.GetDirection(spring))
                        {
                            case 1:
                            case 4:
                                var v0 = new Vector3D(p, 0.0, 0.0);
                                var tv0 = mtrx.Multiply(v0);
                                results[pos + 0] += -1 * (float)(tv0.Y);
                                results[pos + 1] += -1 * (float)(tv0.Z);
                                results[pos + 2] += -1 * (float)(tv0.X);
                                continue;
                            case 2:
                            case 5:
                                var v1 = new Vector3D(0.0, p, 0.0);
                                var tv1 = mtrx.Multiply(v1);
                                results[pos + 0 - 1] += -1 * (float)(tv1.Y);
                                results[pos + 0 - 0] += -1 * (float)(tv1.Z);
                                results[pos + 0 + 1] += -1 * (float)(tv1.X);
                                continue;
                            case 3:
                            case 6:
                                var v2 = new Vector3D(0.0, 0.0, p);
                                var tv2 = mtrx.Multiply(v2);
                                results[pos + 0 - 2] += -1 * (float)(tv2.Y);
                                results[pos + 0 - 1] += -1 * (float)(tv2.Z);
                                results[pos + 0 + 0] += -1 * (float)(tv2.X);
                                continue;
                            default:
                                results[pos + 0] += -1 * (float)(p);
                                continue;
                        }
                    }
                    else
                        results[pos + 0] += -1 * (float)(p);

                }
            }
        }

        /// <summary>
        /// x is clamped only from above, to 1.0. If no axis segment or element covers x, both
        /// matrices are returned null. Otherwise xMat is the element's rotation at its local
        /// position xc and x1Mat is the member's rotation at x.
        /// </summary>
        private void GetMember1DTransforms(IAnalysisModel iModel, IMember1D st, double x, out IMatrix44 xMat, out IMatrix44 x1Mat)
        {
            double xc = 0;
            xMat = null;
            x1Mat = null;

            if (x > 1.0)
                x = 1.0;

            int key;

            var segs = Geometry.FindSegment(st.AxisLine, x, out xc, out key);

            if (segs == null)
                return;
            var str = ResultsHelper.GetElement1DAsLineElemByAxis(st, segs);


            if (str == null)
                return;
            ResultsHelper.GetIndexFakeElement(iModel, str.Id);
            xMat = ResultsHelper.GetRotationCenterLine(str, xc);



            ResultsHelper.MultiplyWithVector(xMat, new Vector3D(0, 0, 0));


            x1Mat = ResultsHelper.ComputeRotationCenterLine(st, x);

            ResultsHelper.MultiplyWithVector(x1Mat, new Vector3D(0, 0, 0));
        }

        /// <summary>
        /// The point goes through xMat and then through the inverse of x1Mat, the order in which
        /// GetMember1DTransforms hands the two matrices back.
        /// </summary>
        private IPoint3D TransformPointTwice(IPoint3D nt, IMatrix44 xMat, IMatrix44 x1Mat)
        {
            IPoint3D vr1 = xMat.MultiplyWithVector(nt);
            vr1 = x1Mat.MultiplyWithVectorInverse(vr1);
            return vr1;
        }

        private IPoint3D ApplyMatrixToPoint(IPoint3D nt, IMatrix44 xMat)
        {
            IPoint3D vr1 = xMat.MultiplyWithVector(nt);
            return vr1;
        }

        private IPoint3D ApplyInverseMatrixToPoint(IPoint3D nt, IMatrix44 x1Mat)
        {
            return  x1Mat.MultiplyWithVectorInverse(nt);
        }

        /// <summary>
        /// A node with no seek entry gives null. Each of the NodeResultCount result sets is six
        /// consecutive floats, 24 bytes, so the seek advances by 24 per set. With
        /// NodeResultCount=2, sets are read at seek and seek+24 and stored in Values[0..5] and
        /// Values[6..11].
        /// </summary>
        internal DeformationRecord GetNodalResults(int nodeId)
        {
            FileSeekFemElem2D fileSeek = default(FileSeekFemElem2D);
            if (deformationSeeker.TryGetValue(nodeId, out fileSeek))
            {
                int seek = Convert.ToInt32(fileSeek.Seek);
                float[] tmp = new float[6 * NodeResultCount];
                var record = new DeformationRecord(6 * NodeResultCount);
                for (int i = 0; i < NodeResultCount; i++)
                {
                    ResultsHelper.ReadFloats(filer01, tmp, seek, 6);
                    seek += 24;
                    int pos = i * 6;
                    record.Values[pos] = tmp[0];
                    record.Values[pos + 1] = tmp[1];
                    record.Values[pos + 2] = tmp[2];
                    record.Values[pos + 3] = tmp[3];
                    record.Values[pos + 4] = tmp[4];
                    record.Values[pos + 5] = tmp[5];
                }
                record.NodeId = nodeId;
                record.Position = 0;
                return record;
            }
            return null;
        }
    }

}
