using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.Geometry;
using CI.Geometry3D;
using GALVENO.Model.StrModel;
using GALVENO.Results.Section;
using GALVENO.StructModel;
using GALVENO.StructModel.Element1D;
using AnalysisModel;
using AnalysisModel.Desktop;
using AnalysisModel.Loading;
using AnalysisModel.Persistence;
using CI.Common;
using GALVENO.Desktop;
using CI.Geometry.Persistence;
using GALVENO.Results.Section.BarSection;
using GALVENO.Services.CommonData;
using Singletons;

namespace GALVENO.Results
{
    /// <summary>
    /// Class for access to set of data from K2 solver
    /// </summary>
    public class K2Results : IResultsLocation, IDisposable
    {
        private bool isDisposed;

        private K2ResultsReader
            _resultsLoader;

        private string _relativeResultLocation;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public K2Results()
        {
            _resultsLoader = new K2ResultsReader();
        }

        /// <summary>
        /// solver type
        /// </summary>
        public SolverType SolverType => (SolverType)ResultSetEnvironment.StaticEnvironment.SolverType;

        /// <summary>
        /// Descriptor for model
        /// </summary>
        public IAnalysisModelDescriptor AnalysisModelDescriptorData { get; set; }

        /// <summary>
        /// The relative directory of the content of this results location.
        /// </summary>
        public string RelativeResultLocation
        {
            // A null value falls back to the default folder, so assigning null restores the
            // default.
            get => _relativeResultLocation ?? DefaultFileNames.K2SolverRelativeResultLocation;
            set => _relativeResultLocation = value;
        }

        /// <summary>
        /// Delete results from file system.
        /// </summary>
        /// <param name="projectLocation">Project location.</param>
        public void DeleteResults(string projectLocation)
        {
            // A null or empty project location, or a missing results folder, deletes nothing.
            if (!string.IsNullOrEmpty(projectLocation) && Directory.Exists(Path.Combine(projectLocation, RelativeResultLocation)))
            {
                var fullPath = Path.Combine(projectLocation, RelativeResultLocation);
                // Only files whose names end in "_k2" are deleted. Other files and subfolders are
                // left alone.
                foreach (var fileName in Directory.GetFiles(fullPath, "*_k2"))
                    File.Delete(fileName);
            }
        }

        /// <summary>
        /// Perform a cleanup of the results in case of structure change.
        /// Delete results if neccessary.
        /// </summary>
        public void OnStructureChanged()
        {
        }

        /// <summary>
        /// IGeneralResultsReader
        /// </summary>
        public IGeneralResultsReader Reader => _resultsLoader;

        #region IDisposable

        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            ReleaseFiles(true);
            // Disposal is already done here, so the finalizer does not need to run.
            GC.SuppressFinalize(this);
        }

        private void ReleaseFiles(bool disposing)
        {
            if (!isDisposed)
            {
                // Without disposing, the managed reader is left alone. After disposal, Reader
                // returns null.
                if (disposing && _resultsLoader != null)
                {
                    _resultsLoader.Dispose();
                    _resultsLoader = null;
                }
                // Set even when nothing was released, so later calls do nothing.
                isDisposed = true;
            }
        }

        #endregion
    }
}
