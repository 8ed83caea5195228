/*
 * View model for one beam of the connection editor, exposing its name, bearing and active flags to
 * the UI and a lazily built command item whose property list feeds a property grid. Edits go to
 * the BeamWr wrapper, which records them as undoable transactions. The command item is requested
 * asynchronously: the first read of PropertyCollection starts the request and yields an empty
 * list, and the callback raises PropertyCollection so the grid reads it again. Refresh and
 * CloseLibItem update or discard that item when the wrapper's data changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.WsLib;
using SyneLin.WsBase;
using SyneLin.Controls;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLibCssService;
using Unity;
using System.Windows;
using System.Windows.Media;
using SyneLin.DataContractTools;
using SyneLin.Common;

using ConModeler.ConnectionPlugIn.DataContract.Metadata.Partial;
using SyneLin.Common.WsImport.Metadata.Partial;
using SyneLin.Common.WsImport;
using ConModeler.ConnectionPlugIn.DataContract;

namespace ConModeler.ConnectionPlugIn
{
  public class BeamVM : DiViewModel<BeamWr>, IPGViewModel
  {
    public BeamVM(IUnityContainer container) : base(container)
    {

    }

    LibCommandItemVM myLibItem;
    /// <summary>
    /// Set while a rounding request is pending, so repeated reads of LibItem don't start a second
    /// request before the callback arrives.
    /// </summary>
    bool myLibItemRequested;
        
    void InitializeLibItem()
    {
      if (myLibItem != null || myLibItemRequested)
        return;
      myLibItemRequested = true;
      Wrapper.Context.Resolve<IConnectionEditorWr>().Dal.GetPreferredRounding((r) =>
      {
        myLibItemRequested = false;
        myLibItem = CreateLibItem(r);
        myLibItem.PropertyGridWidth = 300;
        OnPropertyChanged("PropertyCollection");
        
      });
    }

    /// <summary>
    /// Builds the command item for this beam's command; edits the item reports back are stored
    /// through Wrapper.OnUpdate, and a beam without data adopts the item's initial data.
    /// </summary>
    public LibCommandItemVM CreateLibItem(CI.ApplicationSettings.PreDesign.PreferredRounding rounding)
    {
      IDalWsLibMulti dal = Wrapper.Context.Resolve<IDalWsLibMulti>("connCommand");
      var ret = new LibCommandItemVM(dal, Wrapper.CommandId, Wrapper.Unit, Wrapper.Context.Resolve<IConnectionEditorWr>(), Container, Id, rounding, (r) =>
      {
        if (r != null)
        {
          Wrapper.OnUpdate(r);
        }
      });

      ret.Initialize((b) =>
      {
        if (Wrapper.Data == null) Wrapper.Data = ret.ActualData;
      }, Wrapper.Data);
      return ret;
    }

    public void CloseLibItem()
    {
      if (myLibItem != null)
      {
        myLibItem.Dispose();
        myLibItem = null;
      }
    }

    public string BeamAutomationId
    {
      get
      {
        // Concatenates the id and name without a separator, for example id 3 and name B1 give 3B1.
        return Wrapper.Id.ToString()+Name;
      }
    }

    public string Name
    {
      get
      {
        return Wrapper.Name;
      }
      set
      {
        if (Wrapper.Name == value)
          return;

        // Names must be unique among the editor's beams; on a clash the change is refused and Name
        // is raised so the bound editor shows the old name again.
        foreach (BeamWr B in Wrapper.Context.Resolve<IConnectionEditorWr>().Beams.List)
        {
          if (B.Name == value)
          {
            MessageDialog.Error(Properties.Resource.Err_ExistingNameMsg);
            OnPropertyChanged("Name");
            return;
          }
        }

        Wrapper.Name = value;
        Wrapper.Commit();
        OnPropertyChanged("Name");
      }
    }

    public void BearingRefresh()
    {
      OnPropertyChanged("NameColor");
      OnPropertyChanged("IsBearing");
    }

    public bool IsBearing
    {
      get
      {
        return Wrapper.IsBearing;
      }
      set
      {
        if (value == Wrapper.IsBearing) return;
        // for 9.7.x version we don't allow this case!
        IConnectionEditorVM cnEdVM = Container.Resolve<IConnectionEditorVM>();

        // Making a continuous member the bearing one is refused under the Stiffness analysis
        // check.
        if (value)
        {
          ConnectionEditorWr connEd = cnEdVM.Wrapper as ConnectionEditorWr;
          if(connEd != null)
          {
            if (connEd.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.Stiffness && IsContinuous())
            {
              MessageDialog.Warning("Continuous member cannot be analysed");
              return;
            }
          }
        }

        // A recorder transaction groups clearing the old bearing beam and setting this one, so one
        // undo restores both.
        IWrDataRecorder recorder = Wrapper.Context.Resolve<IWrDataRecorder>();
        if (recorder != null)
          recorder.Open(TaskTable.TransactionID(TaskIdent.Geometry, "IsBearing"));

        BeamVM oldVM = null;
        if (value == true)
        {
          // At most one beam is bearing: the first currently bearing beam is cleared and
          // remembered so its colour and flag refresh too.
          foreach (BeamVM B in cnEdVM.Beams.List)
          {
            if (B.Wrapper.IsBearing)
            {
              B.Wrapper.IsBearing = false;
              B.Wrapper.CanUpdate();
              oldVM = B;
              break;
            }
          }
        }

        Wrapper.IsBearing = value;
        Wrapper.CanUpdate();

        if (recorder != null)
          recorder.Save(true, null);

        if (oldVM != null)
          oldVM.BearingRefresh();

        BearingRefresh();
      }
    }

    public bool IsActive
    {
      get
      {
        return Wrapper.Deactive ? false : true;
      }
      set
      {
        Wrapper.Deactive = value ? false : true;
        Wrapper.Commit();
        OnPropertyChanged("IsActive");
      }
    }


    public SolidColorBrush NameColor
    {
      get
      {
        if (Wrapper.IsBearing)
          return new SolidColorBrush(Colors.Red);

        return new SolidColorBrush(Colors.Black);
      }
    }
    public LibCommandItemVM LibItem
    {
      get
      {
        InitializeLibItem();
        return myLibItem;
      }
    }

    public IEnumerable<IPropertyGridItem> PropertyCollection { get { var item = LibItem; return item != null ? item.PropertyList : Enumerable.Empty<IPropertyGridItem>(); } }

    public void Refresh()
    {
      if (myLibItem != null)
      {
        if (myLibItem.ActualData != Wrapper.Data)
        {
          bool bNew = true;
          // The existing item is kept only when both hold the same keys with matching TypeValue
          // and Id; then the values are copied in and refreshed. Example: three records each, but
          // one key missing, so bNew becomes true.
          if (Wrapper.Data != null && myLibItem.ActualData.Data.Count == Wrapper.Data.Data.Count)
          {
            bNew = false;
            foreach (var K in Wrapper.Data.Data)
            {
              DataRec D;
              if (myLibItem.ActualData.Data.TryGetValue(K.Key, out D) && D.TypeValue == K.Value.TypeValue && D.Id == K.Value.Id)
              {
                D.Data = K.Value.Data;
              }
              else
              {
                bNew = true;
                break;
              }
            }
          }

          // A discarded item is rebuilt on the next read of LibItem.
          if (bNew)
          {
            myLibItem.Dispose();
            myLibItem = null;
          }
          else
            myLibItem.RefreshAll();
        }
      }
    }

    private bool IsContinuous()
    {
      return Wrapper.IsContinuous;
    }

  }
}
