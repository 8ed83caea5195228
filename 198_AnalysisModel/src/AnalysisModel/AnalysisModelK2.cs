using System.Collections.Generic;
using System.IO;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;

namespace AnalysisModel
{
	/// <summary>
	/// The analysis model that the suite builds for its own solver.
	/// </summary>
	public class AnalysisModelK2 : IAnalysisModel
	{
		public IList<IPoint3D> Nodes { get; private set; } = new List<IPoint3D>();

		public IList<IFemElement1D> Elements1D { get; private set; } = new List<IFemElement1D>();

		public IList<IFemElement2D> Elements2D { get; private set; } = new List<IFemElement2D>();

		public IList<IFemElement2D> FemElements2D => Elements2D;

		public IDictionary<int, IList<IFemElement2D>> MapStructuralElem2D { get; private set; } = new Dictionary<int, IList<IFemElement2D>>();

		public List<ISinglePointConstraint> Boundaries { get; private set; } = new List<ISinglePointConstraint>();

		public IList<ISolverLoadCase> LoadCases { get; private set; } = new List<ISolverLoadCase>();

		public AnalysisModelSettings Settings { get; } = new AnalysisModelSettings();

		public IMeshSetup MeshSetupData { get; } = new MeshSetup();

		/// <summary>
		/// The solver is outside (its stand-in runs no analysis), so no run's status is held: the
		/// model answers as one whose run gave no results.
		/// </summary>
		public bool SolverStatus(out ISolverStatus status)
		{
			status = null;
			return false;
		}

		public SolverAnalysisType SolverAnalysisType { get; set; }

		public string GuidHash { get; set; }

		/// <summary>
		/// Gets the rigid links of the model.
		/// </summary>
		public IList<Rbe2> RigidLinks { get; private set; } = new List<Rbe2>();

		/// <summary>The isotropic materials of the model's elements.</summary>
		public IList<MaterialIso> Materials { get; private set; } = new List<MaterialIso>();

		/// <summary>The id of the analysis material made for each library material.</summary>
		public IDictionary<IMaterial, int> LibraryMaterialIds { get; private set; } = new Dictionary<IMaterial, int>();

		/// <summary>The id of the analysis material that a steel takes in plates thicker than 40 mm.</summary>
		public IDictionary<IMaterial, int> ThickSteelMaterialIds { get; private set; } = new Dictionary<IMaterial, int>();

		public IList<IPBush20> PBush20s { get; private set; } = new List<IPBush20>();

		public IList<IPBush20> PBushs => PBush20s;

		public IList<IPBush20> PBush20Properties => PBush20s;

		public IList<IPBush20> CBush20Property => PBush20s;

		public IList<IRbe3> Rbe3Elements { get; private set; } = new List<IRbe3>();

		public List<ISpring> Springs { get; private set; } = new List<ISpring>();

		public IDictionary<int, IList<IFemElement1D>> ConnectorElements { get; private set; } = new Dictionary<int, IList<IFemElement1D>>();

		public IDictionary<int, IList<IFemElement1D>> ConnectorsBarElements => ConnectorElements;

		public IDictionary<int, IList<int>> ConnectorElementIds { get; private set; } = new Dictionary<int, IList<int>>();

		public IDictionary<int, IList<int>> ConnectorsElementIds => ConnectorElementIds;

		public IDictionary<int, IList<int>> MapConnectorElement => ConnectorElementIds;

		public IDictionary<int, IList<int>> ConnectionPartsInfo { get; private set; } = new Dictionary<int, IList<int>>();

		/// <summary>The materials under the other names of the builders' pieces.</summary>
		public IList<MaterialIso> Material => Materials;

		public IList<MaterialIso> GetPmats() => Materials;

		public IDictionary<IMaterial, int> GetMaterialMap() => LibraryMaterialIds;

		public IDictionary<IMaterial, int> GetThickSteelMaterialMap() => ThickSteelMaterialIds;

		/// <summary>
		/// Gets the nodes made at the sections of each structural member: member id, then section id.
		/// </summary>
		public IDictionary<int, IDictionary<int, Node>> ModelIdNodes { get; private set; } = new Dictionary<int, IDictionary<int, Node>>();

		/// <summary>
		/// Gets the folder the model keeps its files in; null for a model held in memory only.
		/// </summary>
		public string WorkingDirectory { get; private set; }

		public string ElmCatalog
		{
			get { return ResultsPath; }
		}

		public string ResultsPath
		{
			get
			{
				if (WorkingDirectory == null)
				{
					return null;
				}

				return WorkingDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()) ? WorkingDirectory : WorkingDirectory + Path.DirectorySeparatorChar;
			}
		}

		/// <summary>
		/// A model kept in the folder, which is made when missing.
		/// </summary>
		public static AnalysisModelK2 GetInstance(string workingDirectory)
		{
			Directory.CreateDirectory(workingDirectory);
			return new AnalysisModelK2 { WorkingDirectory = workingDirectory };
		}

		/// <summary>
		/// Makes sure the model's folder stands, for the files that its solver writes into it.
		/// </summary>
		public void Commit()
		{
			if (WorkingDirectory != null)
			{
				Directory.CreateDirectory(WorkingDirectory);
			}
		}

		public IList<IPoint3D> GetNodes()
		{
			return Nodes;
		}

		public IList<ISolverLoadCase> GetSolverLoadCases()
		{
			return LoadCases;
		}

		public IList<ISpring> GetSprings()
		{
			return Springs;
		}

		/// <summary>
		/// Lets go of everything the model holds.
		/// </summary>
		public void Dispose()
		{
			Clear();
		}

		/// <summary>Removes the model's content (nodes, elements, supports, loads, materials, springs and
		/// maps), so that it is built again from the start; its settings and folder stay.</summary>
		public void Clear()
		{
			Nodes = new List<IPoint3D>();
			Elements1D = new List<IFemElement1D>();
			Elements2D = new List<IFemElement2D>();
			Boundaries = new List<ISinglePointConstraint>();
			LoadCases = new List<ISolverLoadCase>();
			RigidLinks = new List<Rbe2>();
			Materials = new List<MaterialIso>();
			LibraryMaterialIds = new Dictionary<IMaterial, int>();
			ThickSteelMaterialIds = new Dictionary<IMaterial, int>();
			PBush20s = new List<IPBush20>();
			Rbe3Elements = new List<IRbe3>();
			Springs = new List<ISpring>();
			ConnectorElements = new Dictionary<int, IList<IFemElement1D>>();
			MapStructuralElem2D = new Dictionary<int, IList<IFemElement2D>>();
			ConnectorElementIds = new Dictionary<int, IList<int>>();
			ConnectionPartsInfo = new Dictionary<int, IList<int>>();
			ModelIdNodes = new Dictionary<int, IDictionary<int, Node>>();
		}
	}
}
