namespace SyneLin.WsBase.ReportPlugIn
{
    using System;
    using System.Collections.Generic;
    using Common;
    using Common.PlugIn;
    using Unity;

    /// <summary>
    /// The program's report plug-in: its tasks are the report types (<see cref="ReportTaskID"/>),
    /// its view model V makes and shows the report of the providers it is given. The providers
    /// and what the licence allows are handed on to the view model as they are set. Entering a
    /// task makes the report anew while <see cref="CanEnterRegenerate"/> says the data changed.
    /// </summary>
    public class ReportPlugIn<V> : PlugInControllerSingle<V>, IReportPlugIn where V : ReportEditorVM
    {
        private IList<IReportProvider> myListProviders = new List<IReportProvider>();
        private bool myIsEnabledExport;
        private bool myDisabledExportbyStudent;
        private bool myIsEnabled = true;

        public ReportPlugIn(IUnityContainer parent) : base(parent)
        {
            bStartUndo = false;
            CanEnterRegenerate = true;
        }

        protected override void InitializeHeaderTasks()
        {
            foreach (ReportTaskID task in Enum.GetValues(typeof(ReportTaskID)))
                myTasks.Add(new PlugInTaskBase { ID = task.ToString() });
        }

        public IList<IReportProvider> ListProviders
        {
            get { return myListProviders; }
            set
            {
                myListProviders = value;
                if (myVMController != null)
                    myVMController.ListProviders = value;
            }
        }

        /// <summary>The same as <see cref="ListProviders"/>.</summary>
        public IList<IReportProvider> ReportProviders
        {
            get { return ListProviders; }
            set { ListProviders = value; }
        }

        public bool IsEnabledExport
        {
            get { return myIsEnabledExport; }
            set
            {
                myIsEnabledExport = value;
                if (myVMController != null)
                    myVMController.IsEnabledExport = value;
            }
        }

        public bool DisabledExportbyStudent
        {
            get { return myDisabledExportbyStudent; }
            set
            {
                myDisabledExportbyStudent = value;
                if (myVMController != null)
                    myVMController.DisabledExportByStudent = value;
            }
        }

        /// <summary>The same as <see cref="IsEnabledExport"/>.</summary>
        public bool IsLicensed
        {
            get { return IsEnabledExport; }
            set { IsEnabledExport = value; }
        }

        /// <summary>The same as <see cref="DisabledExportbyStudent"/>.</summary>
        public bool IsDemo
        {
            get { return DisabledExportbyStudent; }
            set { DisabledExportbyStudent = value; }
        }

        public bool IsEnabled
        {
            get { return myIsEnabled; }
            set
            {
                myIsEnabled = value;
                if (myVMController != null)
                    myVMController.IsEnabled = value;
            }
        }

        public bool CanEnterRegenerate { get; set; }

        public void RefreshUI()
        {
            myVMController?.RefreshUI();
        }

        protected override void InitializeVMController(V controller)
        {
            base.InitializeVMController(controller);
            controller.ListProviders = myListProviders;
            controller.IsEnabledExport = myIsEnabledExport;
            controller.DisabledExportByStudent = myDisabledExportbyStudent;
            controller.IsEnabled = myIsEnabled;
        }

        protected override void EnterPlugIn(bool first, IPlugInTask newTask, Action<bool> callback)
        {
            base.EnterPlugIn(first, newTask, entered =>
            {
                if (entered && newTask != null && CanEnterRegenerate)
                {
                    CanEnterRegenerate = false;
                    myVMController.RefreshReports();
                }
                callback?.Invoke(entered);
            });
        }
    }
}
