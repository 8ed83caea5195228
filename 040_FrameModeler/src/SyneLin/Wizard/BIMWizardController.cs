using System;
using System.Collections.Generic;
using GALVENO;
using GALVENO.Services.Common;
using SyneLin.Controls;
using SyneLin.OpenModel.Message;
using PrideZa.Diagnostics;

namespace SyneLin.Wizard
{
    /// <summary>
    /// Runs a BIM import wizard over its data: makes the open model (IOM) through the CreateIOM
    /// delegate, turns it into the structural model, shows the pages in a wizard window or runs
    /// without one (RunWizard) and ends it (FinishWizard).
    /// </summary>
    public class BIMWizardController : IWizardController
    {
        protected readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("BIMWizardController");

        protected BIMWizardVM myData;

        protected IDEAStructureType structureType;

        protected IStructModelGenerator modelGenerator;

        protected Dictionary<string, IWizardPage> myPages = new Dictionary<string, IWizardPage>();

        protected object myPageLayout;

        public BIMWizardController(BIMWizardVM data, IDEAStructureType structureType, IStructModelGenerator modelGenerator = null, BIMWizardVM.CreateIOM myCreateIOM = null)
        {
            this.myData = data;
            this.structureType = structureType;
            this.modelGenerator = modelGenerator;
            if (myCreateIOM != null)
            {
                this.myData.myCreateIOM = myCreateIOM;
            }
        }

        public IWizardPage ActPage { get; set; }

        public string Title { get; set; } = string.Empty;

        /// <summary>
        /// The wizard is finished; its data holds the structural model.
        /// </summary>
        public bool Finished { get; private set; }

        /// <summary>
        /// Raised when the shown page changes, with the page left and the page shown.
        /// </summary>
        public event Action<IWizardPage, IWizardPage> PageChanged;

        /// <summary>
        /// The page of an id, made once and kept; the callback gets null for an id without a page.
        /// </summary>
        public virtual void GetPage(string id, Action<IWizardPage> callback)
        {
            IWizardPage page;
            if (this.myPages.TryGetValue(id, out page))
            {
                this.OnChangePage(this.ActPage, page);
                this.ActPage = page;
                callback(page);
                return;
            }
            callback(null);
        }

        /// <summary>
        /// The pages come in the order they were added; an empty id is the start.
        /// </summary>
        public virtual void NextPage(string actualId, Action<IWizardPage> callback)
        {
            List<string> ids = new List<string>(this.myPages.Keys);
            int index = string.IsNullOrEmpty(actualId) ? 0 : ids.IndexOf(actualId) + 1;
            if (index <= 0 && !string.IsNullOrEmpty(actualId) || index >= ids.Count)
            {
                callback(null);
                return;
            }
            this.GetPage(ids[index], callback);
        }

        public virtual void BackPage(string actualId, Action<IWizardPage> callback)
        {
            List<string> ids = new List<string>(this.myPages.Keys);
            int index = ids.IndexOf(actualId) - 1;
            if (index < 0)
            {
                callback(null);
                return;
            }
            this.GetPage(ids[index], callback);
        }

        public virtual bool Finish()
        {
            return this.FinishWizard();
        }

        protected virtual void OnChangePage(IWizardPage oldPage, IWizardPage newPage)
        {
            this.PageChanged?.Invoke(oldPage, newPage);
        }

        /// <summary>
        /// Makes the IOM through the data's CreateIOM (when it has one) and the structural model
        /// from it; true when the data holds a structural model.
        /// </summary>
        public bool CreateStructuralModel(IDEAProgress progress)
        {
            if (this.myData.myCreateIOM != null)
            {
                this.myData.myCreateIOM(this.myData.IIOMSettings, progress);
                if (!this.myData.IIOMSettings.CreatedSuccessfully)
                {
                    this.ideaLogger.LogInformation("IOM was not created");
                    return false;
                }
            }
            return this.myData.CreateServiceInputParam(progress);
        }

        /// <summary>
        /// Ends the wizard: true when its data holds a structural model.
        /// </summary>
        public bool FinishWizard()
        {
            this.Finished = this.myData.Base.resultStructure != null;
            if (this.Finished)
            {
                this.myData.Base.Refresh();
            }
            return this.Finished;
        }

        public SyneLin.Controls.Wizard CreateWizardWindow(IntPtr owner, Action<WizardArgs> onClose)
        {
            return new SyneLin.Controls.Wizard(this, owner, onClose);
        }

        /// <summary>
        /// Runs the wizard without a window: the structural model is made and the wizard ended,
        /// the result going to the workbench's project file.
        /// </summary>
        public bool RunWizard(BIMWizardWorkbench workbench, IDEAProgress progress)
        {
            this.myData.IsInteractive = false;
            if (!this.CreateStructuralModel(progress))
            {
                return false;
            }
            this.myData.LoadMembers();
            if (!this.FinishWizard())
            {
                return false;
            }
            if (this.myData.IdeaProject != null && !string.IsNullOrEmpty(workbench.NewProjectFileName))
            {
                this.myData.IdeaProject.SaveAs(workbench.NewProjectFileName);
            }
            return true;
        }
    }
}
