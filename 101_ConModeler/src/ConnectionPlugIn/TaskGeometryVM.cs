/*
 * Geometry task of the connection editor, handling beam commands and forwarding changes to the
 * other tasks. It reuses the owner's beam list and controls, turns ribbon actions into calls on
 * the owner's wrapper, and reacts to data changes: a beam change refreshes commands and load
 * effects, and a cross-section change closes every beam's property item. CanAction and OnAction
 * must agree, because actions needing a current beam are only enabled when one is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Unity;
using Prism.Commands;

using SyneLin.WsLib;
using SyneLin.Common.PlugIn;
using SyneLin.Controls;
using SyneLin.WsBase;
using SyneLin.Common;

using System.Windows;
using System.Windows.Controls;

namespace ConModeler.ConnectionPlugIn
{
  public class TaskGeometryVM : VMControllerChild<ConnectionEditorVM, GeometrySetupDataWr, IConnectionEditorDAL>
  {
    public TaskGeometryVM(ConnectionEditorVM owner) : base(owner)
    {
    }

    public DiViewModelList<BeamVM> Beams { get { return myOwner.Beams; } }

    protected override GeometrySetupDataWr CreateSetup(IUnityContainer unityContainer, IUrService urService)
    {
      GeometrySetupDataWr ret = new GeometrySetupDataWr();
      urService.RegistreClient(ret);
      ret.OnChanged += Setup_OnChanged;
      return ret;
    }

    void Setup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
    {
    }

    public override void InitializeVM(bool bStart)
    {

    }

    public override void CleanVM()
    {

    }

      public override void OnDataChanged(DataChangedEventArg arg)
      {
          DataChangedEventArg.Rec r = arg.ContainsRec("cnBeam");
          if (!r.IsEmpty)
          {
              ActionCommand.RaiseCanExecuteChanged();
              (Owner.ChildTasks[TaskIdent.Loads] as TaskLoadsVM).UpdateLoadEfects();
          }

          // Closing the items makes each beam build a new property item on its next read.
          if (!arg.ContainsRec("cnCss").IsEmpty)
          {
              foreach (BeamVM bm in Beams)
              {
                  bm.CloseLibItem();
              }
          }
      }

    public GridLength HeightPicture
    {
      get { return Owner.Layout.GeomHeightPicture; }
      set { Owner.Layout.GeomHeightPicture = value; }
    }
    public override System.Windows.Controls.Control GetDataControl()
    {
      return Owner.DiViewModelControl;
    }

    public override System.Windows.Controls.Control GetMainControl()
    {
      return Owner.Eyeshot;
    }

    /// <summary>
    /// Regenerates the geometry scene from the owner's setup value, then asks the loads task to
    /// regenerate.
    /// </summary>
    public override void OnSceneRegenerate()
    {
      myService.SceneRegenerateGeometry(null, Owner.SetupWrapper.GetValue());
      myOwner.GetChild(TaskIdent.Loads.ToString()).OnSceneRegenerate();
    }

    internal void AddBeam(BeamVM basic)
    {
      // Without a cross-section a beam cannot be added; a dialog creates one and, when its result
      // is nonzero, the add is retried with no source beam.
      if (myOwner.Wrapper.CrossSections.Count == 0)
      {
        ConnectionEditorVM.NewCrossSectionDialog(myOwner.Wrapper, (r) =>
        {
          if (r != 0)
          {
            AddBeam(null);
          }
        });
        return;
      }

      // A given beam's wrapper is passed as the basis for the new beam, otherwise null.
      myOwner.Wrapper.AddBeam(basic != null ? basic.Wrapper : null);
    }

    internal void DeleteBeam(BeamVM sel)
    {
      // Deleting the last remaining beam also clears the design task's operation commands.
      if (Beams.List.Count == 1 && sel == Beams.List[0])
      {
        Owner.GetChild<TaskDesignVM>(TaskIdent.Design.ToString()).ClearOpCommands();
      }
      myOwner.Wrapper.DeleteBeam(sel.Wrapper);
    }

    protected override void OnAction(string arg)
    {
      switch (arg)
      {
        case "AddBeam":
          AddBeam(Beams.ActualItem);
          break;
        case "DeleteBeam":
          DeleteBeam(Beams.ActualItem);
          break;
        case "DeleteAllBeams":
          DeleteAllBeams();
          break;
        case "BearingBeam":
          // Only acts on a beam that is not bearing; under Stiffness a continuous beam gets false,
          // which equals its current flag, so the setter returns without change.
          if (!Beams.ActualItem.IsBearing)
          {
            bool value = true;

            if ( Owner.Wrapper.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Stiffness && Beams.ActualItem.Wrapper.IsContinuous)
            {
              value = false;
            }

            Beams.ActualItem.IsBearing = value;
          }
          break;
        case "SetMemLenght":
          SetMemberLenght();
          break;
        default:
          base.OnAction(arg);
          break;
      }
    }

    internal void DeleteAllBeams()
    {
      myOwner.Wrapper.DeleteAllBeams();
    }
    
    internal void OnEntitySelected(DataContract.CMEntityInfo entity)
    {
      // A beam entity is matched by its parent id, an operation entity by its operation id against
      // beam ids; no match sets the current item to null.
      if(entity.EntityType == DataContract.EntityType.Beam && entity.ParentEntityID != 0 )
      {
        var member = Beams.List.FirstOrDefault(bm => bm.Id == entity.ParentEntityID);

        Beams.ActualItem = member;
        Owner.SelectedDiViewModel = member;
      }
      if (entity.EntityType == DataContract.EntityType.Operation && entity.OperationID != 0)
      {
        var member = Beams.List.FirstOrDefault(bm => bm.Id == entity.OperationID);

        Beams.ActualItem = member;
        Owner.SelectedDiViewModel = member;
      }
    }

    protected override bool CanAction(string arg)
    {
      switch (arg)
      {
        case "Palette":
          return true;
        case "AddBeam":
          return true;
        case "DeleteBeam":
        case "DeleteAllBeams":
          return Beams.ActualItem != null;
        case "BearingBeam":
          return Beams.ActualItem != null;
        case "SetMemLenght":
          return true;
        default:
          return base.CanAction(arg);
      }
    }

    private void SetMemberLenght()
    {
      // Sends a one-byte self-modification under the geometry task's transaction id and shows an
      // error if the callback reports failure.
      Owner.Recorder.SelfModification(TaskTable.TransactionID(TaskIdent.Geometry, "SetMemberLenght"), new byte[1], 
        (b) => { if (!b) { SyneLin.Controls.MessageDialog.Error(Properties.Resource.ErrMsg_CanNotApplyTemplate); } });
    }

  }
}
