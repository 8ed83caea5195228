namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Whether the geometry scene draws the actual item, and how.
	/// </summary>
	public enum ActualItemDrawingType
	{
		NotDraw,
		PLAN_TYPE,
	}
}
