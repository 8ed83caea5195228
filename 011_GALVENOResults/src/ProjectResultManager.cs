using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AnalysisModel;
using GALVENO.StructModel;

namespace GALVENO.Results
{
	/// <summary>
	/// Opens the analysis models that the model's descriptors name, each from its folder under the
	/// project's analysis model folder, and the result manager of each descriptor's solver.
	/// </summary>
	public class ProjectResultManager : IProjectResultManager, IDisposable
	{
		private readonly string analysisModelDir;

		private readonly Func<object, IAnalysisModel> analysisModelFactory;

		private readonly Func<IAnalysisModelDescriptor, ISolverResultManager> solverResultManagerFactory;

		private readonly IAnalysisModelManager analysisModelManager;

		private readonly Dictionary<IAnalysisModelDescriptor, ISolverResultManager> solverResultManagers = new Dictionary<IAnalysisModelDescriptor, ISolverResultManager>();

		public ProjectResultManager(string analysisModelDir, Func<object, IAnalysisModel> analysisModelFactory, Func<IAnalysisModelDescriptor, ISolverResultManager> solverResultManagerFactory, IAnalysisModelManager analysisModelManager)
		{
			this.analysisModelDir = analysisModelDir;
			this.analysisModelFactory = analysisModelFactory;
			this.solverResultManagerFactory = solverResultManagerFactory;
			this.analysisModelManager = analysisModelManager;
		}

		public IDictionary<IAnalysisModelDescriptor, IAnalysisModel> OpenAnalysisModels { get; } = new Dictionary<IAnalysisModelDescriptor, IAnalysisModel>();

		/// <summary>
		/// The open model of the descriptor; a model not open yet is opened from the descriptor's
		/// folder.
		/// </summary>
		public IAnalysisModel GetAnalysisModel(IAnalysisModelDescriptor descriptor)
		{
			if (!OpenAnalysisModels.TryGetValue(descriptor, out IAnalysisModel analysisModel))
			{
				analysisModel = analysisModelFactory(Path.Combine(analysisModelDir, descriptor.RelativePath ?? string.Empty));
				OpenAnalysisModels.Add(descriptor, analysisModel);
			}

			return analysisModel;
		}

		/// <summary>A model made anew replaces the one open under its descriptor.</summary>
		public void AddAnalysisModel(IAnalysisModelDescriptor descriptor, IAnalysisModel analysisModel)
		{
			if (OpenAnalysisModels.TryGetValue(descriptor, out IAnalysisModel open) && !ReferenceEquals(open, analysisModel))
			{
				open?.Dispose();
			}

			OpenAnalysisModels[descriptor] = analysisModel;
		}

		public ISolverResultManager GetSolverResultManager(IAnalysisModelDescriptor descriptor)
		{
			if (!solverResultManagers.TryGetValue(descriptor, out ISolverResultManager manager))
			{
				manager = solverResultManagerFactory(descriptor);
				solverResultManagers.Add(descriptor, manager);
			}

			return manager;
		}

		/// <summary>The result manager of the model's first descriptor; null when it has none.</summary>
		public ISolverResultManager GetFirstSolverResultManager()
		{
			IAnalysisModelDescriptor first = analysisModelManager?.GetDescriptors().FirstOrDefault();
			return first == null ? null : GetSolverResultManager(first);
		}

		/// <summary>Lets go of the open models and result managers, so their files are free.</summary>
		public void Close()
		{
			foreach (IAnalysisModel analysisModel in OpenAnalysisModels.Values)
			{
				analysisModel?.Dispose();
			}

			OpenAnalysisModels.Clear();
			solverResultManagers.Clear();
		}

		public void Dispose()
		{
			Close();
		}
	}
}
