using System.Collections.Generic;
using System.IO;
using CI.Geometry3D;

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

		public List<ISinglePointConstraint> Boundaries { get; private set; } = new List<ISinglePointConstraint>();

		public IList<ISolverLoadCase> LoadCases { get; private set; } = new List<ISolverLoadCase>();

		public AnalysisModelSettings Settings { get; } = new AnalysisModelSettings();

		public IMeshSetup MeshSetupData { get; } = new MeshSetup();

		public ISolverStatus SolverStatus { get; set; }

		/// <summary>
		/// Gets the rigid links of the model.
		/// </summary>
		public IList<Rbe2> RigidLinks { get; private set; } = new List<Rbe2>();

		/// <summary>
		/// Gets the nodes made at the sections of each structural member: member id, then section id.
		/// </summary>
		public IDictionary<int, IDictionary<int, Node>> ModelIdNodes { get; private set; } = new Dictionary<int, IDictionary<int, Node>>();

		/// <summary>
		/// Gets the folder the model keeps its files in; null for a model held in memory only.
		/// </summary>
		public string WorkingDirectory { get; private set; }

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

		/// <summary>
		/// Lets go of everything the model holds.
		/// </summary>
		public void Dispose()
		{
			Nodes = new List<IPoint3D>();
			Elements1D = new List<IFemElement1D>();
			Elements2D = new List<IFemElement2D>();
			Boundaries = new List<ISinglePointConstraint>();
			LoadCases = new List<ISolverLoadCase>();
			RigidLinks = new List<Rbe2>();
			ModelIdNodes = new Dictionary<int, IDictionary<int, Node>>();
			SolverStatus = null;
		}
	}
}
