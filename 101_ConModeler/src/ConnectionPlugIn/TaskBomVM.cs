/*
 * Manages a bill-of-materials report shown in a report control, and exposes report setup data to
 * bindings. TaskBomVM holds a DalReportVM instance named "ConnBOM". Reading Url builds the report
 * from bomReportSetup when none exists. Lifecycle calls and data or unit changes either delete the
 * report or mark it stale through bChangedReportData, which CanAction uses to choose between
 * print/save and refresh. ReportSetupWr and BOMReportSetupVM pass their settings through to a
 * ReportSetupData and raise change notifications.
 */
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.View;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase.ReportPugIn;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Unity;
using MainReportControl = DRDModeler.DRDPlugIn.MainReportControl;
using ReportStatusData = DRDModeler.DRDPlugIn.ReportStatusData;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Wraps one ReportSetupData for binding. Most properties read and write myValue directly and
  /// call ChangedOn with their own name, while the Is* flags are plain properties that are not
  /// stored in the data.
  /// </summary>
  public class ReportSetupWr : DiWrapper<ReportSetupData>
  {
    /// <summary>
    /// Combines the Bom and BomDrawing flags of the data into one three-way choice.
    /// </summary>
    public enum eBOM
    {
      Disabled,
      Table,
      TableAndDrawing
    }
    [InjectionConstructor]
    public ReportSetupWr(IUnityContainer unity) : base(unity)
    {
    }

    public bool IsMainReport { get; set; }

    public bool IsDetailed { get; set; }

    public bool IsDetailedAndBuckling { get; set; }

    public bool IsDetailedAndStiffness { get; set; }

    public bool IsBOMReport { get; set; }

    public bool ProjData
    {
      get { return myValue.ProjData; }
      set { myValue.ProjData = value; ChangedOn(nameof(ProjData)); }
    }

    public bool CodeSetup
    {
      get { return myValue.CodeSetup; }
      set { myValue.CodeSetup = value; ChangedOn(nameof(CodeSetup)); }
    }

    public bool Materials
    {
      get { return myValue.Materials; }
      set { myValue.Materials = value; ChangedOn(nameof(Materials)); }
    }

    public bool ConnData
    {
      get { return myValue.ConnData; }
      set { myValue.ConnData = value; ChangedOn(nameof(ConnData)); }
    }

    public bool Geometry
    {
      get { return myValue.Geometry; }
      set { myValue.Geometry = value; ChangedOn(nameof(Geometry)); }
    }

    public bool GTable
    {
      get { return myValue.GTable; }
      set { myValue.GTable = value; ChangedOn(nameof(GTable)); }
    }

    public bool GPictureAxo
    {
      get { return myValue.GPictureAxo; }
      set { myValue.GPictureAxo = value; ChangedOn(nameof(GPictureAxo)); }
    }

    public bool GPictureXY
    {
      get { return myValue.GPictureXY; }
      set { myValue.GPictureXY = value; ChangedOn(nameof(GPictureXY)); }
    }

    public bool GPictureXZ
    {
      get { return myValue.GPictureXZ; }
      set { myValue.GPictureXZ = value; ChangedOn(nameof(GPictureXZ)); }
    }

    public bool GPictureYZ
    {
      get { return myValue.GPictureYZ; }
      set { myValue.GPictureYZ = value; ChangedOn(nameof(GPictureYZ)); }
    }

    public bool GPictureWB
    {
      get { return myValue.GPictureWB; }
      set { myValue.GPictureWB = value; ChangedOn(nameof(GPictureWB)); }
    }

    public bool Css
    {
      get { return myValue.Css; }
      set { myValue.Css = value; ChangedOn(nameof(Css)); }
    }

    public bool CssList
    {
      get { return myValue.CssList; }
      set { myValue.CssList = value; ChangedOn(nameof(CssList)); }
    }
    
    public bool CssList2
    {
      get { return myValue.CssList2; }
      set { myValue.CssList2 = value; ChangedOn(nameof(CssList2)); }
    }

    public bool ClipBox
    {
      get { return myValue.ClipBox; }
      set { myValue.ClipBox = value; ChangedOn(nameof(ClipBox)); }
    }

    public bool Bolts
    {
      get { return myValue.Bolts; }
      set { myValue.Bolts = value; ChangedOn(nameof(Bolts)); }
    }

    public bool Loads
    {
      get { return myValue.Loads; }
      set { myValue.Loads = value; ChangedOn(nameof(Loads)); }
    }

    public bool ResPlates
    {
      get { return myValue.ResPlates; }
      set { myValue.ResPlates = value; ChangedOn(nameof(ResPlates)); }
    }

    public bool Results
    {
      get { return myValue.Results; }
      set { myValue.Results = value; ChangedOn(nameof(Results)); }
    }

    public bool ResPTable
    {
      get { return myValue.ResPTable; }
      set { myValue.ResPTable = value; ChangedOn(nameof(ResPTable)); }
    }

    public bool ResPDrawingSCh
    {
      get { return myValue.ResPDrawingSCh; }
      set { myValue.ResPDrawingSCh = value; ChangedOn(nameof(ResPDrawingSCh)); }
    }

    public bool ResPDrawingEqS
    {
      get { return myValue.ResPDrawingEqS; }
      set { myValue.ResPDrawingEqS = value; ChangedOn(nameof(ResPDrawingEqS)); }
    }

    public bool ResPDrawingOverallCheck
    {
      get { return myValue.ResPDrawingOverallCheck; }
      set { myValue.ResPDrawingOverallCheck = value; ChangedOn(nameof(ResPDrawingOverallCheck)); }
    }

    public bool ResBolts
    {
      get { return myValue.ResBolts; }
      set { myValue.ResBolts = value; ChangedOn(nameof(ResBolts)); }
    }

    public bool ResBTable
    {
      get { return myValue.ResBTable; }
      set { myValue.ResBTable = value; ChangedOn(nameof(ResBTable)); }
    }

    public bool ResBDrawing
    {
      get { return myValue.ResBDrawing; }
      set { myValue.ResBDrawing = value; ChangedOn(nameof(ResBDrawing)); }
    }

    public bool ResWelds
    {
      get { return myValue.ResWelds; }
      set { myValue.ResWelds = value; ChangedOn(nameof(ResWelds)); }
    }

    public bool ResWTable
    {
      get { return myValue.ResWTable; }
      set { myValue.ResWTable = value; ChangedOn(nameof(ResWTable)); }
    }

    public bool ResWDrawing
    {
      get { return myValue.ResWDrawing; }
      set { myValue.ResWDrawing = value; ChangedOn(nameof(ResWDrawing)); }
    }

    public bool ResConcBlock
    {
      get { return myValue.ResConcBlock; }
      set { myValue.ResConcBlock = value; ChangedOn(nameof(ResConcBlock)); }
    }

    public bool ResCBTable
    {
      get { return myValue.ResCBTable; }
      set { myValue.ResCBTable = value; ChangedOn(nameof(ResCBTable)); }
    }

    public bool ResCBDrawing
    {
      get { return myValue.ResCBDrawing; }
      set { myValue.ResCBDrawing = value; ChangedOn(nameof(ResCBDrawing)); }
    }

    public bool ResContactPlane
    {
      get { return myValue.ResContactPlane; }
      set { myValue.ResContactPlane = value; ChangedOn(nameof(ResContactPlane)); }
    }

    public bool ResBuckling
    {
      get { return myValue.ResBuckling; }
      set { myValue.ResBuckling = value; ChangedOn(nameof(ResBuckling)); }
    }

    public bool ResStiffness
    {
      get { return myValue.ResStiffness; }
      set { myValue.ResStiffness = value; ChangedOn(nameof(ResStiffness)); }
    }

    public eBOM BillOfMaterial
    {
      get
      {
        // Bom off means Disabled whatever the other flags hold. Bom on with BomDrawing off means
        // Table, and both on means TableAndDrawing.
        if (!myValue.Bom) return eBOM.Disabled;
        if (!myValue.BomDrawing) return eBOM.Table;

        return eBOM.TableAndDrawing;
      }
      set
      {
        switch (value)
        {
          // Disabled clears only Bom and leaves BomThumbnail and BomDrawing as they were. The
          // getter still reports Disabled because it checks Bom first.
          case eBOM.Disabled: myValue.Bom = false; break;
          case eBOM.Table:
            myValue.Bom = true;
            myValue.BomThumbnail = true;
            myValue.BomDrawing = false;
            break;

          case eBOM.TableAndDrawing:
            myValue.Bom = true;
            myValue.BomThumbnail = true;
            myValue.BomDrawing = true;
            break;
        }

        ChangedOn(nameof(BillOfMaterial));
      }      
    }

    public bool GGallery
    {
      get { return myValue.GGallery; }
      set { myValue.GGallery = value; ChangedOn(nameof(GGallery)); }
    }

    public bool ResGallery
    {
      get { return myValue.ResGallery; }
      set { myValue.ResGallery = value; ChangedOn(nameof(ResGallery)); }
    }

    public ExplanationTableType ExplanationTableType
    {
      get { return (ExplanationTableType)(myValue.ExplanationTableType); }
      // The stored int 2 turns Explanation off, and any other value turns it on. For example,
      // setting a type whose int is 2 stores 2 and sets Explanation to false.
      set { myValue.ExplanationTableType = (int)(value); myValue.Explanation = myValue.ExplanationTableType == 2 ? false : true; ChangedOn(nameof(ExplanationTableType)); }
    }

    public ReportSetupData.eReportRange ReportRange
    {
      get { return myValue.ReportRange; }
      set { myValue.ReportRange = value; ChangedOn(nameof(ReportRange)); }
    }

    public bool TheoreticalBckg
    {
      get { return myValue.TheoreticalBckg; }
      set { myValue.TheoreticalBckg = value; ChangedOn(nameof(TheoreticalBckg)); }
    }

    public List<SyneLin.WsBasicTypes.Report.ReportParagraph> ParagraphsOrder
    {
      get { return myValue.ParagraphsOrder; }
      set { myValue.ParagraphsOrder = value; ChangedOn(nameof(ParagraphsOrder)); }
    }

    public bool SoftwareInfo
    {
      get { return myValue.SoftwareInfo; }
      set { myValue.SoftwareInfo = value; ChangedOn(nameof(SoftwareInfo)); }
    }

    public ReportSetupData.eFormulas Formulas
    {
      get { return myValue.Formulas; }
      set { myValue.Formulas = value; ChangedOn(nameof(Formulas)); }
    }

    public bool CostEstimation
    {
      get { return myValue.CostEstimation; }
      set { myValue.CostEstimation = value; ChangedOn(nameof(CostEstimation)); }
    }

    #region DiWrapper
    /// <summary>
    /// Every setup reports ID 1 and SetID ignores ids, so the wrapper treats its data as a single
    /// record.
    /// </summary>
    public override int GetID(ReportSetupData from) { return 1; }
    public override void SetID(ReportSetupData to, int id) { }
    public override void Copy(ReportSetupData from, ReportSetupData to)
    {
      ReportSetupData.Copy(from, to);
    }
    #endregion

  }

  /// <summary>
  /// Holds the report type in an isolated client object and reads and writes it through GetProperty
  /// and SetProperty by name.
  /// </summary>
  public class ReportStatusWr : UrClientComplex<ReportStatusData>
  {
    public ReportStatusWr() : base(UrClientType.Isolated)
    {
    }
    public TypeReport TypeReport { get { return GetProperty<TypeReport>(nameof(TypeReport)); } set { SetProperty(nameof(TypeReport), value); } }

  }

  /// <summary>
  /// Binding model for the BOM-only setup. The Is* flags are fixed so that views show the BOM
  /// options, and the three setters write straight into the ReportSetupData passed in, which is the
  /// same object TaskBomVM builds its report from.
  /// </summary>
  public class BOMReportSetupVM : INotifyPropertyChanged
  {
    private ReportSetupData bomSetup;
    public BOMReportSetupVM(ReportSetupData setup)
    {
      this.bomSetup = setup;
    }
    public bool IsBOMReport { get { return true; } }

    public bool IsMainReport { get { return false; } }

    public bool IsDetailed { get { return false; } }

    public bool IsDetailedAndBuckling { get { return false; } }

    public bool IsDetailedAndStiffness { get { return false; } }

    public bool Bom { get { return bomSetup.Bom; } set { bomSetup.Bom = value; OnPropertyChanged(nameof(Bom)); } }
    public bool BomThumbnail { get { return bomSetup.BomThumbnail; } set { bomSetup.BomThumbnail = value; OnPropertyChanged(nameof(BomThumbnail)); } }
    public bool BomDrawing { get { return bomSetup.BomDrawing; } set { bomSetup.BomDrawing = value; OnPropertyChanged(nameof(BomDrawing)); } }

    public event PropertyChangedEventHandler PropertyChanged;
    protected void OnPropertyChanged(string name)
    {
      // Copies the handler first so that a subscriber removed between the check and the call
      // cannot cause a null call.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(name));
      }
    }
  }

  public class TaskBomVM : VMControllerChild<ConnectionEditorVM, ReportStatusWr, IConnectionEditorDAL>
  {
    #region public
    public DalReportVM<ReportSetupData> ReportBOM { get; set; }

    /// <summary>
    /// Field initializers run before this body, so bomReportSetup already exists when bomSetupVM
    /// wraps it. The report VM comes from the container and is named "ConnBOM" before the change
    /// handler is attached.
    /// </summary>
    public TaskBomVM( ConnectionEditorVM owner)
      : base(owner)
    {
      ReportBOM = Container.Resolve<DalReportVM<ReportSetupData>>();
      ReportBOM.Instance = "ConnBOM";

      ReportBOM.PropertyChanged += Report_PropertyChanged;
      bomSetupVM = new BOMReportSetupVM(bomReportSetup);
    }

    /// <summary>
    /// The change handler is attached before TypeReport is assigned, and TypeReport starts as the
    /// only value that Url and Leave map to a report.
    /// </summary>
    protected override ReportStatusWr CreateSetup(IUnityContainer unityContainer, IUrService urService)
    {
      ReportStatusWr status = new ReportStatusWr();
      status.OnChanged += Setup_OnChanged;
      status.TypeReport = TypeReport.BoltedbeamtoColumnConnection;

      return status;
    }

    /// <summary>
    /// Forwards only non-null Url changes, so a report that finishes after Url was read makes
    /// bindings read Url again.
    /// </summary>
    private void Report_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == nameof(DalReportVM<ReportSetupData>.Url) && ((DalReportVM<ReportSetupData>)sender).Url != null)
      {
        OnPropertyChanged(nameof(Url));
      }
    }

    /// <summary>
    /// Any BOM option edit marks the report stale, which turns off print and save and turns on
    /// refresh.
    /// </summary>
    private void BomSetupVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      bChangedReportData = true;
      ActionCommand.RaiseCanExecuteChanged();
    }

    BOMReportSetupVM bomSetupVM;
    ReportSetupData bomReportSetup = ReportSetupData.CreateBOMReportSetup();

    /// <summary>
    /// Reading Url creates the report on demand. Only BoltedbeamtoColumnConnection selects
    /// ReportBOM. If no report exists, CreateReport builds one from bomReportSetup, and its
    /// callback clears the stale flag and refreshes command states. The returned Url may still be
    /// null until creation reports back, in which case Report_PropertyChanged raises Url again.
    /// </summary>
    public Uri Url
    {
      get
      {       
          DalReportVM<ReportSetupData> reportVm = null;

          switch (Setup.TypeReport)
          {
            case TypeReport.BoltedbeamtoColumnConnection:
              reportVm = ReportBOM;
              break;
          }

          if (reportVm.IsCreated == false)
          {
            reportVm.CreateReport(bomReportSetup,
              info =>
              {
                bChangedReportData = false;
                ActionCommand.RaiseCanExecuteChanged();
              }
            );
          }

        return reportVm.Url;
      }
    }

    /// <summary>
    /// A type change re-raises Url so bound views read the getter, which picks and if needed
    /// creates the report for the new type.
    /// </summary>
    private void Setup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
    {
      if (propName == nameof(ReportStatusWr.TypeReport))
      {
        RaiseDetailedSetupView();

        OnPropertyChanged(nameof(Url));
      }
    }

    private void RaiseDetailedSetupView()
    {
      
    }

    /// <summary>
    /// Raising Url here makes the bound report control read the getter, which builds the report if
    /// none exists.
    /// </summary>
    public override void Enter()
    {
      base.Enter();

      OnPropertyChanged(nameof(Url));
    }

    /// <summary>
    /// Deletes a created report on leaving, so the next Enter builds a fresh one.
    /// </summary>
    public override void Leave()
    {
      base.Leave();

      {
        DalReportVM<ReportSetupData> reportVm = null;

        if (Setup.TypeReport == TypeReport.BoltedbeamtoColumnConnection)
          reportVm = ReportBOM;

        if (reportVm.IsCreated == true)
        {
          ReportBOM.DeleteReport();
        }
      }
    }

    /// <summary>
    /// Subscribes to BOM option edits, which CleanVM undoes. It also drops any existing report and
    /// raises Url so that bound views request a rebuilt one.
    /// </summary>
    public override void InitializeVM(bool bStart)
    {
      bomSetupVM.PropertyChanged += BomSetupVM_PropertyChanged;

      {
        DalReportVM<ReportSetupData> reportVm = null;

        if (Setup.TypeReport == TypeReport.BoltedbeamtoColumnConnection)
          reportVm = ReportBOM;

        if (reportVm.IsCreated == true)
        {
          reportVm.DeleteReport();
          OnPropertyChanged(nameof(Url));
        }
      }
    }

    public override void CleanVM()
    {
      bomSetupVM.PropertyChanged -= BomSetupVM_PropertyChanged;
    }

    /// <summary>
    /// A change that contains no ModelInfo records deletes the report outright. A change that
    /// contains some only marks the report stale, so the user must press Refresh to rebuild it.
    /// </summary>
    public override void OnDataChanged(DataChangedEventArg arg)
    {
      var recs = arg.ContainsRec(TypeIdent.ModelInfo.ToString());

      if (recs.IsEmpty)
      {
        ReportBOM.DeleteReport();
        return;
      }

      bChangedReportData = true;
      ActionCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// A units change marks the report stale before the base class handles it.
    /// </summary>
    protected override void OnUnitSetingsChanged(bool obj)
    {      
      bChangedReportData = true;
      ActionCommand.RaiseCanExecuteChanged();
      base.OnUnitSetingsChanged(obj);
    }

    #endregion

    #region Ribbon

    /// <summary>
    /// Both ribbon controls bind to this VM, so their commands reach OnAction and CanAction.
    /// </summary>
    public override void AddRibbonControls(List<Control> controls, TypeRibbon typeRibbon)
    {
      base.AddRibbonControls(controls, typeRibbon);

      controls.Add(new RadReportRibbon() { DataContext = this });
      controls.Add(new BomGroup() { DataContext = this });
    }

    /// <summary>
    /// Returns null, so this task supplies no data control.
    /// </summary>
    public override Control GetDataControl()
    {
      return null;
    }

    /// <summary>
    /// Builds the report control once and reuses it. OnAction's print and save actions do nothing
    /// until this has run.
    /// </summary>
    public override Control GetMainControl()
    {
      if (myReportControl == null)
      {
        myReportControl = new MainReportControl { DataContext = this };
      }

      return myReportControl;
    }

    MainReportControl myReportControl;

    #endregion

    protected override void OnAction(string arg)
    {
      switch (arg)
      {
        case "Print":
          if (myReportControl != null) myReportControl.ShowPrintDialog();
          break;
        case "PrintPreview":
          if (myReportControl != null) myReportControl.ShowPrintPreviewDialog();
          break;
        case "SaveAs":
          if (myReportControl != null) myReportControl.ShowSaveAsDialog();
          break;
        // Refresh deletes the report and, once deletion calls back, raises Url so the getter
        // creates a new one. That creation then clears the stale flag.
        case "Refresh":
          ReportBOM?.DeleteReport(() =>
          {
            OnPropertyChanged(nameof(Url));
          });
          break;
      }
    }

    /// <summary>
    /// Print, PrintPreview and SaveAs are enabled only while the report is current, Refresh only
    /// while it is stale, and unknown actions never. For example, a ModelInfo change sets the flag,
    /// which disables Print and enables Refresh until a rebuild clears it.
    /// </summary>
    protected override bool CanAction(string arg)
    {
      switch (arg)
      {
        case "Print":
        case "PrintPreview":
        case "SaveAs":
          return !bChangedReportData;
        case "Refresh":
          return bChangedReportData;
      }

      return false;
    }

    /// <summary>
    /// True when the shown report no longer matches the data. Edits, data changes and unit changes
    /// set it, and only the CreateReport callback clears it.
    /// </summary>
    private bool bChangedReportData = false;
  }
}
