using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The DRD service's side of the data that it shares with the main editor: the editor's
	/// DRDDataManagerProviderDAL calls each service method by its name through the pipe.
	/// </summary>
	[WsServiceInterfaceAttribute()]
	public interface IDRDDataManagerProvider
	{
		/// <summary>
		/// Initializes all data
		/// </summary>
		[WsServiceMethodAttribute()]
		void InitializeWS(DRDDataManagerData wsData);

		/// <summary>
		/// Return all data: the topology and the solution for it
		/// </summary>
		[WsServiceMethodAttribute()]
		DRDDataManagerData ResultData();

		/// <summary>
		/// Creates the data of a new DR-design from a topology, the materials and cross-sections,
		/// its name, the design code (as its integer value) and the concrete, reinforcement and
		/// prestressing materials' ids.
		/// </summary>
		[WsServiceMethodAttribute()]
		DRDDataManagerData CreateNewDataFromTopology(TopologyDRDesign topo,
			Dictionary<int, MaterialData> materials,
			Dictionary<int, CrossSectionData> crossSections,
			StringParam newName, IntParam designCode, IntParam concreteMatId, IntParam reinfMatId, IntParam prestressMatId);

		/// <summary>
		/// Loads the topology group from the named XML file.
		/// </summary>
		[WsServiceMethodAttribute()]
		TopologyDRDesignGroupe ReadGroupeTopologyXML(StringParam xmlName);
	}
}
