using CI.Common;
using GALVENO.StructModel.Structure;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// One point of a tendon's source spans in one projection, as the point table lists it: the
	/// model point and the view model that edits it.
	/// </summary>
	public class TendonSourceGeometryPointDataViewModel : NotifyPropertyChangedImpl
	{
		public TendonSourceGeometryPointDataViewModel(ITendonSourceGeometrySpanPointBase pointData, TendonSourceGeometrySpansViewModel spans, int index)
		{
			this.PointData = pointData;
			this.Index = index;
			this.PointVM = (TendonSourceGeometrySpanPointViewModelBase)TendonSourceGeometrySpanPointViewModelBase.Create(pointData, spans);
		}

		/// <summary>Gets the model point.</summary>
		public ITendonSourceGeometrySpanPointBase PointData { get; }

		/// <summary>Gets the view model that edits the point.</summary>
		public TendonSourceGeometrySpanPointViewModelBase PointVM { get; }

		/// <summary>Gets the 1-based number of the point along the tendon.</summary>
		public int Index { get; }
	}
}
