/*
 * Drives the main modeler plug-in. It gives its container a private web-service pipe, registers
 * the data-access object for the supplied contract, declares five model tasks with their
 * persistence attributes, and serves report requests through the view model. It also relays the
 * view model's DRD-item enable notifications to its own event, subscribing when the view model is
 * initialized and unsubscribing on dispose. IMainEditorDAL is registered only in InitializeData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using Unity;
using SyneLin.CheckInput.Data;
using System.Threading.Tasks;
using DRDModeler.Data;

namespace DRDModeler.PlugIn
{
  public class MainPlugIn : SyneLin.Common.PlugIn.PlugInControllerSingle<MainEditorVM>, IMainPlugIn<MainDataContract>, SyneLin.Common.IReportProvider
  {

    #region Constructor
    public MainPlugIn(IUnityContainer parent) : base(parent)
    {
      #region Own WsPipe
      // When the parent container offers a pipe, a new WsPipe is built from its settings and
      // registered in this plug-in's own container, so objects resolved here, such as
      // MainEditorDAL, get that pipe. Without a parent pipe nothing is registered.
      if (parent.IsRegistered<IWsPipe>())
      {
        IWsPipe pipe = parent.Resolve<IWsPipe>();
        pipe = new WsBase.WsPipe(pipe.Settings, true, true, false, myContainer);
        IUnityContainer child = myContainer.RegisterInstance<IWsPipe>(pipe);
      }
      #endregion

      bStartUndo = false;
      StressPlugInOutput = false;
    }
    #endregion

    #region IMainPlugIn<MainDataContract> Members

    void IMainPlugIn<MainDataContract>.InitializeData(MainDataContract data)
    {
      // Unity builds the DAL with the container's pipe; the contract is then set through Data and
      // this same instance is registered, so every later IMainEditorDAL resolution shares it.
      MainEditorDAL dal = myContainer.Resolve<MainEditorDAL>();
      dal.Data = data;
      IUnityContainer uc = myContainer.RegisterInstance<IMainEditorDAL>(dal);
    }

    void IMainPlugIn<MainDataContract>.SetDefaultTask(string taskID)
    {
      // A null ID selects TaskID.All. A name not defined in TaskID makes Enum.Parse throw, and a
      // parsed value that matches no header task leaves DefaultTask null.
      TaskID task = TaskID.All;
      if (taskID != null)
        task = (TaskID)Enum.Parse(typeof(TaskID), taskID);

      DefaultTask = myTasks.FirstOrDefault(o => CommandHelper.GetIDString(o) == task.ToString());
    }

    #endregion

    #region PlugInControllerBase Members

    protected override void OnDispose()
    {
      // Removes the relay added in InitializeVMController, so the view model no longer holds a
      // reference to this plug-in through it.
      if (myVMController != null)
        myVMController.OnDRDItemEnable -= new Action<bool>(myVMController_OnDRDItemEnable);
      base.OnDispose();
    }

    #endregion

    #region IPlugInController Members

    protected override void InitializeHeaderTasks()
    {
      // Each task uses its command ID as the operational mode and its TaskID as the persistence
      // event; only Load also gets the write persistence type. The order of the adds is the order
      // of the tasks in myTasks.
      myTasks.Add(
           PlugInTaskBase.CreateModelTask(CommandHelper.GetCommandID(TaskID.Geometry))
          .AddAttribute(PlugInTaskBase.cOperationalMode, CommandHelper.GetCommandID(TaskID.Geometry))
          .AddAttribute(PlugInTaskBase.cPersistenceEvent, TaskID.Geometry)
        );
      myTasks.Add(
        PlugInTaskBase.CreateModelTask(CommandHelper.GetCommandID(TaskID.Load))
        .AddAttribute(PlugInTaskBase.cOperationalMode, CommandHelper.GetCommandID(TaskID.Load))
        .AddAttribute(PlugInTaskBase.cPersistenceEvent, TaskID.Load)
        .AddAttribute(PlugInTaskBase.cPersistenceType, SyneLin.PlugIn.Framework.Persistence.TypeWrite)
        );
      myTasks.Add(
        PlugInTaskBase.CreateModelTask(CommandHelper.GetCommandID(TaskID.Reinforcement))
        .AddAttribute(PlugInTaskBase.cOperationalMode, CommandHelper.GetCommandID(TaskID.Reinforcement))
        .AddAttribute(PlugInTaskBase.cPersistenceEvent, TaskID.Reinforcement)
      );
      myTasks.Add(
        PlugInTaskBase.CreateModelTask(CommandHelper.GetCommandID(TaskID.ChekingAndResults))
        .AddAttribute(PlugInTaskBase.cOperationalMode, CommandHelper.GetCommandID(TaskID.ChekingAndResults))
        .AddAttribute(PlugInTaskBase.cPersistenceEvent, TaskID.ChekingAndResults)
        );
      myTasks.Add(
        PlugInTaskBase.CreateModelTask(CommandHelper.GetCommandID(TaskID.Export))
        .AddAttribute(PlugInTaskBase.cOperationalMode, CommandHelper.GetCommandID(TaskID.Export))
        .AddAttribute(PlugInTaskBase.cPersistenceEvent, TaskID.Export)
      );
    }

    public override void GetReportSetupControl(TypeReport type, Action<System.Windows.Controls.Control> callback)
    {
      // The control is created and passed to the callback synchronously, so myVMController must
      // already be set.
      callback(myVMController.GenerateReportCtrl(type));
    }

    public override bool? IsReport { get { return true; } }


    public override bool AddInBriefOnPageReport()
    {
      return true;
    }

    public override Task<DocumentIdentifierData> CreateReport(System.Globalization.CultureInfo culture,TypeReport type, IEnumerable<ModelItemIdentifier> items)
    {
      return myVMController.CreateReport(culture,type);
    }

    #endregion

    public SyneLin.Common.PlugIn.IPlugIn DRDesignPlugIn
    {
      get { return myVMController.DRDesignPlugIn; }
      set { myVMController.DRDesignPlugIn = value; }
    }

    public bool IsNewProject { get; set; }

    /// <summary>
    /// Custom accessors keep the handlers in mDRD_OnEnable. Both add branches leave the new handler
    /// in the chain, and removal is skipped while no handler is attached.
    /// </summary>
    public event Action<bool> OnDRDItemEnable
    {
      add
      {
        if (mDRD_OnEnable != null)
          mDRD_OnEnable += value;
        else
          mDRD_OnEnable = value;
      }
      remove
      {
        if (mDRD_OnEnable != null)
          mDRD_OnEnable -= value;
      }
    }
    Action<bool> mDRD_OnEnable;

    public MainEditorVM MainVM { get { return myVMController; } }

    protected override void InitializeVMController(MainEditorVM myVMController)
    {
      base.InitializeVMController(myVMController);

      myVMController.OnDRDItemEnable += new Action<bool>(myVMController_OnDRDItemEnable);
    }

    /// <summary>
    /// Forwards the view model's notification to this plug-in's subscribers; with none attached it
    /// does nothing.
    /// </summary>
    void myVMController_OnDRDItemEnable(bool obj)
    {
      if (mDRD_OnEnable != null)
        mDRD_OnEnable(obj);
    }

    void RaiseGcssEnable(bool b)
    {
      if (mDRD_OnEnable != null)
        mDRD_OnEnable(b);
    }

    public void RefreshUI()
    {
      // Without an active task there is no page to refresh. Otherwise the page whose guid equals
      // the active task's Guid is refreshed, and a missing page or Page is skipped silently.
      if (myActualTask == null)
        return;
      var page = myVMController.PageProvider.Pages.FirstOrDefault(o => o.guid == myActualTask.Guid);
      if (page != null && page.Page != null)
        page.Page.Refresh();
    }
  }
}
