/*
 * Runs the bill-of-materials task of the editor. The constructor resolves a report view model
 * named "BillOfMaterials", and the class supplies the ribbon, data and main controls and routes
 * ribbon actions to export, DXF export and browse on the report control. The report setup is reset
 * when the task is initialised or left while the report is valid, and when a units change arrives.
 * The Url getter starts a reload when the report is not valid. bChangedReportData marks the report
 * as stale after data or unit changes, and while it is set every action except Show is disabled
 * until the reload callback clears it.
 */
using DRDModeler.ModelObject;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Common.PlugIn;
using SyneLin.OpenModel.DetailProperty;
using SyneLin.PlugIn.Framework;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Unity;
using DRDModeler.DRDPlugIn.Drawing;
using DRDModeler.MathGraph;
using CI.GraphicModel;
using CI.Geometry2D;
using DRDModeler.DRDPlugIn._00_Main.Commands;
using SyneLin.Controls;
using System.Windows;
using DRDModeler.DRDPlugIn._03_Bomview;
using CI.CommonUI;
using SyneLin.LibraryDxf;
using SyneLin.Controls.PropertyGrid;
using SyneLin.Common.PropertyGrid;
using SyneLin.OpenModel.Drawing;
using SyneLin.DRDesign;
using System.ComponentModel;
using CI.BasicTypes;

namespace DRDModeler.DRDPlugIn
{
    public class TaskBillOfMaterialVM : VMControllerChild<DRDEditorVM, BOMSetupWr, IDRDEditorDAL>
    {
        /// <summary>
        /// Created lazily by GetDataControl and reused afterwards; while it is null, the export,
        /// DXF export and browse actions do nothing.
        /// </summary>
        MainReportControl myReportControl;
        /// <summary>
        /// True after model data or unit settings change and until the reload callback in Url runs;
        /// CanAction uses it to disable every action except Show.
        /// </summary>
        bool bChangedReportData;
        /// <summary>
        /// The same setup instance is passed to every ReloadSetup call.
        /// </summary>
        ReportSetupData bomReportSetup = new ReportSetupData();

        public TaskBillOfMaterialVM(DRDEditorVM owner)
           : base(owner)
        {
            // The PropertyChanged subscription made here is removed in OnDispose, so the two must
            // stay paired.
            this.ReportBOM = UnityContainer.Resolve<DalReportVM<ReportSetupData>>();
            this.ReportBOM.ReportName = "BillOfMaterials";
            this.ReportBOM.PropertyChanged += Report_PropertyChanged;
        }

        public DalReportVM<ReportSetupData> ReportBOM { get; set; }

        /// <summary>
        /// Subscribes to the new setup's change event; OnDispose removes the same handler from
        /// Setup.
        /// </summary>
        protected override BOMSetupWr CreateSetup(IUnityContainer unityContainer, IUrService urService)
        {
            var result = new BOMSetupWr();
            result.SetupOnChanged += Setup_OnChanged;
            return result;
        }

        private void Report_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A "Changed" notification is forwarded to the application only while the sender has
            // no Url, and is ignored otherwise; the sender must be a DalReportVM<ReportSetupData>
            // or the cast throws.
            if (e.PropertyName == "Changed")
            {
                if (null == ((DalReportVM<ReportSetupData>)sender).Url)
                {
                    // ok .. a report is dirty
                    base.OnApplicationNotification("Changed");
                }
            }
        }

        public Uri Url
        {
            get
            {
                // An invalid report starts a reload with bomReportSetup, and its callback clears
                // the stale flag and asks the owner to recalculate; the Url returned is read right
                // after the reload is started.
                if (!this.ReportBOM.IsValid)
                {
                    this.ReportBOM.ReloadSetup(bomReportSetup, (i) => 
                    {
                        bChangedReportData = false;
                        Owner.OnRecalculate(); 
                    });
                }
                return ReportBOM.Url;
            }
        }

        private void Setup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
        {
        }

        public override void Enter()
        {
            // The base enter logic runs before the "Changed" notification is raised.
            this.OnEnter();
            OnApplicationNotification("Changed");
        }

        public override void Leave()
        {
            CleanVM();
            // The setup is reset only when the report is currently valid.
            if (this.ReportBOM.IsValid)
            {
                this.ReportBOM.Setup = null;
            }
        }

