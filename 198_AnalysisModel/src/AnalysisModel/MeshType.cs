namespace AnalysisModel
{
	/// <summary>
	/// How the mesh of the connection is made and how bolt shear is modelled.
	/// </summary>
	public enum MeshType
	{
		AutoMesh,
		AutoMeshCShear,
		AutoMeshHrcShear,
		AutoMeshCShearUser,
	}
}
