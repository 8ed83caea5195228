using System;
using CI.DataModel;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// The low (or high) point of a tendon's source span: a horizontal stretch of the tendon at the
	/// point's height, of <see cref="Length"/>, that begins <see cref="HorizontalDistanceValue"/> from
	/// where <see cref="HorizontalDistance"/> says (or, measured from the end, ends there). Both
	/// distances are parts of the span's length where the point is <see cref="Relative"/>.
	/// The setters take the span's length to keep the point where it is when the way it is
	/// measured changes; a length of 0 (the span not known yet) changes only the way.
	/// </summary>
	[Serializable]
	public class TendonSourceGeometrySpanPointHorizontalLength : ElementBase, ITendonSourceGeometrySpanPointHorizontalLength
	{
		/// <inheritdoc/>
		public VerticalDistanceFrom VerticalDistance { get; set; }

		/// <inheritdoc/>
		public double VerticalDistanceValue { get; set; }

		/// <inheritdoc/>
		public HorizontalDistanceFrom HorizontalDistance { get; private set; }

		/// <inheritdoc/>
		public double HorizontalDistanceValue { get; private set; }

		/// <inheritdoc/>
		public double Length { get; private set; }

		/// <inheritdoc/>
		public bool Relative { get; private set; }

		/// <summary>Gets where the horizontal stretch begins, from the span's start, in a span of the given length.</summary>
		public double GetBegin(double spanLength)
		{
			double scale = this.Relative ? spanLength : 1.0;
			double distance = this.HorizontalDistanceValue * scale, length = this.Length * scale;
			switch (this.HorizontalDistance)
			{
				case HorizontalDistanceFrom.End:
				case HorizontalDistanceFrom.EndBeam:
				case HorizontalDistanceFrom.Right:
				case HorizontalDistanceFrom.FromRight:
					return spanLength - distance - length;
				case HorizontalDistanceFrom.Middle:
				case HorizontalDistanceFrom.Centre:
				case HorizontalDistanceFrom.FromCenter:
					return (spanLength / 2.0) + distance - (length / 2.0);
				default:
					return distance;
			}
		}

		/// <summary>Gets the length of the horizontal stretch in a span of the given length.</summary>
		public double GetLength(double spanLength)
		{
			return this.Length * (this.Relative ? spanLength : 1.0);
		}

		/// <inheritdoc/>
		public void SetHorizontalDistance(HorizontalDistanceFrom from, double spanLength)
		{
			double begin = this.GetBegin(spanLength);
			this.HorizontalDistance = from;
			if (spanLength > 0.0)
			{
				this.SetBegin(begin, spanLength);
			}
		}

		/// <inheritdoc/>
		public void SetHorizontalDistanceValue(double value, double spanLength)
		{
			this.HorizontalDistanceValue = value;
		}

		/// <inheritdoc/>
		public void SetLength(double value, double spanLength)
		{
			this.Length = value;
		}

		/// <inheritdoc/>
		public void SetRelative(bool relative, double spanLength)
		{
			if (relative != this.Relative && spanLength > 0.0)
			{
				double scale = relative ? 1.0 / spanLength : spanLength;
				this.HorizontalDistanceValue *= scale;
				this.Length *= scale;
			}

			this.Relative = relative;
		}

		private void SetBegin(double begin, double spanLength)
		{
			double length = this.GetLength(spanLength), distance;
			switch (this.HorizontalDistance)
			{
				case HorizontalDistanceFrom.End:
				case HorizontalDistanceFrom.EndBeam:
				case HorizontalDistanceFrom.Right:
				case HorizontalDistanceFrom.FromRight:
					distance = spanLength - begin - length;
					break;
				case HorizontalDistanceFrom.Middle:
				case HorizontalDistanceFrom.Centre:
				case HorizontalDistanceFrom.FromCenter:
					distance = begin + (length / 2.0) - (spanLength / 2.0);
					break;
				default:
					distance = begin;
					break;
			}

			this.HorizontalDistanceValue = this.Relative ? distance / spanLength : distance;
		}
	}
}
