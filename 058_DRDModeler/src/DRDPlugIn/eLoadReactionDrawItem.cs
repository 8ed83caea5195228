namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The support reaction component drawn in the loads scene.
	/// </summary>
	public enum eLoadReactionDrawItem
	{
		Fx,
		Fz,
		My,
	}
}
