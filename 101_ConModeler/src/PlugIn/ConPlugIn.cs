using ConModeler.Data;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;

namespace ConModeler.PlugIn
{
    /// <summary>
    /// Plug-in controller of the connection project editor (<see cref="ConEditorVM"/>): it takes the
    /// project data, supplies the project's reports, holds the connection plug-in that edits the
    /// actual connection and relays the editor's event that this plug-in is enabled.
    /// </summary>
    public class ConPlugIn : PlugInControllerSingle<ConEditorVM>, IMainPlugIn<ConDataContract>, IReportProvider
    {
        public ConPlugIn(IUnityContainer parent) : base(parent)
        {
            // The plug-in's container is a child of the program's, so its service calls go
            // through the program's pipe.
            bStartUndo = false;
        }

        /// <summary>The project's data access is registered with the data, so the editor resolves this one.</summary>
        void IMainPlugIn<ConDataContract>.InitializeData(ConDataContract data)
        {
            ConEditorDAL dal = myContainer.Resolve<ConEditorDAL>();
            dal.Data = data;
            myContainer.RegisterInstance<IConEditorDAL>(dal);
        }

        /// <summary>A null task ID selects the project data; any other must name a TaskID.</summary>
        void IMainPlugIn<ConDataContract>.SetDefaultTask(string taskID)
        {
            TaskID task = taskID == null ? TaskID.ProjectData : (TaskID)Enum.Parse(typeof(TaskID), taskID);
            DefaultTask = myTasks.FirstOrDefault(o => o.ID == task.ToString());
        }

        protected override void OnDispose()
        {
            if (myVMController != null)
                myVMController.OnGcssEnable -= MyVMController_OnGcssEnable;
            base.OnDispose();
        }

        protected override void InitializeHeaderTasks()
        {
            foreach (TaskID task in new[] { TaskID.ProjectData, TaskID.Materials, TaskID.CrossSection, TaskID.BoltAssembly, TaskID.Connection })
            {
                myTasks.Add(new PlugInTaskBase { ID = task.ToString() });
            }
        }

        public override void GetReportSetupControl(TypeReport type, Action<System.Windows.Controls.Control> callback)
        {
            callback(myVMController.GetReportSetupControl(type));
        }

        public override bool? IsReport => true;

        public override bool AddInBriefOnPageReport()
        {
            return true;
        }

        public override Task<DocumentIdentifierData> CreateReport(System.Globalization.CultureInfo culture, TypeReport type, IEnumerable<ModelItemIdentifier> items)
        {
            return myVMController.GetReportTask(culture, type);
        }

        public ConEditorVM MainVM => myVMController;

        /// <summary>The connection plug-in that edits the editor's actual connection.</summary>
        public IPlugIn ConnectionPlugIn
        {
            get { return myVMController?.ConnectionPlugIn; }
            set
            {
                if (myVMController != null)
                    myVMController.ConnectionPlugIn = value;
            }
        }

        public bool IsNewProject { get; set; }

        /// <summary>Raised with true once the actual connection is handed to the connection plug-in, with false when there is none.</summary>
        public event Action<bool> OnConnEnable;

        protected override void InitializeVMController(ConEditorVM controller)
        {
            base.InitializeVMController(controller);
            controller.OnGcssEnable += MyVMController_OnGcssEnable;
        }

        private void MyVMController_OnGcssEnable(bool enable)
        {
            OnConnEnable?.Invoke(enable);
        }

        /// <summary>The editor's idle pass runs now (before a batch command makes its report).</summary>
        public void RaiseOnIdle()
        {
            myVMController?.OnIdle();
        }

        /// <summary>The tasks are read anew (which of them can be entered follows the data) and the ribbon shows them.</summary>
        public void RefreshUI()
        {
            if (myActualTask == null)
                return;
            RefreshTasks();
        }
    }
}
