using System;
using System.Collections.Generic;
using CI.Geometry3D;

namespace AnalysisModel
{
	/// <summary>
	/// The analysis (finite element) model: nodes, elements, supports and load cases, and the status of its solution.
	/// </summary>
	public interface IAnalysisModel : IDisposable
	{
		IList<IPoint3D> Nodes { get; }

		IList<IFemElement1D> Elements1D { get; }

		IList<IFemElement2D> Elements2D { get; }

		/// <summary>The 2D elements, as <see cref="Elements2D"/>.</summary>
		IList<IFemElement2D> FemElements2D { get; }

		/// <summary>The 2D elements that each structural 2D element (plate, wall, slab) is meshed into, by the structural element's id.</summary>
		IDictionary<int, IList<IFemElement2D>> MapStructuralElem2D { get; }

		List<ISinglePointConstraint> Boundaries { get; }

		IList<ISolverLoadCase> LoadCases { get; }

		AnalysisModelSettings Settings { get; }

		/// <summary>
		/// The setup that the model is meshed and solved with.
		/// </summary>
		IMeshSetup MeshSetupData { get; }

		/// <summary>
		/// Gives the status of the solver's run on the model; true when the run has finished.
		/// </summary>
		bool SolverStatus(out ISolverStatus status);

		/// <summary>
		/// The folder the solver writes the model's results in, ending with a separator; null for a model held in memory only.
		/// </summary>
		string ResultsPath { get; }

		/// <summary>
		/// The folder of the elements' result files: the results folder.
		/// </summary>
		string ElmCatalog { get; }

		/// <summary>The kind of analysis that the model is built for.</summary>
		SolverAnalysisType SolverAnalysisType { get; set; }

		/// <summary>The hash of the setup that the model was built with.</summary>
		string GuidHash { get; set; }

		/// <summary>Removes the model's content, so that it is built again from the start.</summary>
		void Clear();

		/// <summary>The spring (bush) properties of the bolts and anchors; PBushs, PBush20Properties and
		/// CBush20Property are its other names.</summary>
		IList<IPBush20> PBush20s { get; }

		IList<IPBush20> PBushs { get; }

		IList<IPBush20> PBush20Properties { get; }

		IList<IPBush20> CBush20Property { get; }

		/// <summary>The interpolation elements.</summary>
		IList<IRbe3> Rbe3Elements { get; }

		/// <summary>The spring elements between two nodes.</summary>
		List<ISpring> Springs { get; }

		/// <summary>The elements of each connector (bolt, anchor), by the connector's id;
		/// ConnectorsBarElements is its other name.</summary>
		IDictionary<int, IList<IFemElement1D>> ConnectorElements { get; }

		IDictionary<int, IList<IFemElement1D>> ConnectorsBarElements { get; }

		/// <summary>The ids of each connector's elements, by the connector's id; ConnectorsElementIds is
		/// its other name.</summary>
		IDictionary<int, IList<int>> ConnectorElementIds { get; }

		IDictionary<int, IList<int>> ConnectorsElementIds { get; }

		/// <summary>The results' name for ConnectorElementIds: each connector's 1D elements, by the
		/// connector's id.</summary>
		IDictionary<int, IList<int>> MapConnectorElement { get; }

		/// <summary>The ids of the connection's parts that each part (connector) stands for.</summary>
		IDictionary<int, IList<int>> ConnectionPartsInfo { get; }

		IList<IPoint3D> GetNodes();

		IList<ISolverLoadCase> GetSolverLoadCases();

		/// <summary>The spring elements, as <see cref="Springs"/>.</summary>
		IList<ISpring> GetSprings();

		/// <summary>Stores the model's changes in its folder.</summary>
		void Commit();
	}
}
