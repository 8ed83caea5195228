namespace AnalysisModel
{
	/// <summary>
	/// Kind of the mesh setup: the quality setups mesh the plates with finer elements.
	/// </summary>
	public enum MeshSetupType
	{
		Standard,
		Quality2D,
		Quality3D,
	}
}
