using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CI.Common;
using CI.Geometry2D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// The points of a tendon's source spans in one projection, each shared point once, in their
	/// order along the beam, with the point selected in the table.
	/// </summary>
	public class TendonSourceGeometryPointsDataViewModel : NotifyPropertyChangedImpl, IEnumerable<TendonSourceGeometryPointDataViewModel>
	{
		public delegate void SelectionChangeEventHandler(object sender, TendonSourceGeometryPointDataViewModel oldValue, TendonSourceGeometryPointDataViewModel newValue);

		public event SelectionChangeEventHandler SelectionChanged;

		private TendonSourceGeometryPointDataViewModel actualPoint;

		private TendonSourceGeometryPointsDataViewModel(IStructuralModel structuralModel, Projection2D projection, ObservableCollection<TendonSourceGeometryPointDataViewModel> items)
		{
			this.StructuralModel = structuralModel;
			this.Projection = projection;
			this.Items = items;
		}

		public IStructuralModel StructuralModel { get; }

		public Projection2D Projection { get; }

		/// <summary>Gets the points, as the point table shows them.</summary>
		public ObservableCollection<TendonSourceGeometryPointDataViewModel> Items { get; }

		/// <summary>
		/// Gets or sets the selected point; a change raises SelectionChanged with the old and the
		/// new point.
		/// </summary>
		public TendonSourceGeometryPointDataViewModel ActualPoint
		{
			get { return this.actualPoint; }
			set
			{
				if (this.actualPoint == value)
				{
					return;
				}

				TendonSourceGeometryPointDataViewModel oldValue = this.actualPoint;
				this.actualPoint = value;
				this.SelectionChanged?.Invoke(this, oldValue, value);
				this.NotifyPropertyChanged(nameof(this.ActualPoint));
			}
		}

		/// <summary>
		/// Builds the points of the spans of the given projection: the start point of each span,
		/// then its other points, a point shared with the previous span once.
		/// </summary>
		public static TendonSourceGeometryPointsDataViewModel CreateInstance(IStructuralModel structuralModel, ITendonSourceGeometry sourceGeometry, Projection2D projection, TendonSourceGeometrySpansViewModel spans)
		{
			ITendonSourceGeometry2DSpans sgSpans2d = sourceGeometry as ITendonSourceGeometry2DSpans;
			IList<ITendonSourceGeometrySpan> modelSpans = projection == Projection2D.XY ? sgSpans2d.SpansXY : sgSpans2d.SpansXZ;
			ObservableCollection<TendonSourceGeometryPointDataViewModel> items = new ObservableCollection<TendonSourceGeometryPointDataViewModel>();
			HashSet<ITendonSourceGeometrySpanPointBase> added = new HashSet<ITendonSourceGeometrySpanPointBase>();
			foreach (ITendonSourceGeometrySpan span in modelSpans)
			{
				foreach (ITendonSourceGeometrySpanPointBase point in span.Points)
				{
					if (point != null && added.Add(point))
					{
						items.Add(new TendonSourceGeometryPointDataViewModel(point, spans, items.Count + 1));
					}
				}
			}

			return new TendonSourceGeometryPointsDataViewModel(structuralModel, projection, items);
		}

		/// <summary>Selects the point of the given model point; false where it is not in the list.</summary>
		public bool SelectPoint(ITendonSourceGeometrySpanPointBase point)
		{
			TendonSourceGeometryPointDataViewModel found = this.Items.FirstOrDefault(p => p.PointData == point);
			if (found == null)
			{
				return false;
			}

			this.ActualPoint = found;
			return true;
		}

		public IEnumerator<TendonSourceGeometryPointDataViewModel> GetEnumerator()
		{
			return this.Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
