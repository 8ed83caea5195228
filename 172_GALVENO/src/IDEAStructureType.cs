namespace GALVENO
{
	/// <summary>
	/// What a BIM import or wizard builds: the whole model, its 1D members, connections, a
	/// frame modeler's beam, steel or concrete members, or a connection model.
	/// </summary>
	public enum IDEAStructureType
	{
		typeAll,
		type1D,
		typeConnection,
		wsBeam,
		Steel,
		Concrete,
		Connection,
		Member,
		IDEAConModel,
	}
}
