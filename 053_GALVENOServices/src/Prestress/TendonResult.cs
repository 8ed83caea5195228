using System;
using CI.Geometry3D;
using System.Collections.Generic;
using GALVENO.Results.Checks;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The results of one tendon that LossesCalculatorProvider fills: its short-term losses, the
	/// figures of its geometry and its equivalent load.
	/// </summary>
	public class TendonResult : ITendonResult
	{
		private readonly Dictionary<CharacteristicPoint, double> characteristicPoints = new Dictionary<CharacteristicPoint, double>();

		public TendonResult(ITendon tendon)
		{
			this.Tendon = tendon;
		}

		public ITendon Tendon { get; }

		public bool IsShortTermLossesCalculated { get; set; }

		public bool IsEquivalentLoadCalculated => this.EquivalentLoad != null;

		public ILoadCase EquivalentLoad { get; set; }

		public IList<IShortTermLosses> ListShortTermLosses { get; } = new List<IShortTermLosses>();

		public CheckResult ResultSTL { get; set; }

		public string ErrorInfoSTL { get; set; } = string.Empty;

		public double TotalLength { get; set; }

		public double MinRadius { get; set; }

		public double StraightLength { get; set; }

		public double CurveLength { get; set; }

		public double AngleTurn { get; set; }

		public double TendonElongationBeforeTransfer { get; set; }

		public double TendonElongation { get; set; }

		public double? LimitTendonStress { get; set; }

		public double? LimitInitTendonStress { get; set; }

		public double LengthAffectedByAnchorageSetBegin { get; set; }

		public double LengthAffectedByAnchorageSetEnd { get; set; }

		public double LengthFrictionRangeBegin { get; set; }

		public ITransmissionLength TransmissionLengthBegin { get; set; }

		public ITransmissionLength TransmissionLengthEnd { get; set; }

		public IList<double> CharacteristicPointPositions { get; } = new List<double>();

		/// <summary>Gets the concrete setup the results are calculated with.</summary>
		public ICalculationSetup ConcreteSetup { get; private set; }

		public bool GetCharacteristicPointValue(CharacteristicPoint point, out double value)
		{
			return this.characteristicPoints.TryGetValue(point, out value);
		}

		/// <summary>Sets the position of a characteristic point and lists it.</summary>
		public void SetCharacteristicPoint(CharacteristicPoint point, double position)
		{
			this.characteristicPoints[point] = position;
			if (!this.CharacteristicPointPositions.Contains(position))
			{
				this.CharacteristicPointPositions.Add(position);
			}
		}

		public IList<IShortTermLosses> GetPresentedShortTermLosses(ITendonResultSetting setting, out IList<double> characteristicPoints)
		{
			characteristicPoints = new List<double>(this.CharacteristicPointPositions);
			if (setting == null || !setting.LossesDisplayDistanceOnly || setting.LossesDisplayDistance <= 0.0 || this.ListShortTermLosses.Count == 0)
			{
				return new List<IShortTermLosses>(this.ListShortTermLosses);
			}

			var presented = new List<IShortTermLosses>();
			double next = 0.0;
			foreach (IShortTermLosses losses in this.ListShortTermLosses)
			{
				if (losses.Point.Position >= next - 1e-9)
				{
					presented.Add(losses);
					next = losses.Point.Position + setting.LossesDisplayDistance;
				}
			}

			IShortTermLosses last = this.ListShortTermLosses[this.ListShortTermLosses.Count - 1];
			if (presented[presented.Count - 1] != last)
			{
				presented.Add(last);
			}

			return presented;
		}

		public bool GetIntersection(IPoint3D normal, IPoint3D point, ref IPoint3D intersection, ref double distance, ref IShortTermLosses[] losses, double tolerance = 1e-6, bool nearest = true)
		{
			intersection = null;
			losses = null;
			var n = new Vector3D(normal.X, normal.Y, normal.Z);
			double size = n.Magnitude;
			if (size <= 0.0 || this.ListShortTermLosses.Count == 0)
			{
				return false;
			}

			// The signed distances of the calculated points from the plane; a crossing lies where
			// the sign changes between two neighbours, or on a point within the tolerance.
			Func<IShortTermLosses, double> side = l => ((l.Point.X - point.X) * n.X + (l.Point.Y - point.Y) * n.Y + (l.Point.Z - point.Z) * n.Z) / size;
			IShortTermLosses[] found = null;
			double foundDistance = 0.0, foundGap = double.PositiveInfinity;
			IPoint3D foundPoint = null;
			for (int i = 0; i < this.ListShortTermLosses.Count; i++)
			{
				IShortTermLosses current = this.ListShortTermLosses[i];
				double d = side(current);
				IShortTermLosses[] hit = null;
				IPoint3D at = null;
				double position = 0.0;
				if (Math.Abs(d) <= tolerance)
				{
					hit = new[] { current };
					at = new Point3D(current.Point.X, current.Point.Y, current.Point.Z);
					position = current.Point.Position;
				}
				else if (i > 0)
				{
					IShortTermLosses previous = this.ListShortTermLosses[i - 1];
					double dp = side(previous);
					if (Math.Abs(dp) > tolerance && (dp < 0.0) != (d < 0.0))
					{
						double f = dp / (dp - d);
						hit = new[] { previous, current };
						at = new Point3D(
							previous.Point.X + f * (current.Point.X - previous.Point.X),
							previous.Point.Y + f * (current.Point.Y - previous.Point.Y),
							previous.Point.Z + f * (current.Point.Z - previous.Point.Z));
						position = previous.Point.Position + f * (current.Point.Position - previous.Point.Position);
					}
				}

				if (hit == null)
				{
					continue;
				}

				double gap = Math.Sqrt(Math.Pow(at.X - point.X, 2) + Math.Pow(at.Y - point.Y, 2) + Math.Pow(at.Z - point.Z, 2));
				if (found == null || (nearest && gap < foundGap))
				{
					found = hit;
					foundPoint = at;
					foundDistance = position;
					foundGap = gap;
				}
			}

			if (found == null)
			{
				return false;
			}

			intersection = foundPoint;
			distance = foundDistance;
			losses = found;
			return true;
		}

		public IShortTermLosses[] GetLossesByTendonPosition(double position, double tolerance)
		{
			IList<IShortTermLosses> list = this.ListShortTermLosses;
			for (int i = 0; i < list.Count; i++)
			{
				double at = list[i].Point.Position;
				if (Math.Abs(at - position) <= tolerance)
				{
					return new[] { list[i] };
				}

				if (at > position)
				{
					return i > 0 ? new[] { list[i - 1], list[i] } : new IShortTermLosses[0];
				}
			}

			return new IShortTermLosses[0];
		}

		public void SetConcreteSetup(ICalculationSetup setup)
		{
			this.ConcreteSetup = setup;
		}

		public void ClearEquivalentLoad()
		{
			this.EquivalentLoad = null;
		}

		public void Clear()
		{
			this.ListShortTermLosses.Clear();
			this.TotalLength = 0.0;
			this.MinRadius = 0.0;
			this.AngleTurn = 0.0;
			this.StraightLength = 0.0;
			this.CurveLength = 0.0;
			this.TendonElongationBeforeTransfer = 0.0;
			this.TendonElongation = 0.0;
			this.LengthFrictionRangeBegin = 0.0;
			this.LengthAffectedByAnchorageSetBegin = 0.0;
			this.LengthAffectedByAnchorageSetEnd = 0.0;
			this.CharacteristicPointPositions.Clear();
			this.characteristicPoints.Clear();
			this.IsShortTermLossesCalculated = false;
			this.ResultSTL = CheckResult.NotCalculated;
			this.ErrorInfoSTL = string.Empty;
			this.TransmissionLengthBegin = null;
			this.TransmissionLengthEnd = null;
			this.ClearEquivalentLoad();
		}
	}
}
