/*
 * Presents a span point whose position is given as a horizontal distance, casting the wrapped
 * SpanPoint to the horizontal-length interface on every read and write. Setters pass the new value
 * together with ProjectLength to the model's Set methods and then raise notifications for the
 * edited property and for the properties it can change. For example, setting HorizontalDistance
 * also refreshes HorizontalDistanceValue and Length. ProjectLength reads Parent without a null
 * check, so any setter except Relative's no-change path needs a parent.
 */
using CI.DataModel;
using GALVENO.StructModel.Structure;
using GALVENO.UI.CommonModel;

namespace GALVENO.UI.Services.Prestress
{
	public class TendonSourceGeometrySpanPointHorizontalLengthViewModel : TendonSourceGeometrySpanPointViewModelBase
	{
		#region == Constructors ==

        public TendonSourceGeometrySpanPointHorizontalLengthViewModel(ITendonSourceGeometrySpanPointBase spanPoint,
            TendonSourceGeometrySpansViewModel parent) : base(spanPoint, parent)
        {
        }

        public TendonSourceGeometrySpanPointHorizontalLengthViewModel(ITendonSourceGeometrySpanPointBase spanPoint)
            : base(spanPoint)
        {
        }
		#endregion

		#region == Properties ==
        /// <summary>
        /// Of these setters, only this one also asks the parent's actual span to refresh
        /// PictureName. The value and length setters do not.
        /// </summary>
        public HorizontalDistanceFrom HorizontalDistance
        {
            get { return (SpanPoint as ITendonSourceGeometrySpanPointHorizontalLength).HorizontalDistance; }
            set
            {
                (SpanPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetHorizontalDistance(value,
                    ProjectLength);
                if (Parent != null)
                    Parent.ActualSpan.NotifyPropertyChanged("PictureName");
                OnPropertyChanged("HorizontalDistance");
                OnPropertyChanged("HorizontalDistanceValue");
                OnPropertyChanged("Length");
            }
        }

        public double HorizontalDistanceValue
        {
            get
            {
				return (SpanPoint as ITendonSourceGeometrySpanPointHorizontalLength).HorizontalDistanceValue;
            }
            set
            {
                (SpanPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetHorizontalDistanceValue(value,
                    ProjectLength);
                OnPropertyChanged("HorizontalDistanceValue");
                OnPropertyChanged("Length");
            }
        }

		/// <summary>
		/// The range 0 to 1e6 is carried by the attribute only. The setter does no check and hands
		/// the value and span length straight to the model.
		/// </summary>
		[LimitingValues(0, 1e6)]
		public double Length
		{
            get
			{
				return (SpanPoint as ITendonSourceGeometrySpanPointHorizontalLength).Length;
			}
			set
			{
				(SpanPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetLength(value, ProjectLength);
				OnPropertyChanged("Length");
			}
        }

        public bool Relative
        {
            get { return (SpanPoint as ITendonSourceGeometrySpanPointHorizontalLength).Relative; }
            set
            {
                // An unchanged flag is ignored, so nothing is sent to the model and no events are
                // raised. A real toggle passes ProjectLength to the model, then re-reads the value
                // and the length.
                if (value != (SpanPoint as ITendonSourceGeometrySpanPointHorizontalLength).Relative)
                {
                    (SpanPoint as ITendonSourceGeometrySpanPointHorizontalLength).SetRelative(value, ProjectLength);
                    OnPropertyChanged("Relative");
                    OnPropertyChanged("HorizontalDistanceValue");
                    OnPropertyChanged("Length");
                }
            }
        }

        /// <summary>
        /// Recomputed on every read from the parent's currently selected span. For example, BeginDx
        /// 2 and EndDx 12 give 10.
        /// </summary>
        private double ProjectLength
        {
            get { return Parent.ActualSpan.EndDx - Parent.ActualSpan.BeginDx; }
        }
		#endregion
	}
}
