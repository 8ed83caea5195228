/*
 * Binds a span point's radius settings to the wrapped model point, which is cast to the radius
 * interface. These are the minimum radius and the straight lengths on each side, written directly
 * without any span length. It also decides which straight-length inputs are shown from the types
 * of the parent's spans that contain this point.
 */
using System.Windows;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using GALVENO.UI.CommonModel;

namespace GALVENO.UI.Services.Prestress
{
	public class TendonSourceGeometrySpanPointRadiusViewModel : TendonSourceGeometrySpanPointViewModelBase
	{
		#region == Constructors ==

        public TendonSourceGeometrySpanPointRadiusViewModel(ITendonSourceGeometrySpanPointBase spanPoint,
            TendonSourceGeometrySpansViewModel parent) : base(spanPoint, parent)
        {
        }

        public TendonSourceGeometrySpanPointRadiusViewModel(ITendonSourceGeometrySpanPointBase spanPoint)
            : base(spanPoint)
        {
        }
		#endregion

		#region == Properties ==

		/// <summary>
		/// All three setters write straight to the model and notify only their own property. The 0
		/// to 1e6 range lives in the attribute and is not enforced here.
		/// </summary>
		[LimitingValues(0, 1e6)]
		public double MinRadius
		{
            get
			{
				return (SpanPoint as ITendonSourceGeometrySpanPointRadius).MinRadius;
			}
			set
			{
				(SpanPoint as ITendonSourceGeometrySpanPointRadius).MinRadius = value;
				OnPropertyChanged("MinRadius");
			}
        }

		[LimitingValues(0, 1e6)]
		public double StraightLengthLeft
		{
            get
			{
				return (SpanPoint as ITendonSourceGeometrySpanPointRadius).StraightLengthLeft;
			}
			set
			{
				(SpanPoint as ITendonSourceGeometrySpanPointRadius).StraightLengthLeft = value;
				OnPropertyChanged("StraightLengthLeft");
			}
        }

		[LimitingValues(0, 1e6)]
		public double StraightLengthRight
		{
            get
			{
				return (SpanPoint as ITendonSourceGeometrySpanPointRadius).StraightLengthRight;
			}
			set
			{
				(SpanPoint as ITendonSourceGeometrySpanPointRadius).StraightLengthRight = value;
				OnPropertyChanged("StraightLengthRight");
			}
        }

		/// <summary>
		/// Visible if any span holding the point is RightCircular or CompoundCircular. It is also
		/// visible when the lookup returns null, which happens only for a null point. It is
		/// collapsed when the point is in no span. Example: a point shared by a LeftCircular and a
		/// RightCircular span is visible on both sides.
		/// </summary>
		public Visibility VisibilityStraightLengthLeft
		{
			get
			{
				var spans = Parent.GetSpanByPoint(SpanPoint);
				if (spans == null) return Visibility.Visible;
				foreach (var span in spans)
				{
					if (span.SpanType == SourceGeometrySpanType.RightCircular ||
						span.SpanType == SourceGeometrySpanType.CompoundCircular)
						return Visibility.Visible;
				}
				return Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Mirror of the left case: visible for LeftCircular or CompoundCircular spans, or when the
		/// lookup returns null.
		/// </summary>
		public Visibility VisibilityStraightLengthRight
		{
			get
			{
				var spans = Parent.GetSpanByPoint(SpanPoint);
				if (spans == null) return Visibility.Visible;
				foreach (var span in spans)
				{
					if (span.SpanType == SourceGeometrySpanType.LeftCircular ||
						span.SpanType == SourceGeometrySpanType.CompoundCircular)
						return Visibility.Visible;
				}
				return Visibility.Collapsed;
			}
		}
		#endregion
	}
}
