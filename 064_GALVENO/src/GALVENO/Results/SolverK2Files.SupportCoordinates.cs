/*
 * Adjusts solver result arrays for supports and ordered beam positions. BuildLoadCaseCoeffs gives
 * every load case a weight of 1.0. FillSupportCoordinates and ZeroUnconstrainedDirections both
 * read six-float blocks, one per node within a factor, and clear the components that the support
 * or constraints leave unrestrained. InsertBeamAtPosition puts a load case index into a sorted
 * list keyed by position, shifting the key until it is unused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CI.BasicTypes;
using CI.DataModel;
using CI.Geometry3D;
using CI.ResultsStorage;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using StructuralModelTools;
using AnalysisModel;
using AnalysisModel.Results;
using AnalysisModel.TypesSAP;

namespace GALVENO.Results
{
    /// <summary>
    /// Contains implementation for retrieving Solver K2 results from file
    /// </summary>
    public partial class SolverK2Files : IDisposable
    {

        private static IList<LoadCaseCoeff> BuildLoadCaseCoeffs(GALVENO.StructModel.IStructuralModel model)
		{
			IList<LoadCaseCoeff> list = ServStruct.NewIList<LoadCaseCoeff>();
			// The indices run from 0 to the load case count minus one, so an empty container gives
			// an empty list.
			using (List<int>.Enumerator enumerator = Enumerable.ToList<int>(Enumerable.Range(0, model.DataModel.GetContainer<ILoadCase>().Count)).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					int current = enumerator.Current;
					LoadCaseCoeff loadCaseCoeff = ServStruct.NewValue<LoadCaseCoeff>();
					loadCaseCoeff.LoadCaseIndex = current;
					loadCaseCoeff.Coefficiency = 1.0;
					list.Add(loadCaseCoeff);
				}
			}
			return list;
		}

        private void FillSupportCoordinates(IAnalysisModel analysisModel, ResObjectSelectItem item, float[] results, int factorIndex, int nodeIndex)
        {
            IMatrix44 matrix44 = null;
            IPointSupportNode objectItem1 = item.ObjectItem as IPointSupportNode;
            ILineSupportSegment objectItem2 = item.ObjectItem as ILineSupportSegment;
            // Point supports and line support segments each supply their own local frame. The
            // segment's frame is built with parameter 0.5 and flag true. Any other object leaves
            // the results untouched.
            if (objectItem1 != null)
                matrix44 = objectItem1.CreateCoordinateTransform();
            else if (objectItem2 != null)
                matrix44 = objectItem2.CreateCoordinateTransform(0.5, true);
            else
                return;
            // Each factor spans loadedVersion * 6 floats, and each node holds six of them: three
            // translations, then three rotations. For example, factorIndex 1, loadedVersion 10 and
            // nodeIndex 2 give offset 60 + 12 = 72.
            IPoint3D point1 = new Point3D((double)results[factorIndex * (this.loadedVersion * 6) + nodeIndex * 6], (double)results[factorIndex * (this.loadedVersion * 6) + nodeIndex * 6 + 1], (double)results[factorIndex * (this.loadedVersion * 6) + nodeIndex * 6 + 2]);
            IPoint3D point2 = new Point3D((double)results[factorIndex * (this.loadedVersion * 6) + nodeIndex * 6 + 3], (double)results[factorIndex * (this.loadedVersion * 6) + nodeIndex * 6 + 4], (double)results[factorIndex * (this.loadedVersion * 6) + nodeIndex * 6 + 5]);
            IPoint3D dst1 = point1;
            IPoint3D dst2 = point2;
            // An identity frame skips both transforms. The zeroing then goes straight into point1
            // and point2, because dst1 and dst2 refer to the same objects.
            bool flag = matrix44 != null && !matrix44.IsIdentity(true);
            if (flag)
            {
                dst1 = matrix44.Multiply(point1);
                dst2 = matrix44.Multiply(point2);
            }
            ISupportGeneral supportGeneral = item.ObjectItem as ISupportGeneral;
            foreach (SupportDirrection supportDirrection in Enum.GetValues(typeof(SupportDirrection)))
            {
                // Zeroing happens in the support's local frame, so a free local axis is cleared
                // even when it is not aligned with a global axis.
                SupportTypeInDirrection directionConstraint = supportGeneral.GetDirectionConstraint(supportDirrection);
                // Every direction whose constraint is Free or SpringSoftnessError has its local component cleared.
                if (directionConstraint == SupportTypeInDirrection.Free || directionConstraint == SupportTypeInDirrection.SpringSoftnessError)
                {
                    switch (supportDirrection)
                    {
                        case SupportDirrection.TranslationX:
                            dst1.X = 0.0;
                            continue;
                        case SupportDirrection.TranslationY:
                            dst1.Y = 0.0;
                            continue;
                        case SupportDirrection.TranslationZ:
                            dst1.Z = 0.0;
                            continue;
                        case SupportDirrection.RotationX:
                            dst2.X = 0.0;
                            continue;
                        case SupportDirrection.RotationY:
                            dst2.Y = 0.0;
                            continue;
                        case SupportDirrection.RotationZ:
                            dst2.Z = 0.0;
                            continue;
                        default:
                            continue;
                    }
                }
            }
            if (flag)
            {
                // Mapping back to global axes after zeroing lets the written values keep only the
                // restrained local components.
                point1 = matrix44.InverseMultiply(dst1);
                point2 = matrix44.InverseMultiply(dst2);
            }
            results[factorIndex * (this.loadedVersion * 6) + nodeIndex * 6] = (float)point1.X;
            results[factorIndex * (this.loadedVersion * 6) + nodeIndex * 6 + 1] = (float)point1.Y;
            results[factorIndex * (this.loadedVersion * 6) + nodeIndex * 6 + 2] = (float)point1.Z;
            results[factorIndex * (this.loadedVersion * 6) + nodeIndex * 6 + 3] = (float)point2.X;
            results[factorIndex * (this.loadedVersion * 6) + nodeIndex * 6 + 4] = (float)point2.Y;
            results[factorIndex * (this.loadedVersion * 6) + nodeIndex * 6 + 5] = (float)point2.Z;
        }

        private void ZeroUnconstrainedDirections(float[] results, IEnumerable<ISinglePointConstraint> constraints, int fatorIndex, int nodeCount, int nodeIndex)
        {
            bool[] flagArray = new bool[6];
            // A direction counts as constrained if any one of the constraints fixes it. With no
            // constraints, all six values are zeroed.
            foreach (ISinglePointConstraint singlePointConstraint in constraints)
            {
                for (int index = 0; index < 6; ++index)
                {
                    if (singlePointConstraint[index] == DofConstraint.Fixed)
                        flagArray[index] = true;
                }
            }
            for (int index = 0; index < 6; ++index)
            {
                if (!flagArray[index])
                    results[fatorIndex * (nodeCount * 6) + nodeIndex * 6 + index] = 0.0f;
            }
        }

        private static void InsertBeamAtPosition(SortedList<DoubleComparer<DxBeam>, int> list, double prevXMaxPos, double xMaxPos, int lcIndex)
        {
            DxBeam key = new DxBeam();
            // Negative positions are clamped to 0, so every key is at least 0.
            if (xMaxPos < 0.0)
                xMaxPos = 0.0;
            key.XPos = xMaxPos;
            // The key carries a tolerance of 5E-06.
            DoubleComparer<DxBeam> doubleComparer = new DoubleComparer<DxBeam>(xMaxPos, key, 5E-06);
            if (list.ContainsKey(doubleComparer))
                SolverK2Files.InsertBeamAtPosition(list, prevXMaxPos, xMaxPos + 1E-05, lcIndex);
            else
                list.Add(doubleComparer, lcIndex);
        }
	}
}
