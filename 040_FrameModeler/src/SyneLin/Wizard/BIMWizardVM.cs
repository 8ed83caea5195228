using System;
using System.IO;
using GALVENO.Services.Common;
using SyneLin.MPRL;
using SyneLin.OpenModel.Message;

namespace SyneLin.Wizard
{
    /// <summary>
    /// The data of a BIM import wizard: the import settings and the open model's creator, the
    /// structural model made from them (Base.resultStructure), the project it goes into and the
    /// file it is written to (Workbench.NewProjectFileName).
    /// </summary>
    public class BIMWizardVM : IDisposable
    {
        /// <summary>
        /// Makes the open model (IOM) that the wizard imports, as the settings describe it.
        /// </summary>
        public delegate void CreateIOM(IIOMSettings settings, IDEAProgress progress);

        private readonly IStructModelGenerator modelGenerator;

        public BIMWizardVM(IServiceInputParam inputParam, SyneLin.IdeaProject.IdeaProject ideaProj, int partIndex, IStructModelGenerator modelGenerator, string structProjectFileName)
        {
            this.Base = new BIMWizardBase { resultStructure = inputParam };
            this.IdeaProject = ideaProj;
            this.PartIndex = partIndex;
            this.modelGenerator = modelGenerator;
            this.StructProjectFileName = structProjectFileName;
            this.Workbench = new BIMWizardWorkbench();
            this.IIOMSettings = new IOMSettings();
            this.IsInteractive = true;
        }

        /// <summary>
        /// A host's project (a plug-in's structure service): its model, when it holds one, is the wizard's.
        /// </summary>
        public BIMWizardVM(IServiceInputParam inputParam, SyneLin.IIdeaProject hostProject, int partIndex, IStructModelGenerator modelGenerator, string structProjectFileName)
            : this(inputParam ?? hostProject?.ServiceInputParam, hostProject as SyneLin.IdeaProject.IdeaProject, partIndex, modelGenerator, structProjectFileName)
        {
        }

        public BIMWizardBase Base { get; }

        public BIMWizardWorkbench Workbench { get; }

        public BIMWizardController Wizard { get; set; }

        public CreateIOM myCreateIOM { get; set; }

        public IIOMSettings IIOMSettings { get; set; }

        public SyneLin.IdeaProject.IdeaProject IdeaProject { get; set; }

        public IMprlManager Mprl { get; set; }

        public int PartIndex { get; }

        public string StructProjectFileName { get; }

        /// <summary>
        /// The import settings handed to the model generator.
        /// </summary>
        public object ConImportSettings { get; set; }

        public GALVENO.CountryCode MemberCountry { get; private set; }

        public bool IsInteractive { get; set; }

        public bool OverwriteExisting { get; set; }

        public bool OverwriteExistProjectFile { get; set; }

        public int TheProgress { get; set; }

        public string ProgressHeader { get; set; }

        /// <summary>
        /// The members of the structural model, as LoadMembers read them.
        /// </summary>
        public System.Collections.Generic.List<BeamVM> Members { get; } = new System.Collections.Generic.List<BeamVM>();

        /// <summary>
        /// Ids of the members (lines) that the wizard's import made: those of the imported model
        /// that the model it replaced did not hold. The import settings take them (CheckCreatedLines).
        /// </summary>
        public System.Collections.Generic.List<int> CreatedLines { get; } = new System.Collections.Generic.List<int>();

        /// <summary>
        /// Sets the design code of the members: the wizard's own and the one the IOM is made for.
        /// </summary>
        public void ModifyMemberCountry(GALVENO.CountryCode country)
        {
            this.MemberCountry = country;
            if (this.IIOMSettings == null)
            {
                return;
            }
            // A code can have several names (EC and ECEN); the IOM's code is the one under any of them.
            foreach (string name in Enum.GetNames(typeof(GALVENO.CountryCode)))
            {
                SyneLin.OpenModel.CountryCode omCode;
                if ((GALVENO.CountryCode)Enum.Parse(typeof(GALVENO.CountryCode), name) == country
                    && Enum.IsDefined(typeof(SyneLin.OpenModel.CountryCode), name)
                    && Enum.TryParse(name, out omCode))
                {
                    this.IIOMSettings.CountryCode = omCode;
                    return;
                }
            }
        }

        /// <summary>
        /// The project the structural model goes into; its model becomes the wizard's model.
        /// </summary>
        public void AttachProject(SyneLin.IdeaProject.IdeaProject project)
        {
            this.IdeaProject = project;
            if (project != null && project.ServiceInputParam != null)
            {
                this.Base.resultStructure = project.ServiceInputParam;
            }
        }

        /// <summary>
        /// Imports the IOM file of the settings through the model generator into a structural
        /// model; true when one was made.
        /// </summary>
        public bool CreateServiceInputParam(IDEAProgress progress)
        {
            if (this.modelGenerator == null)
            {
                return this.Base.resultStructure != null;
            }
            var before = new System.Collections.Generic.HashSet<int>(MemberIds(this.Base.resultStructure));
            string source = this.IIOMSettings.FileName;
            string workingPath = Path.GetDirectoryName(source);
            IServiceInputParam param = null;
            this.modelGenerator.Import(workingPath, source, this.Mprl, this.ConImportSettings, ref param);
            if (param == null)
            {
                return false;
            }
            this.Base.resultStructure = param;
            this.CreatedLines.Clear();
            foreach (int id in MemberIds(param))
            {
                if (!before.Contains(id))
                {
                    this.CreatedLines.Add(id);
                }
            }
            if (this.IdeaProject != null)
            {
                this.IdeaProject.ServiceInputParam = param;
            }
            progress?.Report(new IDEAProgressReport { CurrentProgressAmount = 100 });
            return true;
        }

        private static System.Collections.Generic.IEnumerable<int> MemberIds(IServiceInputParam param)
        {
            var model = param?.StructuralModel;
            if (model == null)
            {
                yield break;
            }
            foreach (var member in model.GetContainer<GALVENO.StructModel.Structure.IMember1D>())
            {
                yield return member.Id;
            }
        }

        public bool CreateStructuralModel(IDEAProgress progress)
        {
            return this.Wizard.CreateStructuralModel(progress);
        }

        public SyneLin.Controls.Wizard CreateWizardWindow(IntPtr owner, Action<SyneLin.Controls.WizardArgs> onClose)
        {
            return this.Wizard.CreateWizardWindow(owner, onClose);
        }

        /// <summary>
        /// Reads the members of the structural model into Members.
        /// </summary>
        public void LoadMembers()
        {
            this.Members.Clear();
            var model = this.Base.resultStructure?.StructuralModel;
            if (model == null)
            {
                return;
            }
            foreach (var member in model.GetContainer<GALVENO.StructModel.Structure.IMember1D>())
            {
                this.Members.Add(new BeamVM(member));
            }
        }

        public void Dispose()
        {
            this.Wizard = null;
            this.Base.resultStructure = null;
        }
    }
}
