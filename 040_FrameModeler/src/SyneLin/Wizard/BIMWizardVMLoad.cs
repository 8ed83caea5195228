using System.Collections.Generic;
using GALVENO.Services.Common;
using GALVENO.StructModel.Loading;

namespace SyneLin.Wizard
{
    /// <summary>
    /// The data of the load definition wizard: the project whose structural model the loads are
    /// defined on, and that model's load cases.
    /// </summary>
    public class BIMWizardVMLoad : BIMWizardVM
    {
        public BIMWizardVMLoad(IServiceInputParam inputParam, SyneLin.IdeaProject.IdeaProject ideaProj, int partIndex, IStructModelGenerator modelGenerator, string structProjectFileName)
            : base(inputParam, ideaProj, partIndex, modelGenerator, structProjectFileName)
        {
        }

        /// <summary>
        /// The project the loads are defined for.
        /// </summary>
        public IIdeaProject LoadProject { get; private set; }

        /// <summary>
        /// The load cases of the project's structural model, as LoadData read them.
        /// </summary>
        public List<ILoadCase> LoadCases { get; } = new List<ILoadCase>();

        /// <summary>
        /// The project's structural model becomes the wizard's model.
        /// </summary>
        public void SetProject(IIdeaProject project)
        {
            this.LoadProject = project;
            this.Base.resultStructure = project?.ServiceInputParam;
        }

        /// <summary>
        /// Starts the wizard on the project: its model, and no data read yet.
        /// </summary>
        public void Initialize(IIdeaProject project)
        {
            this.SetProject(project);
            this.LoadCases.Clear();
            this.Members.Clear();
        }

        /// <summary>
        /// Reads the members and the load cases of the wizard's model.
        /// </summary>
        public void LoadData()
        {
            this.LoadMembers();
            this.LoadCases.Clear();
            var model = this.Base.resultStructure?.StructuralModel;
            if (model != null)
            {
                this.LoadCases.AddRange(model.GetContainer<ILoadCase>());
            }
        }
    }
}
