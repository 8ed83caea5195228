using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace DRDModeler.Data
{
	/// <summary>
	/// The project data of the DRD application as the main service keeps and sends it: the
	/// project's materials, cross-sections and code setup, the active item, and the version of the
	/// data and of the application that saved it.
	/// </summary>
	[DataContract, Serializable]
	public class MainDataContract
	{
		/// <summary>Gets or sets the version of the data; the modeler refuses data newer than it reads.</summary>
		[DataMember]
		public int Version { get; set; }

		/// <summary>Gets or sets the version of the application that saved the data.</summary>
		[DataMember]
		public string AppVersion { get; set; }

		/// <summary>Gets or sets the index of the item the modeler opens.</summary>
		[DataMember]
		public int ActiveItemIndex { get; set; }

		[DataMember]
		public Dictionary<int, MaterialData> Material { get; set; } = new Dictionary<int, MaterialData>();

		[DataMember]
		public Dictionary<int, CrossSectionData> CrossSection { get; set; } = new Dictionary<int, CrossSectionData>();

		[DataMember]
		public WsLibData CodeSetup { get; set; }
	}
}
