using System.Runtime.Serialization;

namespace ConModeler.DataProviderService
{
	/// <summary>
	/// What the web client asks GetSceneData to draw of one connection: the unit system, the
	/// presentation and view, the load case and the mesh switches.
	/// </summary>
	[DataContract]
	public class SceneSetup
	{
		[DataMember]
		public int Units { get; set; }

		[DataMember]
		public ScenePresentationType scenePresentationType { get; set; }

		[DataMember]
		public SceneViewType sceneViewType { get; set; }

		[DataMember]
		public int ActualIdLoadCase { get; set; }

		[DataMember]
		public bool DrawMesh { get; set; }

		[DataMember]
		public bool DrawDeformedMesh { get; set; }

		[DataMember]
		public bool DrawStiffeningMemberLabel { get; set; }
	}
}
