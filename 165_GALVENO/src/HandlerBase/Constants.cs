namespace GALVENO.HandlerBase
{
	/// <summary>
	/// Tolerances the geometry handlers share.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// The relative position (a fraction of a polyline's length) within which a point counts as
		/// the polyline's own start, so that no second node is made there.
		/// </summary>
		public const double SameEntityAccuracy = CreationPolyline.Accuracy;
	}
}
