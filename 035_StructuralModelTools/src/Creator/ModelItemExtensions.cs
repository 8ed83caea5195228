using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace StructuralModelTools.Creator
{
	/// <summary>
	/// The structural model's members as the open model conversion names them.
	/// </summary>
	public static class ModelItemExtensions
	{
		/// <summary>
		/// Tells the item's listeners that all its properties changed.
		/// </summary>
		public static void Notify(this IModelItem modelItem)
		{
			modelItem.NotifyAllChanges();
		}

		/// <summary>
		/// The value under the key, or the value type's default where the key is missing.
		/// </summary>
		public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
		{
			TValue value;
			return dictionary.TryGetValue(key, out value) ? value : default(TValue);
		}

		extension(IMember1D member)
		{
			/// <summary>
			/// The member's geometry.
			/// </summary>
			public IPolyLine3D PolyLine => member.Geometry;

			/// <summary>
			/// The member's elements in their order along it.
			/// </summary>
			public IEnumerable<IElement1D> GetAllOrderedElements1D() => member.Elements1D;
		}

		extension(IPolyLine3D polyLine)
		{
			/// <summary>
			/// The polyline's segments in their order.
			/// </summary>
			public IList<ISegment3D> AllSegments => polyLine.Segments;
		}

		extension(SyneLin.OpenModel.Connection.ConnectionPoint connectionPoint)
		{
			/// <summary>
			/// The open connection point's connected members.
			/// </summary>
			public List<SyneLin.OpenModel.Connection.ConnectedMember> Members => connectionPoint.ConnectedMembers;
		}

		extension(IInitialImperfectionOfPoint imperfection)
		{
			/// <summary>
			/// The imperfection's deviation of the point.
			/// </summary>
			public Vector3D Deviation => imperfection.Imperfections;
		}
	}
}
