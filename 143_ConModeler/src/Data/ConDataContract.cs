using ConModeler.ConnectionPlugIn;
using SyneLin.WsBasicTypes.Data;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace ConModeler.Data
{
	/// <summary>
	/// A connection project as it is stored (ModelerData/Data.wsCon, written with the
	/// DataContractSerializer): the project data, the project-wide code setup, materials,
	/// cross-sections, bolt assemblies and report setup, and the connections by id.
	/// </summary>
	[DataContract]
	public class ConDataContract
	{
		[DataMember]
		public int Version { get; set; }

		[DataMember]
		public string AssemblyVersion { get; set; }

		/// <summary>The version switches of the service's upgrade (NewVersionUpdate), which the editor reads.</summary>
		[DataMember]
		public VersionFlags VersionFlags { get; set; }

		/// <summary>The version the project was stored with, before the service's upgrade.</summary>
		[DataMember]
		public int UpdatedFromVersion { get; set; }

		[DataMember]
		public ProjectData ProjectData { get; set; }

		[DataMember]
		public WsLibData CodeSetup { get; set; }

		[DataMember]
		public Dictionary<int, MaterialData> Material { get; set; }

		[DataMember]
		public Dictionary<int, CrossSectionData> CrossSection { get; set; }

		[DataMember]
		public Dictionary<int, BoltAssemblyData> BoltAssembly { get; set; }

		[DataMember]
		public ReportSetupData ReportSetup { get; set; }

		[DataMember]
		public Dictionary<int, ConnData> Connections { get; set; }

		[DataMember]
		public bool IsStudent { get; set; }

		[DataMember]
		public string Token { get; set; }

		[DataMember]
		public string SecurityString { get; set; }

		[DataMember]
		public List<VersionData> UsersHistory { get; set; }

		/// <summary>
		/// The bolt assemblies in the form they are sent over the binary serializer.
		/// </summary>
		public Dictionary<int, BoltAssemblyData> BoltAssemblyForSerialization
		{
			get { return BoltAssembly; }
		}

		/// <summary>
		/// A new, empty project of the given design code, at the current data version.
		/// </summary>
		public static ConDataContract CreateDefault(CodeType code)
		{
			return new ConDataContract
			{
				Version = ConDataExtend.ActualVersion,
				ProjectData = new ProjectData { CountryCode = code, Date = DateTime.Now },
				CodeSetup = new WsLibData(),
				Material = new Dictionary<int, MaterialData>(),
				CrossSection = new Dictionary<int, CrossSectionData>(),
				BoltAssembly = new Dictionary<int, BoltAssemblyData>(),
				ReportSetup = ReportSetupData.Default,
				Connections = new Dictionary<int, ConnData>(),
				UsersHistory = new List<VersionData>(),
			};
		}

		public static ConDataContract Load(string fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				return (ConDataContract)new DataContractSerializer(typeof(ConDataContract)).ReadObject(stream);
			}
		}

		public static ConDataContract LoadFromFile(string fileName)
		{
			return Load(fileName);
		}

		/// <summary>
		/// Writes the project to fileName, creating its folder when it is missing.
		/// </summary>
		public static void Save(string fileName, ConDataContract data)
		{
			string dir = Path.GetDirectoryName(fileName);
			if (!string.IsNullOrEmpty(dir))
			{
				Directory.CreateDirectory(dir);
			}
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
			{
				new DataContractSerializer(typeof(ConDataContract)).WriteObject(stream, data);
			}
		}

		/// <summary>
		/// The data of one connection as the connection editor takes it: its own records, with the
		/// project's code setup, materials, sections, bolt assemblies and report setup added.
		/// Null when no connection has this id.
		/// </summary>
		public ConnectionDataContract CreateConnectionItem(Guid connectionId)
		{
			ConnData conn = Connections?.Values.FirstOrDefault(c => c.Header?.ConnectionID == connectionId);
			if (conn == null)
			{
				return null;
			}

			ConnectionDataContract item = ConnectionDataContract.Default;
			item.HeaderData = conn.Header;
			item.CodeSetup.Add(1, CodeSetup);
			foreach (KeyValuePair<int, MaterialData> mat in Material)
			{
				item.Materials.Add(mat.Key, mat.Value);
			}
			foreach (KeyValuePair<int, CrossSectionData> css in CrossSection)
			{
				item.CrossSections.Add(css.Key, css.Value);
			}
			foreach (KeyValuePair<int, BoltAssemblyData> bolt in BoltAssembly)
			{
				item.BoltAssembly.Add(bolt.Key, bolt.Value);
			}
			item.Beams = conn.Beams;
			item.Loads = conn.Loads;
			item.Forces = conn.Forces;
			item.ForcesPercentage = conn.ForcesPercentage;
			item.OpCommands = conn.OpCommands;
			item.DissipativeZones = conn.DissipativeZones;
			item.Parameters = conn.Parameters;
			item.ParamModelLinks = conn.ParamModelLinks;
			item.ClippingBox = conn.ClippingBox;
			item.CostEstimationResults = conn.CostEstimationResults;
			item.ReportSetup.Add(1, ReportSetup);
			return item;
		}
	}
}
