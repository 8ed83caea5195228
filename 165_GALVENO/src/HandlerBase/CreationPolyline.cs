namespace GALVENO.HandlerBase
{
	/// <summary>
	/// Settings of a polyline drawn along an existing one (165's PolylinePartialHandlerBase).
	/// </summary>
	public static class CreationPolyline
	{
		/// <summary>
		/// The distance within which a drawn end point counts as lying on the polyline it is
		/// drawn along, when its position on that polyline is looked up (the same 0.0001 that
		/// 125's restraint line handler takes for the ends of a restraint on its member).
		/// </summary>
		public const double Accuracy = 0.0001;
	}
}
