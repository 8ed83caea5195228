namespace PrideZa.Structure
{
	/// <summary>
	/// The model an analysis of the member app runs on: the member alone, the real structure, the
	/// 3D model, or the concrete member's compatible stress field model.
	/// </summary>
	public enum StructureModelType
	{
		Member,
		RealStructure,
		_3D,
		Cm,
		// Named by 020's MemberStateReducer: the point-element model, whose analysis starts linear.
		PointElement,
		// Named by 020's ConnectionReducer2: the models of a 2D joint, of steel and of timber and steel.
		Connection2Steel,
		Connection2TimberSteel,
	}
}
