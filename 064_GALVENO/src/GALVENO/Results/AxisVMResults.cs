using System.IO;
using GALVENO.Results;
using GALVENO.StructModel;
using Singletons;

namespace GALVENO.Results
{
	/// <summary>
	/// Summary description for AxisVMResults.
	/// </summary>
	public class AxisVMResults : IResultsLocation
	{
		public AxisVMResults()
		{
		}

		#region IResultsLocation Members

		/// <summary>
		/// Gets the type of the solver that produced the results.
		/// </summary>
		/// <value>The the type of the solver that produced the results.</value>
		public SolverType SolverType
		{
            // Derived from the relative results path on every read, so it follows whatever path
            // that property returns.
            get { return CI.Common.AxisPath.GetSolverType(this.RelativeResultLocation); }
		}

		/// <summary>
		/// The relative path of the results for this solver.
		/// </summary>
		public string RelativeResultLocation
		{
			get { return CI.Common.DefaultFileNames.AxisRelativeResultLocation; }
		}

		private IAnalysisModelDescriptor doc;
		/// <summary>
		/// Gets/Sets the associated analysis model document descriptor.
		/// </summary>
		public IAnalysisModelDescriptor AnalysisModelDescriptorData
		{
			get { return doc; }
			set { doc = value; }
		}

		/// <summary>
		/// Deletes all results files from the disk.
		/// </summary>
		public void DeleteResults(string projectLocation)
		{
			// Only files directly in the results folder are removed; subfolders and the folder
			// itself stay. A missing folder is a no-op rather than an error.
			if (Directory.Exists(Path.Combine(projectLocation, this.RelativeResultLocation)))
			{
				foreach(string file in Directory.GetFiles(Path.Combine(projectLocation, this.RelativeResultLocation), "*.*"))
				{
					File.Delete(file);
				}
			}
		}

		/// <summary>
		/// One reader instance is created with this object and returned by every Reader call.
		/// </summary>
		private K2ResultsReader reader = new K2ResultsReader();
		/// <summary>
		/// Does nothing; the shared reader is not rebuilt when the structure changes.
		/// </summary>
		public void OnStructureChanged()
		{
		}

		public IGeneralResultsReader Reader
		{
			get
			{
				return reader;
			}
		}

		#endregion
	}
}
