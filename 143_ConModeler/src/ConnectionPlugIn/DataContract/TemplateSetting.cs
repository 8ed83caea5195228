/*
 * Carries the defaults used when a template is applied: integer ids for the bolt assembly, cleat
 * and stiffening cross-sections and concrete material, names for plate and weld material, and a
 * UseMatFromOrigin flag.
 */
namespace ConModeler.ConnectionPlugIn.DataContract
{
	using System.Runtime.Serialization;

	/// <summary>
	/// Settings used when a connection template is applied.
	/// </summary>
	[DataContract]
	public class TemplateSetting
	{
		[DataMember]
		public int DefaultBoltAssemblyID { get; set; }

		[DataMember]
		public int DefaultCleatCrossSectionID { get; set; }

		[DataMember]
		public int DefaultConcreteMaterialID { get; set; }

		[DataMember]
		public string PlateMaterial { get; set; }

		[DataMember]
		public string WeldMaterial { get; set; }

		[DataMember]
		public int DefaultStiffMemberCrossSectionID { get; set; }

		[DataMember]
		public bool UseMatFromOrigin { get; set; }
	}
}
