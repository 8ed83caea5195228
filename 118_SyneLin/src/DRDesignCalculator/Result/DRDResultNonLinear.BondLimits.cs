/*
 * Computes the per-element bond limits along a reinforcement bar for a non-linear result, sums
 * load impulses into one force and moment about a point, and gives access to the reinforcement
 * diagram polygons and the active calculation case. The bond limits start from the bar's
 * bond-limit values, run through the bond-slip force of each element in bar order, and are cached
 * per increment and reinforcement. The impulse resultant and the bond limits do not depend on each
 * other; GetImpulseActionResult scales every contribution by the increment coefficient from
 * GetCoeff.
 */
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
		/// <summary>
		/// Returns, per bond element id, a pair of (start-side value, end-side value). Both sides
		/// follow the element order of Data.DataBond and look up each element's slip-force entry by
		/// Parent, so every bond element needs a matching entry in bondSlipForceData.
		/// </summary>
		public IDictionary<int, Tuple<double, double>> GetDataBondLimit1DIncludeEndLimit(IReinforcement2D reinforcement, int increment)
		{
			// The inner dictionary is created on first use of an increment, so later
			// reinforcements for the same increment share it.
			if (!bondLimitCache.TryGetValue(increment, out var value))
			{
				value = new Dictionary<int, IDictionary<int, Tuple<double, double>>>();
				bondLimitCache.Add(increment, value);
			}
			// A cache hit returns the same dictionary instance stored earlier, so changes made by
			// a caller show up in later calls.
			if (value.TryGetValue(InternalForceHelper.GetHashCode(reinforcement), out var result))
			{
				return result;
			}
			IEnumerable<DataElement1D> bondSlipForceData = GetBondSlipForceData(reinforcement);
			// The total is the sum of Elements[1][0] over all slip-force entries, while the
			// per-element steps below use GetValue(0).
			float totalBondSlipForce = bondSlipForceData.Sum((DataElement1D f) => f.Elements[1][0]);
			double leftBondLimit;
			double rightBondLimit;
			double leftEndBondLimit;
			double rightEndBondLimit;
			GetBondLimitElements(reinforcement, out leftBondLimit, out rightBondLimit, out leftEndBondLimit, out rightEndBondLimit);
			DataElement1D dataBond = Data.DataBond[InternalForceHelper.GetHashCode(reinforcement)];
			// Each start value is its bond limit shifted back by the total slip force, so a walk
			// from it over every element ends at that limit.
			double startLeft = -totalBondSlipForce + leftBondLimit;
			double startRight = -totalBondSlipForce + rightBondLimit;
			Dictionary<int, double> left = new Dictionary<int, double>();
			if (bondSlipForceData.Any())
			{
				// Matching within tolerance 1.0 means the walk from the right limit lands on the
				// left limit, so the whole side is one walk from startRight; each element stores
				// the value before its own force is added.
				if (Utilities.IsEqual(startRight, leftBondLimit, 1.0))
				{
					double runningValue = startRight;
					for (int i = 0; i < dataBond.ElementCount; i++)
					{
						DataElement1D dataElement1D = bondSlipForceData.FirstOrDefault((DataElement1D el) => el.Parent == dataBond.GetElement(i));
						float elementForce = -dataElement1D.GetValue(0);
						left.Add(dataElement1D.Parent.Id, runningValue);
						runningValue += elementForce;
					}
				}
				else if (Utilities.IsEqual(startLeft, rightBondLimit, 1.0))
				{
					// Here each element stores the value after adding its force, starting from
					// leftBondLimit.
					double previousValue = leftBondLimit;
					for (int i = 0; i < dataBond.ElementCount; i++)
					{
						DataElement1D dataElement1D = bondSlipForceData.FirstOrDefault((DataElement1D el) => el.Parent == dataBond.GetElement(i));
						double runningValue = -dataElement1D.GetValue(0);
						runningValue = previousValue + runningValue;
						left.Add(dataElement1D.Parent.Id, runningValue);
						previousValue = runningValue;
					}
				}
				else
				{
					double fromLeft = leftBondLimit;
					double fromRight = startRight;
					bool useFromLeft = true;
					// While useFromLeft is true, the running value from the left limit is used. Once the
					// value running down from the right start exceeds it, useFromLeft stays false and the
					// right-side value is used for the rest of the bar.
					for (int i = 0; i < dataBond.ElementCount; i++)
					{
						DataElement1D dataElement1D = bondSlipForceData.FirstOrDefault((DataElement1D el) => el.Parent == dataBond.GetElement(i));
						double elementForce = -dataElement1D.GetValue(0);
						double nextFromLeft = fromLeft + elementForce;
						left.Add(dataElement1D.Parent.Id, useFromLeft ? nextFromLeft : fromRight);
						double nextFromRight = fromRight - elementForce;
						// With leftBondLimit 0, startRight 10 and element values 5, 5: the first
						// element stores -5, then nextFromRight 15 exceeds -5 and flips the flag,
						// so the second element stores fromRight 15, not -10.
						if (useFromLeft && nextFromRight > nextFromLeft)
						{
							useFromLeft = false;
						}
						fromLeft = nextFromLeft;
						fromRight = nextFromRight;
					}
				}
			}
			else
			{
				// Without slip-force data every element gets the unchanged left bond limit.
				for (int i = 0; i < dataBond.ElementCount; i++)
				{
					left.Add(dataBond.GetElement(i).Id, leftBondLimit);
				}
			}
			// The end side mirrors the start side, with the total added to the end limits and the
			// force signs reversed.
			double endLeft = totalBondSlipForce + leftEndBondLimit;
			double endRight = totalBondSlipForce + rightEndBondLimit;
			Dictionary<int, double> right = new Dictionary<int, double>();
			if (bondSlipForceData.Any())
			{
				if (Utilities.IsEqual(endRight, leftEndBondLimit, 1.0))
				{
					double runningValue = endRight;
					for (int i = 0; i < dataBond.ElementCount; i++)
					{
						DataElement1D dataElement1D = bondSlipForceData.FirstOrDefault((DataElement1D el) => el.Parent == dataBond.GetElement(i));
						float elementForce = dataElement1D.GetValue(0);
						right.Add(dataElement1D.Parent.Id, runningValue);
						runningValue -= elementForce;
					}
				}
				else if (Utilities.IsEqual(endLeft, rightEndBondLimit, 1.0))
				{
					double previousValue = leftEndBondLimit;
					for (int i = 0; i < dataBond.ElementCount; i++)
					{
						DataElement1D dataElement1D = bondSlipForceData.FirstOrDefault((DataElement1D el) => el.Parent == dataBond.GetElement(i));
						double runningValue = dataElement1D.GetValue(0);
						runningValue = previousValue + runningValue;
						right.Add(dataElement1D.Parent.Id, runningValue);
						previousValue = runningValue;
					}
				}
				else
				{
					double fromLeft = leftEndBondLimit;
					double fromRight = endRight;
					bool useFromLeft = true;
					for (int i = 0; i < dataBond.ElementCount; i++)
					{
						DataElement1D dataElement1D = bondSlipForceData.FirstOrDefault((DataElement1D el) => el.Parent == dataBond.GetElement(i));
						double elementForce = dataElement1D.GetValue(0);
						double nextFromLeft = fromLeft + elementForce;
						right.Add(dataElement1D.Parent.Id, useFromLeft ? nextFromLeft : fromRight);
						double nextFromRight = fromRight - elementForce;
						// On this side the switch happens when the value coming from the right
						// drops below the value from the left.
						if (useFromLeft && nextFromRight < nextFromLeft)
						{
							useFromLeft = false;
						}
						fromLeft = nextFromLeft;
						fromRight = nextFromRight;
					}
				}
			}
			else
			{
				// With no slip-force data the end side is filled with leftEndBondLimit for every
				// element.
				for (int i = 0; i < dataBond.ElementCount; i++)
				{
					right.Add(dataBond.GetElement(i).Id, leftEndBondLimit);
				}
			}
			// Both sides are filled in the same bond element order, so left holds every key of
			// right; a repeated element id would make Dictionary.Add throw.
			Dictionary<int, Tuple<double, double>> bondLimits = new Dictionary<int, Tuple<double, double>>();
			foreach (KeyValuePair<int, double> item in right)
			{
				bondLimits.Add(item.Key, Tuple.Create(left[item.Key], item.Value));
			}
			value.Add(InternalForceHelper.GetHashCode(reinforcement), bondLimits);
			return bondLimits;
		}

		/// <summary>
		/// Sums all impulses into fx, fy and a moment mz about point, each multiplied by the
		/// increment coefficient; impulse types other than the two handled cases add nothing.
		/// </summary>
		public CI.Common.InternalForce GetImpulseActionResult(IEnumerable<LoadImpulse2D> impulses, Point point, int increment)
		{
			double fx = 0.0;
			double fy = 0.0;
			double mz = 0.0;
			float coeff = GetCoeff(increment);
			foreach (LoadImpulse2D impulse in impulses)
			{
				switch (impulse)
				{
				case PointLoadImpulseBase2D pointLoadImpulseBase2D:
					if (pointLoadImpulseBase2D.LoadType == LoadType.Force)
					{
						Point loadPoint = pointLoadImpulseBase2D.Point;
						double armX = loadPoint.X - point.X;
						loadPoint = pointLoadImpulseBase2D.Point;
						double armY = loadPoint.Y - point.Y;
						LoadImpulse force = pointLoadImpulseBase2D.Force;
						// The moment about point is the z component of the cross product of the
						// arm and the force, Fy*armX - Fx*armY.
						double pointMoment = force.Y * armX - pointLoadImpulseBase2D.Force.X * armY;
						fx += pointLoadImpulseBase2D.Force.X * coeff;
						fy += pointLoadImpulseBase2D.Force.Y * coeff;
						mz += pointMoment * coeff;
					}
					else if (pointLoadImpulseBase2D.LoadType == LoadType.Moment)
					{
						// A point moment is added directly; its position does not matter.
						mz += pointLoadImpulseBase2D.Force.Z * coeff;
					}
					break;
				case LineLoadImpulse2D lineLoadImpulse2D:
				{
					double curveLength = lineLoadImpulse2D.Line.Curve.Length;
					double lengthSoFar = 0.0;
					Point startSplineInterpolationPoint = lineLoadImpulse2D.Line.Curve.StartPoint;
					LoadImpulse startLoadImpulse = lineLoadImpulse2D.StartLoadImpulse;
					foreach (ISegment2D curveSegment in lineLoadImpulse2D.Line.Curve.Segments)
					{
						double length = curveSegment.GetLength(ref startSplineInterpolationPoint);
						lengthSoFar += length;
						// The load at each segment end is interpolated linearly from the start to
						// the end impulse by cumulative length, so the last segment ends at
						// EndLoadImpulse.
						double lengthFraction = lengthSoFar / curveLength;
						LoadImpulse loadImpulse = lineLoadImpulse2D.StartLoadImpulse + (lineLoadImpulse2D.EndLoadImpulse - lineLoadImpulse2D.StartLoadImpulse) * lengthFraction;
						if (lineLoadImpulse2D.LoadType == LoadType.Force)
						{
							// The resultant is the trapezoid area of the load over the segment.
							double resultantX = (startLoadImpulse.X + loadImpulse.X) * length / 2.0;
							double resultantY = (startLoadImpulse.Y + loadImpulse.Y) * length / 2.0;
							double segmentArmX = startSplineInterpolationPoint.X - point.X;
							double segmentArmY = startSplineInterpolationPoint.Y - point.Y;
							// The centroid distance from the segment start is the trapezoid's
							// first moment divided by its resultant: uniform q gives L/2, and a
							// load rising from 0 to q gives 2L/3. Near-zero resultants give 0 to
							// avoid dividing by zero.
							double centroidFromX = ((!resultantX.IsEqual(0.0, 1E-06)) ? ((startLoadImpulse.X * length * length / 2.0 + (loadImpulse.X - startLoadImpulse.X) * length / 2.0 * (length * 2.0 / 3.0)) / resultantX) : 0.0);
							double centroidFromY = ((!resultantY.IsEqual(0.0, 1E-06)) ? ((startLoadImpulse.Y * length * length / 2.0 + (loadImpulse.Y - startLoadImpulse.Y) * length / 2.0 * (length * 2.0 / 3.0)) / resultantY) : 0.0);
							if (lineLoadImpulse2D.LoadDirection != LoadDirection.LineCoordinateSystem)
							{
								Vector loadVector = new Vector(resultantX, resultantY);
								Matrix transform = default(Matrix);
								Vector xAxis = new Vector(1.0, 0.0);
								Vector delta = curveSegment.GetDelta(ref startSplineInterpolationPoint);
								// Vector.AngleBetween returns degrees, which Matrix.Rotate
								// expects; default(Matrix) is the WPF identity, so the transform
								// is a pure rotation by the segment angle.
								double angle = Vector.AngleBetween(xAxis, delta);
								transform.Rotate(angle);
								loadVector = transform.Transform(loadVector);
								resultantX = loadVector.X;
								resultantY = loadVector.Y;
								// The offset vector takes centroidFromY as its X and centroidFromX
								// as its Y before rotation; the else branch adds them in the same
								// crossed way.
								Vector centroidOffset = new Vector(centroidFromY, centroidFromX);
								centroidOffset = transform.Transform(centroidOffset);
								segmentArmX += centroidOffset.X;
								segmentArmY += centroidOffset.Y;
							}
							else
							{
								segmentArmX += centroidFromY;
								segmentArmY += centroidFromX;
							}
							double segmentMoment = resultantY * segmentArmX - resultantX * segmentArmY;
							fx += resultantX * coeff;
							fy += resultantY * coeff;
							mz += segmentMoment * coeff;
						}
						else if (lineLoadImpulse2D.LoadType == LoadType.Moment)
						{
							// A distributed moment adds the trapezoid integral of its Z component;
							// no lever arm is involved.
							mz += (startLoadImpulse.Z + loadImpulse.Z) * length / 2.0 * (double)coeff;
						}
						// The end values of this segment become the start of the next one, so the
						// segments chain along the curve.
						startLoadImpulse = loadImpulse;
						startSplineInterpolationPoint = curveSegment.EndPoint;
					}
					break;
				}
				}
			}
			// Only the two in-plane forces and the moment about z are filled; the other three
			// components are zero.
			return CI.Common.InternalForce.Create(fx, fy, 0.0, 0.0, 0.0, mz);
		}

		/// <summary>
		/// Gets the coefficient defined by Non-Linear analyse.
		/// </summary>
		/// <param name="increment">Index of the increment. If the index is not defined the max value is taken.</param>
		public float GetCoeff(int increment)
		{
			// When MapIndex gives -1 the last coefficient is used, which is 0 if Coefficients is
			// empty; any other index must be within Coefficients or ElementAt throws.
			int index = MapIndex(increment);
			if (index == -1)
			{
				return Coefficients.LastOrDefault();
			}
			return Coefficients.ElementAt(index);
		}

		public IDictionary<int, IPolygon2D> GetReinforcementDiagram(IReinforcement2D reinforcement)
		{
			// ProcessReinforcement is called before the lookup, so the query runs against
			// diagramCache after it has been updated for this reinforcement.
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
			// This overload does not process any reinforcement; it reads whatever diagramCache
			// already holds and returns null while diagramCache is null.
			if (diagramCache != null)
			{
				return diagramCache.GetPolygonByIndex(id);
			}
			return null;
		}

		public override void ChangeCalcCase(DRCalcCase calcCase)
		{
			// A null case keeps the stored calcCase, but the base class still receives the null.
			if (calcCase != null)
			{
				this.calcCase = calcCase;
			}
			base.ChangeCalcCase(calcCase);
		}
	}
}
