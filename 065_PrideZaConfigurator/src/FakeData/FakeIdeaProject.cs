/*
 * Wraps a service input, a project location and project info in the project interface, so that
 * code expecting an open project can work on data held in memory. The constructor stores all three
 * objects. The read-only accessors return them or values derived from them, and Close releases the
 * analysis model held by the service input.
 */
namespace PrideZa.Configurator.FakeData
{
    using GALVENO.UI.ProjectUI.Projects;
    using GALVENO.Services.Common;
    using SyneLin;
    using SyneLin.ModelRom;
    using SyneLin.OpenModel;
    using SyneLin.OpenModel.Connection;
    using SyneLin.OpenModel.Geometry3D;
    using SyneLin.OpenModel.Model;
    using SyneLin.OpenModel.Structure;
    using System;
    using System.IO;
    using PrideZa.AnalyticalModel.Factories;

    public class FakeIdeaProject : IIdeaProject
    {
        private readonly ProjectLocationInfo projectLocation;
        private readonly ProjectInfo projectInfo;

        /// <summary>
        /// All three arguments are stored as given, and none is checked for null. ProjectFolder,
        /// NetworkId and Settings handle a missing location or info by returning null.
        /// </summary>
        public FakeIdeaProject(GALVENO.Services.Common.IServiceInputParam param, ProjectLocationInfo projectLocation, ProjectInfo projInfo)
        {
            this.ServiceInputParam = param;
            this.projectLocation = projectLocation;
            this.projectInfo = projInfo;
        }
        public IServiceInputParam ServiceInputParam { get; }
        public bool DeleteTempDirOnClose { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public bool IsFromIdeaFile => false;

        public ILibEntityRepository LibraryEntityRepository { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public ProjectLocationInfo ProjectLocation { get => this.projectLocation; set => throw new NotImplementedException(); }

        public ProjectLocationInfo ProjectLocationInfo => this.projectLocation;

        public ProjectInfo ProjectInfo { get  => this.projectInfo; set => throw new NotImplementedException(); }

        /// <summary>
        /// Returns the whole project info object, the same one that ProjectInfo returns.
        /// </summary>
        public ProjectInfo DesignCode => this.projectInfo;

        public string ProjectPath => throw new NotImplementedException();

        public event EventHandler ProjectClosing;

        private void FireEvent()
        {
            ProjectClosing?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Disposes the analysis model through IDisposable, then sets it to null on the service
        /// input, so the disposed model is no longer reachable from it.
        /// </summary>
        public void Close()
        {
            ((IDisposable)ServiceInputParam.AnalysisModel)?.Dispose();
            ServiceInputParam.AnalysisModel = null;
        }

        public void CommitChanges()
        {
            throw new NotImplementedException();
        }
        public void CreateFromStream(Stream projectStream, string projWorkingDir = null)
        {
            throw new NotImplementedException();
        }

        public void DeleteCheckResults()
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            throw new NotImplementedException();
        }

        public void ExtractProjectToDir(string projectPath, string projWorkingDir = null)
        {
            throw new NotImplementedException();
        }

        public string New(string projWorkingDir = null)
        {
            throw new NotImplementedException();
        }

        public IServiceInputParam Open(string projectPath, string projWorkingDir = null)
        {
            throw new NotImplementedException();
        }

        public IServiceInputParam OpenProjectFromDir(string path, ILibEntityRepository libEntityRepository = null, Stream sbStream = null)
        {
            throw new NotImplementedException();
        }

        public void Save()
        {
            throw new NotImplementedException();
        }

        public void SaveAs(string fileName)
        {
            throw new NotImplementedException();
        }

        public void UpdateResult(GALVENO.Services.Common.IServiceInputParam sourceProj)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Root of the stored location, or null when no location was given.
        /// </summary>
        public string ProjectFolder => this.projectLocation?.Root;

        /// <summary>
        /// Takes the temporary directory of the stored location, or null when there is no location.
        /// </summary>
        public string NetworkId => this.projectLocation?.TempDir;

        /// <summary>
        /// Creates a new settings object on each read. It copies DesignCode into CountryCode,
        /// copies DesignSubcode as is and uses the project folder as the path. For example, info
        /// with DesignCode X and a location with Root R gives CountryCode X and ProjectPath R.
        /// Returns null without info, and ProjectPath is null without a location.
        /// </summary>
        public PrideZa.Store.IProjectSettingsCBT Settings => this.projectInfo == null ? null : new PrideZa.Store.ProjectSettingsCBT
        {
            CountryCode = this.projectInfo.DesignCode,
            DesignSubcode = this.projectInfo.DesignSubcode,
            ProjectPath = this.ProjectFolder,
        };

        public GALVENO.Services.Common.IServiceInputParam ProjectData => this.ServiceInputParam;
    }
}