        public override void InitializeVM(bool bStart)
        {
            DalReportVM<ReportSetupData> report = null;
            report = ReportBOM;
            if (report.IsValid)
            {
                report.Setup = null;
                OnApplicationNotification("Changed");
            }
        }

        public override void CleanVM()
        {
        }

        public override void OnDataChanged(DataChangedEventArg arg)
        {
            // A "Units" record only resets the report setup; any other change marks the report
            // stale and asks the owner to recalculate without touching the setup.
            DataChangedEventArg.Rec rec = arg.GetFirstRecord("Units");
            if (rec != null)
            {
                this.ReportBOM.Setup = null;
            }
            else
            {
                bChangedReportData = true;
                Owner.OnRecalculate();
            }
        }

        protected override void OnUnitSetingsChanged(bool obj)
        {
            // recalculate 
            bChangedReportData = true;
            // Here the report Document, not its Setup, is cleared before recalculation, and the
            // base handler runs last.
            this.ReportBOM.Document = null;
            Owner.OnRecalculate();
            base.OnUnitSetingsChanged(obj);
        }

        public override void AddRibbonControls(List<System.Windows.Controls.Control> controls, SyneLin.PlugIn.Framework.TypeRibbon typeRibbon)
        {
            // Controls are added in a fixed order: the base ribbon controls, then the view
            // settings group bound to ViewSettings, then the DXF group bound to this view model.
            this.OnCreateRibbonControls(controls, typeRibbon);

            controls.Add(new ViewSettingGroup() { DataContext = this.ViewSettings });

            controls.Add(new DxfGroup() { DataContext = this });
        }

        public override System.Windows.Controls.Control GetDataControl()
        {
            // The report control is created on the first call and the cached instance is returned
            // on every later call.
            return myReportControl ?? (myReportControl = new MainReportControl() { DataContext = this });
        }

        public override System.Windows.Controls.Control GetMainControl()
        {
            // A new editor control is requested from StubService on every call.
            return StubService.CreateEditorControl(this.ViewSettings);
        }

        public override void SceneProvider(Action<CI.SceneDrw2D.Scene2D> callback)
        {
            StubService.CreateSceneProvider(myService, this.Setup.Data, this.ViewSettings.Setup.MyQueue, callback);
        }

        /// <summary>
        /// Triggered BEFORE regenerating a scene.
        /// Used for updating encapsulated DAL objects.
        /// Use carefully, this function is called a lot.
        /// </summary>
        public override void OnSceneRegenerate()
        {
            // Runs on each regeneration and pushes the editor control's calculated results, the
            // setup data and the view settings queue into myService.
            myService.Update(StubService.CreateEditorControl(this.ViewSettings).MyCalculatedResults, this.Setup.Data, this.ViewSettings.Setup.MyQueue);
        }

        protected override void OnAction(string arg)
        {
            // Arguments are matched against string constants; Show always runs, while the three
            // file actions run only once the report control exists.
            if (TypeAttribute.Show == arg)
            {
                this.OnShow();
            }
            else if (TypeFormat.Exp == arg)
            {
                if (null != myReportControl)
                {
                    XmlType.Export(myReportControl);
                }
            }

            else if (TypeAction.Exportdxf == arg)
            {
                if (null != myReportControl)
                {
                    XmlType.ExportDxf(myReportControl);
                }
            }

            else if (TypeAction.Browse == arg)
            {
                if (null != myReportControl)
                {
                    XmlType.BrowseFile(myReportControl);
                }
            }

        }

        protected override bool CanAction(string arg)
        {
            // Every recognised action except Show is enabled only while the report is not stale,
            // and any unrecognised action returns false.
            if (TypeFormat.Exp == arg)
            {
                return !bChangedReportData;
            }
            else if (TypeAttribute.Show == arg)
            {
                return true;
            }

            else if (TypeAction.Exportdxf == arg)
            {
                return !bChangedReportData;
            }

            else if (TypeAction.Browse == arg)
            {
                return !bChangedReportData;
            }
            else if (TypeAction.Copyreport == arg)
            {
                return !bChangedReportData;
            }
            return false;
        }

        protected override void OnDispose()
        {
            // Detaches the handlers attached in the constructor and in CreateSetup.
            this.ReportBOM.PropertyChanged -= Report_PropertyChanged;
            this.Setup.SetupOnChanged -= Setup_OnChanged;
        }
    }
}
