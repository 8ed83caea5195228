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

		public AnalysisModelK2()
		{
		}

		/// <summary>A model kept in the folder, as <see cref="GetInstance(string)"/> makes it but
		/// without making the folder.</summary>
		public AnalysisModelK2(string workingDirectory)
		{
			WorkingDirectory = workingDirectory;
		}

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
			MaterialDiagrams = new List<IMaterialDiagram>();
			MaterialNonlinearities = new List<MaterialNonlinearity>();
			MaterialNonlinearitiesConcrete = new List<MaterialNonlinearityConcrete>();
			MaterialNonlinearitiesConcreteSLS = new List<MaterialNonlinearityConcreteSLS>();
			MaterialIds = new Dictionary<object, int>();
			DiagramNumbers = new Dictionary<object, int>();
			MaterialNumbers = new Dictionary<object, int>();
			Vertices = new List<IVertex>();
			Cords2R = new List<ICord2R>();
			Pshells = new List<Pshell>();
			FemElements2DPoly = new List<IFemElement2DPoly>();
			FemElements1D_70 = new List<IFemElement1D>();
			PhysicalTypes1DGeneral = new List<PhysicalType1DGeneral>();
			PBushes = new List<IPBush>();
			ShearZones = new List<IShearZone>();
			ElementsLists = new List<IElementsList>();
			ConcreteReinforcementBushElements = new List<IConcreteReinforcementBushElement>();
			StorageForConcreteReinforcementBushElements = new Dictionary<string, bool>();
			BondConditions = new Dictionary<int, int>();
			ReinforcementElements = new Dictionary<int, IList<IFemElement1D>>();
			BeamIdToFemElements = new Dictionary<int, IList<IFemElement1D>>();
			ShellIdToFemElements = new Dictionary<int, IList<IFemElement2DPoly>>();
			ShellIdToFemElements_70 = new Dictionary<int, IList<IFemElement2D>>();
			MemberElements = new Dictionary<string, IList<IFemElement1D>>();
			ElementBondTypes = new Dictionary<int, int>();
			TendonElements = new Dictionary<int, IList<IFemElement1D>>();
			TendonBondElements = new Dictionary<int, int>();
			TendonActivity = new Dictionary<int, int>();
			PointSupportSpcs = new Dictionary<int, IDictionary<int, ISinglePointConstraint>>();
			LineSupportSpcs = new Dictionary<int, IDictionary<int, IList<ISinglePointConstraint>>>();
			AllRebarsPointIntersections = new Dictionary<int, IDictionary<int, ISinglePointConstraint>>();
			AllRebarsLineIntersections = new Dictionary<int, IDictionary<int, IList<ISinglePointConstraint>>>();
			LoadGroups = new Dictionary<int, string>();
		}

		/// <summary>The results that the solver writes out, and whether it writes the rebars' results.</summary>
		public SolverExportResultType ExportResultType { get; set; }

		public bool ExportRebars { get; set; }

		public bool EnableStrainSoftening { get; set; }

		/// <summary>The element size that the 2D regions were meshed with.</summary>
		public double MeshSize { get; set; }

		/// <summary>The nonlinear diagrams and nonlinearities of the materials.</summary>
		public IList<IMaterialDiagram> MaterialDiagrams { get; private set; } = new List<IMaterialDiagram>();

		public IList<MaterialNonlinearity> MaterialNonlinearities { get; private set; } = new List<MaterialNonlinearity>();

		public IList<MaterialNonlinearityConcrete> MaterialNonlinearitiesConcrete { get; private set; } = new List<MaterialNonlinearityConcrete>();

		public IList<MaterialNonlinearityConcreteSLS> MaterialNonlinearitiesConcreteSLS { get; private set; } = new List<MaterialNonlinearityConcreteSLS>();

		/// <summary>The id of the isotropic material, the diagram and the nonlinearity made for each of the
		/// source model's materials.</summary>
		public IDictionary<object, int> MaterialIds { get; private set; } = new Dictionary<object, int>();

		public IDictionary<object, int> DiagramNumbers { get; private set; } = new Dictionary<object, int>();

		public IDictionary<object, int> MaterialNumbers { get; private set; } = new Dictionary<object, int>();

		/// <summary>The mesh's vertices, the coordinate systems, the shells and their polygonal elements.</summary>
		public IList<IVertex> Vertices { get; private set; } = new List<IVertex>();

		public IList<ICord2R> Cords2R { get; private set; } = new List<ICord2R>();

		public IList<Pshell> Pshells { get; private set; } = new List<Pshell>();

		public IList<IFemElement2DPoly> FemElements2DPoly { get; private set; } = new List<IFemElement2DPoly>();

		/// <summary>The 1D elements of the model's first version, kept beside <see cref="Elements1D"/>.</summary>
		public IList<IFemElement1D> FemElements1D_70 { get; private set; } = new List<IFemElement1D>();

		/// <summary>The cross-sections of the 1D elements (bars, tendons, anchorages).</summary>
		public IList<PhysicalType1DGeneral> PhysicalTypes1DGeneral { get; private set; } = new List<PhysicalType1DGeneral>();

		/// <summary>The spring properties.</summary>
		public IList<IPBush> PBushes { get; private set; } = new List<IPBush>();

		public IList<IPBush20> Get_PBush20Mngr() => PBush20s;

		public IList<IShearZone> ShearZones { get; private set; } = new List<IShearZone>();

		public IList<IElementsList> ElementsLists { get; private set; } = new List<IElementsList>();

		public IList<IConcreteReinforcementBushElement> ConcreteReinforcementBushElements { get; private set; } = new List<IConcreteReinforcementBushElement>();

		/// <summary>Whether each bush element, by its name, joins a reinforced cross-section.</summary>
		public IDictionary<string, bool> StorageForConcreteReinforcementBushElements { get; private set; } = new Dictionary<string, bool>();

		/// <summary>The bond condition code of each bush element, by the element's id.</summary>
		public IDictionary<int, int> BondConditions { get; private set; } = new Dictionary<int, int>();

		/// <summary>The elements made for each structural element: the reinforcements', the beams', the
		/// shells' (and of the first version), and the tendons' with their bond elements and activity.</summary>
		public IDictionary<int, IList<IFemElement1D>> ReinforcementElements { get; private set; } = new Dictionary<int, IList<IFemElement1D>>();

		public IDictionary<int, IList<IFemElement1D>> BeamIdToFemElements { get; private set; } = new Dictionary<int, IList<IFemElement1D>>();

		public IDictionary<int, IList<IFemElement2DPoly>> ShellIdToFemElements { get; private set; } = new Dictionary<int, IList<IFemElement2DPoly>>();

		public IDictionary<int, IList<IFemElement2D>> ShellIdToFemElements_70 { get; private set; } = new Dictionary<int, IList<IFemElement2D>>();

		public IDictionary<string, IList<IFemElement1D>> MemberElements { get; private set; } = new Dictionary<string, IList<IFemElement1D>>();

		/// <summary>The bond type of each bar element, by the element's id.</summary>
		public IDictionary<int, int> ElementBondTypes { get; private set; } = new Dictionary<int, int>();

		public IDictionary<int, IList<IFemElement1D>> TendonElements { get; private set; } = new Dictionary<int, IList<IFemElement1D>>();

		public IDictionary<int, int> TendonBondElements { get; private set; } = new Dictionary<int, int>();

		public IDictionary<int, int> TendonActivity { get; private set; } = new Dictionary<int, int>();

		/// <summary>The supports of each operation (load case): the point supports' and the line supports'
		/// constraints by the support's id, and those of the rebars' point and line intersections by the
		/// reinforcement's id.</summary>
		public IDictionary<int, IDictionary<int, ISinglePointConstraint>> PointSupportSpcs { get; private set; } = new Dictionary<int, IDictionary<int, ISinglePointConstraint>>();

		public IDictionary<int, IDictionary<int, IList<ISinglePointConstraint>>> LineSupportSpcs { get; private set; } = new Dictionary<int, IDictionary<int, IList<ISinglePointConstraint>>>();

		public IDictionary<int, IDictionary<int, ISinglePointConstraint>> AllRebarsPointIntersections { get; private set; } = new Dictionary<int, IDictionary<int, ISinglePointConstraint>>();

		public IDictionary<int, IDictionary<int, IList<ISinglePointConstraint>>> AllRebarsLineIntersections { get; private set; } = new Dictionary<int, IDictionary<int, IList<ISinglePointConstraint>>>();

		/// <summary>The name of each load group, by its id.</summary>
		public IDictionary<int, string> GetLoadGroups() => LoadGroups;

		private IDictionary<int, string> LoadGroups { get; set; } = new Dictionary<int, string>();
	}
}
