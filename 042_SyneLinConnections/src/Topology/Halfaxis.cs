namespace SyneLin.Connections.Topology
{
	/// <summary>
	/// A half axis of a classified beam's joint: the primary ones (Prim1 onwards, numbered as the
	/// classification meets them), the secondary and the tertiary; NotSpecified where no half axis
	/// was picked.
	/// </summary>
	public enum Halfaxis
	{
		None,
		NotSpecified,
		Prim1,
		Prim2,
		Prim3,
		Prim4,
		Prim5,
		Prim6,
		Prim7,
		Prim8,
		Prim9,
		Prim10,
		Prim11,
		Prim12,
		Prim13,
		Prim14,
		Prim15,
		Prim16,
		Prim17,
		Prim18,
		Prim19,
		Prim20,
		Sec1,
		Sec2,
		Sec3,
		Sec4,
		Ter1,
		Ter2
	}
}
