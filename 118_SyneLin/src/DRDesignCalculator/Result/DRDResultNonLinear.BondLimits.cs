using CI.Geometry2D;
using CI.Math;
using GALVENO.StructModel.Loading;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Matrix = System.Windows.Media.Matrix;
using Vector = System.Windows.Vector;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class DRDResultNonLinear : DRDResult, IDRDResultNonLinear
	{
		public IDictionary<int, Tuple<double, double>> GetDataBondLimit1DIncludeEndLimit(IReinforcement2D reinforcement, int increment)
		{
			// Results are cached per increment and then per reinforcement hash, so repeated calls
			// return the same dictionary instance.
			if (!bondLimitCache.TryGetValue(increment, out var value))
			{
				value = new Dictionary<int, IDictionary<int, Tuple<double, double>>>();
				bondLimitCache.Add(increment, value);
			}
			if (value.TryGetValue(InternalForceHelper.GetHashCode(reinforcement), out var result))
			{
				return result;
			}
			IEnumerable<DataElement1D> bondSlipForceData = GetBondSlipForceData(reinforcement);
			// Total bond-slip force along the bar, taken as the sum of the first value of each
			// element's second entry.
			float num = bondSlipForceData.Sum((DataElement1D f) => f.Elements[1][0]);
			double leftBondLimit;
			double rightBondLimit;
			double num2;
			double num3;
			GetBondLimitElements(reinforcement, out leftBondLimit, out rightBondLimit, out num2, out num3);
			DataElement1D dataBond = Data.DataBond[InternalForceHelper.GetHashCode(reinforcement)];
			double startLeft = -num + leftBondLimit;
			double startRight = -num + rightBondLimit;
			Dictionary<int, double> left = new Dictionary<int, double>();
			if (bondSlipForceData.Any())
			{
				// Limits are compared with a tolerance of 1.0. When the shifted right limit meets
				// the left limit, values are accumulated from that start.
				if (Utilities.IsEqual(startRight, leftBondLimit, 1.0))
				{
					double num4 = startRight;
					for (int i = 0; i < dataBond.ElementCount; i++)
					{
						DataElement1D dataElement1D = bondSlipForceData.FirstOrDefault((DataElement1D el) => el.Parent == dataBond.GetElement(i));
						float num5 = -dataElement1D.GetValue(0);
						left.Add(dataElement1D.Parent.Id, num4);
						num4 += num5;
					}
				}
				else if (Utilities.IsEqual(startLeft, rightBondLimit, 1.0))
				{
					double num6 = leftBondLimit;
					for (int i = 0; i < dataBond.ElementCount; i++)
					{
						DataElement1D dataElement1D = bondSlipForceData.FirstOrDefault((DataElement1D el) => el.Parent == dataBond.GetElement(i));
						double num7 = -dataElement1D.GetValue(0);
						num7 = num6 + num7;
						left.Add(dataElement1D.Parent.Id, num7);
						num6 = num7;
					}
				}
				else
				{
					double num8 = leftBondLimit;
					double num9 = startRight;
					bool flag = true;
					// While flag is true, the running value from the left limit is used. Once the
					// value running down from the right start exceeds it, flag stays false and the
					// right-side value is used for the rest of the bar.
					for (int i = 0; i < dataBond.ElementCount; i++)
					{
						DataElement1D dataElement1D = bondSlipForceData.FirstOrDefault((DataElement1D el) => el.Parent == dataBond.GetElement(i));
						double num10 = -dataElement1D.GetValue(0);
						double num11 = num8 + num10;
						left.Add(dataElement1D.Parent.Id, flag ? num11 : num9);
						double num12 = num9 - num10;
						if (flag && num12 > num11)
						{
							flag = false;
						}
						num8 = num11;
						num9 = num12;
					}
				}
			}
			else
			{
				// With no bond-slip data, every element gets the plain left limit.
				for (int i = 0; i < dataBond.ElementCount; i++)
				{
					left.Add(dataBond.GetElement(i).Id, leftBondLimit);
				}
			}
			double endLeft = num + num2;
			double endRight = num + num3;
			Dictionary<int, double> right = new Dictionary<int, double>();
			if (bondSlipForceData.Any())
			{
				if (Utilities.IsEqual(endRight, num2, 1.0))
				{
					double num13 = endRight;
					for (int i = 0; i < dataBond.ElementCount; i++)
					{
						DataElement1D dataElement1D = bondSlipForceData.FirstOrDefault((DataElement1D el) => el.Parent == dataBond.GetElement(i));
						float num14 = dataElement1D.GetValue(0);
						right.Add(dataElement1D.Parent.Id, num13);
						num13 -= num14;
					}
				}
				else if (Utilities.IsEqual(endLeft, num3, 1.0))
				{
					double num15 = num2;
					for (int i = 0; i < dataBond.ElementCount; i++)
					{
						DataElement1D dataElement1D = bondSlipForceData.FirstOrDefault((DataElement1D el) => el.Parent == dataBond.GetElement(i));
						double num16 = dataElement1D.GetValue(0);
						num16 = num15 + num16;
						right.Add(dataElement1D.Parent.Id, num16);
						num15 = num16;
					}
				}
				else
				{
					double num18 = num2;
					double num19 = endRight;
					bool flag = true;
					for (int i = 0; i < dataBond.ElementCount; i++)
					{
						DataElement1D dataElement1D = bondSlipForceData.FirstOrDefault((DataElement1D el) => el.Parent == dataBond.GetElement(i));
						double num20 = dataElement1D.GetValue(0);
						double num21 = num18 + num20;
						right.Add(dataElement1D.Parent.Id, flag ? num21 : num19);
						double num22 = num19 - num20;
						// This mirrors the left pass with the comparison reversed: the switch
						// happens once the descending right value drops below the ascending one.
						if (flag && num22 < num21)
						{
							flag = false;
						}
						num18 = num21;
						num19 = num22;
					}
				}
			}
			else
			{
				// With no bond-slip data, every element gets the plain right limit.
				for (int i = 0; i < dataBond.ElementCount; i++)
				{
					right.Add(dataBond.GetElement(i).Id, num2);
				}
			}
			Dictionary<int, Tuple<double, double>> dictionary5 = new Dictionary<int, Tuple<double, double>>();
			// Keys come from the right map. The left map holds the same element ids because both
			// are filled from the same dataBond elements.
			foreach (KeyValuePair<int, double> item in right)
			{
				dictionary5.Add(item.Key, Tuple.Create(left[item.Key], item.Value));
			}
			value.Add(InternalForceHelper.GetHashCode(reinforcement), dictionary5);
			return dictionary5;
		}

		public CI.Common.InternalForce GetImpulseActionResult(IEnumerable<LoadImpulse2D> impulses, Point point, int increment)
		{
			double num = 0.0;
			double num2 = 0.0;
			double num3 = 0.0;
			float num4 = GetCoeff(increment);
			foreach (LoadImpulse2D impulse in impulses)
			{
				switch (impulse)
				{
				case PointLoadImpulseBase2D pointLoadImpulseBase2D:
					if (pointLoadImpulseBase2D.LoadType == LoadType.Force)
					{
						Point loadPoint = pointLoadImpulseBase2D.Point;
						double num5 = loadPoint.X - point.X;
						loadPoint = pointLoadImpulseBase2D.Point;
						double num6 = loadPoint.Y - point.Y;
						LoadImpulse force = pointLoadImpulseBase2D.Force;
						// This is the moment about point, Fy*dx - Fx*dy. For example, F=(0,10)
						// applied at dx=2, dy=0 gives 20.
						double num7 = force.Y * num5 - pointLoadImpulseBase2D.Force.X * num6;
						num += pointLoadImpulseBase2D.Force.X * num4;
						num2 += pointLoadImpulseBase2D.Force.Y * num4;
						num3 += num7 * num4;
					}
					else if (pointLoadImpulseBase2D.LoadType == LoadType.Moment)
					{
						num3 += pointLoadImpulseBase2D.Force.Z * num4;
					}
					break;
				case LineLoadImpulse2D lineLoadImpulse2D:
				{
					double num8 = lineLoadImpulse2D.Line.Curve.Length;
					double num9 = 0.0;
					Point startSplineInterpolationPoint = lineLoadImpulse2D.Line.Curve.StartPoint;
					LoadImpulse startLoadImpulse = lineLoadImpulse2D.StartLoadImpulse;
					foreach (ISegment2D current2 in lineLoadImpulse2D.Line.Curve.Segments)
					{
						double length = current2.GetLength(ref startSplineInterpolationPoint);
						num9 += length;
						// This is the fraction of the total curve length at the segment end. The
						// impulse is interpolated linearly between the start and end values. For
						// example, segments of 2 and 3 give 0.4, then 1.0.
						double num10 = num9 / num8;
						LoadImpulse loadImpulse = lineLoadImpulse2D.StartLoadImpulse + (lineLoadImpulse2D.EndLoadImpulse - lineLoadImpulse2D.StartLoadImpulse) * num10;
						if (lineLoadImpulse2D.LoadType == LoadType.Force)
						{
							// This is the trapezoid resultant over the segment: the mean of the
							// end intensities times the length.
							double num11 = (startLoadImpulse.X + loadImpulse.X) * length / 2.0;
							double num12 = (startLoadImpulse.Y + loadImpulse.Y) * length / 2.0;
							double num13 = startSplineInterpolationPoint.X - point.X;
							double num14 = startSplineInterpolationPoint.Y - point.Y;
							// This is the distance of the trapezoid centroid from the segment
							// start. For a load from 0 up to q over L it gives
							// (q*L/2*2L/3)/(q*L/2) = 2L/3. A near-zero resultant yields 0 to avoid
							// dividing by it.
							double num15 = ((!num11.IsEqual(0.0, 1E-06)) ? ((startLoadImpulse.X * length * length / 2.0 + (loadImpulse.X - startLoadImpulse.X) * length / 2.0 * (length * 2.0 / 3.0)) / num11) : 0.0);
							double num16 = ((!num12.IsEqual(0.0, 1E-06)) ? ((startLoadImpulse.Y * length * length / 2.0 + (loadImpulse.Y - startLoadImpulse.Y) * length / 2.0 * (length * 2.0 / 3.0)) / num12) : 0.0);
							if (lineLoadImpulse2D.LoadDirection != LoadDirection.LineCoordinateSystem)
							{
								Vector loadVector = new Vector(num11, num12);
								Matrix transform = default(Matrix);
								Vector vector = new Vector(1.0, 0.0);
								// Both the resultant and the centroid offset are rotated by the
								// segment direction angle, measured from the global X axis.
								Vector delta = current2.GetDelta(ref startSplineInterpolationPoint);
								double angle = Vector.AngleBetween(vector, delta);
								transform.Rotate(angle);
								loadVector = transform.Transform(loadVector);
								num11 = loadVector.X;
								num12 = loadVector.Y;
								Vector vector2 = new Vector(num16, num15);
								vector2 = transform.Transform(vector2);
								num13 += vector2.X;
								num14 += vector2.Y;
							}
							else
							{
								num13 += num16;
								num14 += num15;
							}
							double num17 = num12 * num13 - num11 * num14;
							num += num11 * num4;
							num2 += num12 * num4;
							num3 += num17 * num4;
						}
						else if (lineLoadImpulse2D.LoadType == LoadType.Moment)
						{
							// The distributed moment is integrated with the same trapezoid rule.
							num3 += (startLoadImpulse.Z + loadImpulse.Z) * length / 2.0 * (double)num4;
						}
						// The segment end becomes the next segment's start, for both the intensity
						// and the position.
						startLoadImpulse = loadImpulse;
						startSplineInterpolationPoint = current2.EndPoint;
					}
					break;
				}
				}
			}
			// Only Fx, Fy and Mz are produced. The other components are always zero.
			return CI.Common.InternalForce.Create(num, num2, 0.0, 0.0, 0.0, num3);
		}

		/// <summary>
		/// Gets the coefficient defined by Non-Linear analyse.
		/// </summary>
		/// <param name="increment">Index of the increment. If the index is not defined the max value is taken.</param>
		public float GetCoeff(int increment)
		{
			// MapIndex returns -1 for an increment that is not defined. In that case the last
			// coefficient is used, or 0 if there are no coefficients.
			int num = MapIndex(increment);
			if (num == -1)
			{
				return Coefficients.LastOrDefault();
			}
			return Coefficients.ElementAt(num);
		}

		public IDictionary<int, IPolygon2D> GetReinforcementDiagram(IReinforcement2D reinforcement)
		{
			// The reinforcement must be processed before its polygons can be read from
			// diagramCache.
			ProcessReinforcement(reinforcement);
			return diagramCache.GetPolygonsForReinforcement(reinforcement);
		}

		public IDictionary<int, int> GetReinforcementDiagramId(IReinforcement2D reinforcement)
		{
			ProcessReinforcement(reinforcement);
			return diagramCache.GetPolygonIndicesForReinforcement(reinforcement);
		}

		public IPolygon2D GetReinforcementDiagram(int id)
		{
			// Before any diagram has been built, lookup by id returns null.
			if (diagramCache != null)
			{
				return diagramCache.GetPolygonByIndex(id);
			}
			return null;
		}

		public override void ChangeCalcCase(DRCalcCase calcCase)
		{
			// A null case keeps the previously stored calcCase, but the base class is still
			// notified with null.
			if (calcCase != null)
			{
				this.calcCase = calcCase;
			}
			base.ChangeCalcCase(calcCase);
		}
	}
}
