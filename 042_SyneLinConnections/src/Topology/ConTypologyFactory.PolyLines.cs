/*
 * Builds mirrored or rotated copies of 2D polylines and checks whether two polyline sets match
 * regardless of direction. TransformPolyLines turns the transformation value into one matrix and
 * applies it to each input in turn, while ContainSamePolyLines pairs each polyline of the first
 * set with an equal or reversed one in the second.
 */
using CI.Geometry;
using CI.Geometry2D;
using PrideZa.Diagnostics;
using CI.Geometry2D.Extensions;
using SyneLin.OpenModel.Geometry2D;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Base;
using PrideZa.ConnectionBasicTypes.Connections;
using PrideZa.ConnectionBasicTypes.Results.HistoryRecords;
using Newtonsoft.Json;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using WindowsSurface = System.Windows.Media.Media3D;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Connection;
using System;


namespace SyneLin.Connections.Topology
{
	public partial class ConTypologyFactory
	{
		private IPolyLine2D[] TransformPolyLines(IPolyLine2D[] polyLine2Ds, object chTrans)
		{
			var defMatrix = System.Windows.Media.Matrix.Identity;
			int count = polyLine2Ds.Length;
			IPolyLine2D[] retPolyLine2Ds = new IPolyLine2D[count];

			// A string picks a mirror, where scale (-1, 1) flips x and (1, -1) flips y, and a
			// double is a rotation angle in degrees; any other value or mirror name throws
			// NotSupportedException.
			switch (chTrans)
			{
				case string stringTrans:
					switch (stringTrans)
					{
						case GradientTransformation.HorizontalMirror:
							defMatrix = System.Windows.Media.Matrix.Multiply(defMatrix, new System.Windows.Media.ScaleTransform(-1, 1).Value);
							break;

						case GradientTransformation.VerticalMirror:
							defMatrix = System.Windows.Media.Matrix.Multiply(defMatrix, new System.Windows.Media.ScaleTransform(1, -1).Value);
							break;

						default:
							throw new NotSupportedException();
					}

					break;

				case double doubleTrans:
					defMatrix.Rotate(doubleTrans);
					break;

				default:
					throw new NotSupportedException();
			}

			for (int i = 0; i < count; i++)
			{
				// Each input is cast to PolyLine2D and transformed with the same matrix, and the
				// result keeps the input's index.
				PolyLine2D polyLine = new PolyLine2D(polyLine2Ds[i] as PolyLine2D);

				polyLine = polyLine.Transform(ref defMatrix);

				retPolyLine2Ds[i] = polyLine;
			}

			return retPolyLine2Ds;
		}

		private bool ContainSamePolyLines(IPolyLine2D[] polylinesA, IPolyLine2D[] polylinesB)
		{
			// Arrays that differ in size or are empty are logged and never count as the same.
			if (polylinesA.Length != polylinesB.Length || polylinesA.Length == 0)
			{
				logger.Debug(ImpCon.LogCompareError, null);
				return false;
			}

			List<IPolyLine2D> flangeBaseCross2Ds = new List<IPolyLine2D>();

			for (int i = 0; i < polylinesA.Length; i++)
			{
				// A match counts whether it runs the same way or reversed, and the same-direction
				// match is kept when both exist.
				IPolyLine2D countFirst = polylinesB.FirstOrDefault(pB => pB.ComparePolyLine2D(polylinesA[i]));
				IPolyLine2D countSecond = polylinesB.FirstOrDefault(pB => pB.ComparePolyLine2DChangeDirection(polylinesA[i]));

				if (countFirst is object || countSecond is object)
				{
					flangeBaseCross2Ds.Add(countFirst ?? countSecond);
				}
			}

			// if some members not find return false
			if (polylinesB.Except(flangeBaseCross2Ds).Any())
			{
				// With A = [p, p] and B = [p, q], the sizes agree but q is never picked, so the
				// result is false.
				return false;
			}

			return true;
		}
	}
}
