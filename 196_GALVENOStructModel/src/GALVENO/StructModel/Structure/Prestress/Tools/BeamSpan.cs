using System.Collections.Generic;

namespace GALVENO.StructModel.Structure.Prestress.Tools
{
	/// <summary>
	/// One span of a beam, made by <see cref="BeamDecomposer.GetSpans"/>: its begin and end along the beam, the
	/// cross-section's extent in the projection there, and how each end is held. An end is
	/// <see cref="SupportTypeInDirrection.Support"/> (or Pinned) on a support at a beam end,
	/// <see cref="SupportTypeInDirrection.ContinuousOrFree"/> (or Fixed) over an inner support the beam continues past,
	/// and <see cref="SupportTypeInDirrection.Free"/> at an unsupported beam end.
	/// </summary>
	public class BeamSpan
	{
		/// <summary>The distance of the span's begin from the beam's begin, along the beam.</summary>
		public double BeginDx { get; set; }

		/// <summary>The distance of the span's end from the beam's begin, along the beam.</summary>
		public double EndDx { get; set; }

		public double BeginTop { get; set; }

		public double BeginBottom { get; set; }

		public double EndTop { get; set; }

		public double EndBottom { get; set; }

		public SupportTypeInDirrection BeginSupport { get; set; }

		public SupportTypeInDirrection EndSupport { get; set; }

		/// <summary>The cross-section's coordinates in the projection at the begin, lowest first.</summary>
		public IList<double> BeginProjectionPoint { get; set; } = new List<double>();

		/// <summary>The cross-section's coordinates in the projection at the end, lowest first.</summary>
		public IList<double> EndProjectionPoint { get; set; } = new List<double>();

		public double GetLength()
		{
			return EndDx - BeginDx;
		}

		/// <summary>Tells the span's place between the supports from how its two ends are held.</summary>
		public BeamSpanType GetSpanType()
		{
			bool beginFree = BeginSupport == SupportTypeInDirrection.Free;
			bool endFree = EndSupport == SupportTypeInDirrection.Free;
			bool beginInner = IsInner(BeginSupport);
			bool endInner = IsInner(EndSupport);
			if (beginFree && !endFree)
			{
				return BeamSpanType.LeftZero;
			}

			if (endFree && !beginFree)
			{
				return BeamSpanType.RightZero;
			}

			if (beginInner)
			{
				return endInner ? BeamSpanType.Inner : BeamSpanType.Right;
			}

			return endInner ? BeamSpanType.Left : BeamSpanType.Span;
		}

		private static bool IsInner(SupportTypeInDirrection support)
		{
			return support == SupportTypeInDirrection.ContinuousOrFree || support == SupportTypeInDirrection.Fixed;
		}
	}
}
