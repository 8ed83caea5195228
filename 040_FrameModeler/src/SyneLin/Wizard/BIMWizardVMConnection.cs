using GALVENO.Services.Common;
using SyneLin.OpenModel.Message;

namespace SyneLin.Wizard
{
    /// <summary>
    /// The data of the BIM wizard of a connection project: the design code it is made for, the
    /// project file it goes to, its controller, and the project that takes its structural model.
    /// </summary>
    public class BIMWizardVMConnection : BIMWizardVM
    {
        public BIMWizardVMConnection(IServiceInputParam inputParam, SyneLin.IdeaProject.IdeaProject ideaProj, int partIndex, IStructModelGenerator modelGenerator, string structProjectFileName)
            : base(inputParam, ideaProj, partIndex, modelGenerator, structProjectFileName)
        {
        }

        /// <summary>
        /// The design code of the connection: the wizard's member code and the one the IOM is made for.
        /// </summary>
        public GALVENO.CountryCode InputDesignCode
        {
            get { return this.MemberCountry; }
            set { this.ModifyMemberCountry(value); }
        }

        /// <summary>
        /// The connection project's file: where the wizard writes its result.
        /// </summary>
        public string ProjectPathName
        {
            get { return this.Workbench.NewProjectFileName; }
            set { this.Workbench.NewProjectFileName = value; }
        }

        /// <summary>
        /// The controller that runs this data's wizard (the same as Wizard).
        /// </summary>
        public BIMWizardController Controler
        {
            get { return this.Wizard; }
            set { this.Wizard = value; }
        }

        /// <summary>
        /// Joins the wizard's structural model and its project: a project that holds a model gives
        /// it to the wizard, else the project takes the wizard's model; then the members are read.
        /// </summary>
        public void InitIdeaProject()
        {
            if (this.IdeaProject != null)
            {
                if (this.IdeaProject.ServiceInputParam != null)
                {
                    this.AttachProject(this.IdeaProject);
                }
                else if (this.Base.resultStructure != null)
                {
                    this.IdeaProject.ServiceInputParam = this.Base.resultStructure;
                }
            }
            this.LoadMembers();
        }
    }
}
