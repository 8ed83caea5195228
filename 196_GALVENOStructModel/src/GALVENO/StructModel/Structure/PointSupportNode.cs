using System;
using CI.DataModel;
using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A support of the structure in a point.
	/// </summary>
	[Serializable]
	public class PointSupportNode : ElementBase, IPointSupportNode, ISupportGeneral
	{
		private IPoint3D geoPoint;

		public PointSupportNode()
		{
		}

		/// <summary>
		/// A copy of the support at the same point.
		/// </summary>
		public PointSupportNode(IPointSupportNode source)
		{
			Name = source.Name;
			geoPoint = source.GeoPoint;
		}

		/// <inheritdoc/>
		public IPoint3D GeoPoint
		{
			get
			{
				return geoPoint;
			}

			set
			{
				geoPoint = value;
				NotifyPropertyChanged(nameof(GeoPoint));
			}
		}
	}
}
