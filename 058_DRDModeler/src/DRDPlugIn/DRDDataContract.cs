using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The data of one DRD editor item as the service keeps and sends it: geometry, reinforcement,
	/// calculation cases, internal forces, materials, cross-sections, the code setup, the header, member data,
	/// DR-Design materials and result sections, each kept under its id.
	/// </summary>
	[DataContract, Serializable]
	public class DRDDataContract
	{
		/// <summary>
		/// Gets a new contract with every collection empty.
		/// </summary>
		public static DRDDataContract Default => new DRDDataContract();

		/// <summary>
		/// The kinds of records that the DRD editor's data recorder takes, each under its
		/// <see cref="TypeIdent"/> name with the type of its value, as the contract keeps them.
		/// </summary>
		public class TypeTable : SyneLin.Common.WsDataRecorderTypeTable
		{
			static TypeTable()
			{
				RegistreType(TypeIdent.drdCodeSetup.ToString(), typeof(WsLibData));
				RegistreType(TypeIdent.Material.ToString(), typeof(MaterialData));
				RegistreType(TypeIdent.drdCss.ToString(), typeof(CrossSectionData));
				RegistreType(TypeIdent.drdGeom.ToString(), typeof(GeomData));
				RegistreType(TypeIdent.drdLoads.ToString(), typeof(CalcCaseData));
				RegistreType(TypeIdent.drdIForces.ToString(), typeof(InternalForcesData));
				RegistreType(TypeIdent.drdLoadImpulses.ToString(), typeof(LoadImpulseData));
				RegistreType(TypeIdent.drdReinforcement.ToString(), typeof(ReinforData));
				RegistreType(TypeIdent.drdReportSetup.ToString(), typeof(ReportSetupData));
				RegistreType(TypeIdent.drdHeader.ToString(), typeof(DRDHeaderData));
				RegistreType(TypeIdent.drdMemberData.ToString(), typeof(MemberDataData));
				RegistreType(TypeIdent.drdMaterialData.ToString(), typeof(DRDMaterialData));
				RegistreType(TypeIdent.drdResultSection.ToString(), typeof(SectionResultSettings));
				RegistreType(TypeIdent.drdProjectData.ToString(), typeof(DRDModeler.Data.ProjectData));
				RegistreType(TypeIdent.drdParameters.ToString(), typeof(SyneLin.Common.Parameters.ParameterData));
				RegistreType(TypeIdent.drdParamModelLinks.ToString(), typeof(SyneLin.Common.Parameters.ParameterModelLink));
			}
		}

		[DataMember]
		public Dictionary<int, GeomData> Geometry { get; set; } = new Dictionary<int, GeomData>();

		[DataMember]
		public Dictionary<int, ReinforData> Reinforcements { get; set; } = new Dictionary<int, ReinforData>();

		[DataMember]
		public Dictionary<int, CalcCaseData> Loads { get; set; } = new Dictionary<int, CalcCaseData>();

		[DataMember]
		public Dictionary<int, InternalForcesData> Forces { get; set; } = new Dictionary<int, InternalForcesData>();

		/// <summary>Gets the load impulses (point, line and surface loads) that the cases name by id.</summary>
		[DataMember]
		public Dictionary<int, LoadImpulseData> LoadImpulses { get; set; } = new Dictionary<int, LoadImpulseData>();

		[DataMember]
		public Dictionary<int, MaterialData> Materials { get; set; } = new Dictionary<int, MaterialData>();

		[DataMember]
		public Dictionary<int, CrossSectionData> CrossSections { get; set; } = new Dictionary<int, CrossSectionData>();

		/// <summary>Gets or sets the code setup of the project, kept under key 1.</summary>
		[DataMember]
		public Dictionary<int, WsLibData> CodeSetup { get; set; } = new Dictionary<int, WsLibData>();

		[DataMember]
		public DRDHeaderData HeaderData { get; set; } = new DRDHeaderData();

		[DataMember]
		public Dictionary<int, MemberDataData> MemberData { get; set; } = new Dictionary<int, MemberDataData>();

		[DataMember]
		public Dictionary<int, DRDMaterialData> DRDMaterialData { get; set; } = new Dictionary<int, DRDMaterialData>();

		[DataMember]
		public Dictionary<int, SectionResultSettings> ResultSections { get; set; } = new Dictionary<int, SectionResultSettings>();

		/// <summary>Gets or sets the project's header, kept under id 1 (the library commands read the code from it).</summary>
		[DataMember]
		public Dictionary<int, DRDModeler.Data.ProjectData> ProjectData { get; set; } = new Dictionary<int, DRDModeler.Data.ProjectData>();
	}
}
