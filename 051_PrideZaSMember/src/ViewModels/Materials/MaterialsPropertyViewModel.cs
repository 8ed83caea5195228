using System;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using Redux;
using PrideZa.SMember.Views.Plugins;
using CI.Common.Tools;
using ConnectionChecks;
using SyneLin;
using SyneLin.Common.PlugIn;
using CI.Geometry3D;
using CI.Serialization;
using CI.DataModel;
using CI.SceneDrw2D;
using CI.ControlLibraryWpf.Controls;
using PropertyGrid.Models.ItemsActions;
using PropertyGrid.Models.PropertyItem;
using PropertyGrid.Models.PropertyItemModels;
using GALVENO.UI.Common.Mvvm;
using PrideZa.SMemberStore.States;
using GALVENO.UI.Common.Extensions;
using PrideZa.Store.Model;
using PrideZa.SMember.Design;
using CI.ProjectData;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using LibraryTreeView.ViewModels;
using PrideZa.AppAutomation;
using PrideZa.Structure;
using PrideZa.Public;
using PrideZa.Public.Connections;
using PrideZa.Public.Materials;
using PrideZa.SMember.Properties;

namespace PrideZa.SMember.ViewModels.Materials
{
  public class MaterialsPropertyViewModel : ReduxViewModelBase<SMemberState>
  {
    #region Fields

    private object dataModel;
    private object description;
    private bool isEdited;
    private EventArgs isEditedArgs;
    private bool isReadOnly;
    private Drawing2DControl scene;
    private object selectedItem;
    private string title;
    private Visibility materialEditorVisible;

    #endregion

    #region Constructors

    public MaterialsPropertyViewModel(Redux.IStore<SMemberState> store, ILibEntityReposFactory factory) : base(store, null)
    {
      Factory = factory;
      // The state is compared by the selected item and the input data reference. Other state
      // changes do not rebuild the panel.
      store.DistinctUntilChanged(s => new { s.SelectedItem, Data = s.InputModel?.Data }) // only if something changed
          .Subscribe(OnStateChanged); // subscribe for changes in state.SelectedItem (on any property, e.g. Name, IsReadOnly, etc.) or in the input data

      // Read-only mode is watched on its own, so toggling it updates the grid without rebuilding
      // the copies.
      store.DistinctUntilChanged(s => new { IsReadOnly = s.IsReadOnlyMode() })
          .Subscribe(ReadOnlyChange);
      
      OpenMatDlgCommand = new PropertyGrid.Models.RelayCommand(OpenMatDlg);
    }
    public ICommand OpenMatDlgCommand { get; set; }
    public ILibEntityReposFactory Factory { get; } 
    #endregion

    public double Rotation { get; private set; }

    /// <summary>
    /// Gets or sets the visibility of the material editor.
    /// </summary>
    public Visibility MaterialEditorVisible
    {
      get { return materialEditorVisible; }
      set
      {
        SetProperty(ref materialEditorVisible, value);
      }
    }
    /// <summary>
    /// Gets or sets the data model.
    /// </summary>
    public object DataModel
    {
      get { return dataModel; }
      set
      {
        // Null is ignored, so a value once set is never cleared through this property.
        if (value == null)
        {
          return;
        }

        SetProperty(ref dataModel, value);
      }
    }

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    public object Description
    {
      get { return this.description; }
      set
      {
        if (value == null)
        {
          return;
        }

        SetProperty(ref description, value);
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is edited.
    /// </summary>
    public bool IsEdited
    {
      get { return isEdited; }

      set { SetProperty(ref isEdited, value, OnEditedChanged); }
    }

    /// <summary>
    /// Gets or sets the arguments of the last edit.
    /// </summary>
    public EventArgs IsEditedArgs
    {
      get { return isEditedArgs; }

      set { SetProperty(ref isEditedArgs, value); }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is read-only.
    /// </summary>
    public bool IsReadOnly
    {
      get { return isReadOnly; }

      set { SetProperty(ref isReadOnly, value); }
    }

    /// <summary>
    /// Gets or sets the drawn scene.
    /// </summary>
    public Drawing2DControl Scene
    {
      get { return scene; }
      set
      {
        if (value == null)
        {
          return;
        }

        SetProperty(ref scene, value);
      }
    }

    /// <summary>
    /// Gets or sets the selected item.
    /// </summary>
    public object SelectedItem
    {
      get { return selectedItem; }
      set
      {
        if (value == null)
        {
          return;
        }

        SetProperty(ref selectedItem, value);
      }
    }

    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    public string Title
    {
      get { return title; }
      set
      {
        if (value == null)
        {
          return;
        }

        SetProperty(ref title, value);
      }
    }

    /// <summary>
    /// Gets a value indicating whether this application is in Application User Mode
    /// </summary>
    public bool ApplicationUserMode
    {
      get
      {
        var appState = this.store.State.AppStateNotPersistent;
        return appState.ApplicationMode == ApplicationMode.VIEW || appState.ApplicationMode == ApplicationMode.WebVIEW;
      }
    }

    #region Methods

    /// <summary>
    /// Is called when [edited changed].
    /// </summary>
    private void OnEditedChanged()
    {
      if (IsEdited)
      {
        // This writes the backing field directly, so OnEditedChanged is not called again. The
        // flag is cleared first, so an edit that throws does not block the next one.
        isEdited = false;

        // Only one branch builds the action, chosen by the type of IsEditedArgs. If DataModel
        // matches none of the expected interfaces, action stays null and nothing is dispatched.
        IAction action = null;
        if (IsEditedArgs is AddMaterialEventArgs addMatAr) // přidání nového materiálu
        {
          if (DataModel is ICrossSection)
          {
            action = StoreActions.SMemberChangeCss(
              addMatAr.Material,
              this.store.State.InputModel.Libraries);
          }
          if (DataModel is IBoltAssembly)
          {
            action = StoreActions.SMemberChangeCss(
              addMatAr.Material,
              this.store.State.InputModel.Libraries);
          }
        }
        else if (IsEditedArgs is AddCrossSectionEventArgs addCssAr) // přidání nového průřezu
        {
          if (DataModel is ICrossSection)
          {
            action = StoreActions.SMemberChangeCss(
              addCssAr.CrossSection,
              this.store.State.InputModel.Libraries);
          }
        }
        else if (IsEditedArgs is MaterialEventArgs matAr) // prvni vytvoreni modifikovaneho materialu 
        {
          // This is the first change to a catalogue material. The copy keeps the current item's
          // name, so the store replaces that entry instead of adding a new one. The copy is marked
          // as no longer a catalogue item, which makes IsPropertyGridReadOnly let it be edited.
          IModelItem modifiedModel = ModelItemHelper.CreateShallowCopy2((IModelItem)matAr.Material);
          modifiedModel.Name = (DataModel as IModelItem).Name;
          if (DataModel is IMaterial)
          {
            ((IMaterial)modifiedModel).IsCatalogItem = false;
          }

          // The copy is built from the event's material, which would otherwise lose the curve
          // already edited on the current steel.
          if (DataModel is IMatSteel steelModel)
          {
            ((IMatSteel)modifiedModel).StressStrainCurve = steelModel.StressStrainCurve;
          }
          if (DataModel is IBoltAssembly)
          {
            ((IBoltAssembly)modifiedModel).IsCatalogItem = false;
          }
          action = StoreActions.SMemberChangeCss(
            modifiedModel,
            this.store.State.InputModel.Libraries);
        }
        else if (IsEditedArgs is ChangedMaterialEventArgs changedAr) // modifikace materialu
        {
          if (DataModel is ICrossSection)
          {
            // The material change is applied to every component of a copied cross-section. The
            // cross-section held in the store is left unchanged.
            var newCrossSection = ModelItemHelper.CreateShallowCopy2((IModelItem)DataModel) as ICrossSection;

            foreach (var cssc in newCrossSection.Components.Items)
            {
              cssc.Material = changedAr.Material;
            }

            action = StoreActions.SMemberChangeCss(
              newCrossSection,
              this.store.State.InputModel.Libraries);
          }
        } else if (IsEditedArgs is ChangedCrossSectionEventArgs ar)// prvni vytvoreni modifikovaneho prurezu 
        {
          action = StoreActions.SMemberChangeCss(
            ModelItemHelper.CreateShallowCopy2((IModelItem)ar.CrossSection),
            this.store.State.InputModel.Libraries);
        }
        else
        {
          var modifiedItem = ModelItemHelper.CreateShallowCopy2((IModelItem)DataModel);
          modifiedItem.Name = (DataModel as IModelItem).Name;
          action = StoreActions.SMemberChangeCss(
            modifiedItem,
            this.store.State.InputModel.Libraries);
        }

        if (action != null)
        {
          // ulozeni aktualni modifikace
          store.Dispatch(StoreActions.CreateUndoable(StoreActions.Wrap(action), StoreActions.CreateUndoDescription(null)));
        }
      }
    }

    /// <summary>
    /// Is called when the state changed.
    /// </summary>
    /// <param name="obj">The state.</param>
    private void OnStateChanged(SMemberState obj)
    {
      // The scene is built fresh on every state change. Only the cross-section case draws into it,
      // so other items show an empty preview.
      var scene = new Scene2D();
      Scene = new Drawing2DControl();

      // Clearing has only partial effect. The setters ignore null, so DataModel, SelectedItem and
      // Description keep their last values and only the title is cleared.
      if (obj.SelectedItem == null)
      {
        DataModel = null;
        SelectedItem = null;
        Description = null;
        Title = string.Empty;
        return;
      }      
      switch (obj.SelectedItem.SelectedItemType)
      {
        // Looks up the material by name. If no material matches, DataModel keeps the previous
        // value, because the setter ignores null, and the title then comes from that stale item.
        case SelectedItemTypeType.CrossSectionClassEditor:       
          DataModel = obj.InputModel.Libraries.GetContainer<IMaterial>().FirstOrDefault(x => x.Name == obj.SelectedItem.SelectedId);
          Title = Resources.Material + " - " + ((IModelItem)DataModel).GetDisplayName();
          MaterialEditorVisible = UserModeHelper.IsAvailable(AppUserModeType.Expert) && DataModel is IMatSteel ? Visibility.Visible : Visibility.Collapsed;          
          break;

        case SelectedItemTypeType.CrossSectionEditor:          
          DataModel = obj.InputModel.Libraries.GetContainer<ICrossSection>().FirstOrDefault(x => x.Name == obj.SelectedItem.SelectedId);
          Title = Resources.CrossSection + " - " + ((IModelItem)DataModel).GetDisplayName();
          ((ICrossSection)DataModel).DrawToScene(scene, true, false, null, true, true, null, Rotation, null);
          MaterialEditorVisible = Visibility.Collapsed;
          break;

        case SelectedItemTypeType.FasteningClassEditor:
          DataModel = obj.InputModel.Libraries.GetContainer<IBoltAssembly>().FirstOrDefault(x => x.Name == obj.SelectedItem.SelectedId);
          Title = Resources.BoltAssembly + " - " + ((IModelItem)DataModel).GetDisplayName();
          MaterialEditorVisible = Visibility.Collapsed;
          break;

        case SelectedItemTypeType.MemberEditor:
          DataModel = obj.InputModel.Libraries.GetContainer<IMemberData>().FirstOrDefault(x => x.Name == obj.SelectedItem.SelectedId);
          Title = Resources.Member + " - " + ((IModelItem)DataModel).GetDisplayName();
          MaterialEditorVisible = Visibility.Collapsed;
          break;

        default:
          // A selection type that is not handled here stops the update with an exception instead
          // of showing stale data.
          throw new InvalidOperationException($"SelectedItemViewModel: Unknown state {obj.SelectedItem.SelectedItemType}");
      }
      // Work on a copy so that the stored model is not edited
      DataModel = ModelItemHelper.CreateShallowCopy2((IModelItem)DataModel);

      // DataModel and SelectedItem should have the same Name if they belong together (e.g. switching between Members, CSS, Mat, Bolt)
      if (SelectedItem != null && DataModel != null && DataModel.GetType() == SelectedItem.GetType()
        && ((IModelItem)DataModel).Name == ((IModelItem)SelectedItem).Name
        && IsReadOnly == IsPropertyGridReadOnly(obj))
      {
        SelectedItem = ModelItemHelper.CreateShallowCopy2((IModelItem)SelectedItem);
        if (SelectedItem is IMatSteel selectedSteel)
        {
          selectedSteel.StressStrainCurve = (DataModel as IMatSteel)?.StressStrainCurve ?? selectedSteel.StressStrainCurve;
        }
      }
      else
      {
        SelectedItem = DataModel;
      }

      // This is computed after DataModel has been replaced, because the catalogue flag of the new
      // item decides the result.
      this.IsReadOnly = this.IsPropertyGridReadOnly(obj);
      Description = ((IModelItem)DataModel).CreateDescription(this.store.State);
      // The preview is drawn into the new control, and a change notification is raised explicitly.
      // Replacing Scene already notified, but the redraw happens afterwards.
      Scene.Redraw(draw => draw(scene), FlagAlignment.None);
      RaisePropertyChanged(nameof(Scene));
    }

    /// <summary>
    /// Otevře dialog editace materiálu.
    /// </summary>
    /// <param name="param">The parameter.</param>
    private void OpenMatDlg(object param)
    {
      // Only steel materials have a stress–strain curve dialog. For other materials the command
      // does nothing.
      if (dataModel is IMatSteel steelModel)
      {
        var dialogVm = new MaterialDiagramDialogVM(steelModel.StressStrainCurve);
        var result = new MaterialDiagramDialog(dialogVm).ShowDialog();
        
        // The curve is written back whatever the dialog returned, so cancelling still stores the
        // dialog's current curve. The edit is then pushed through OnEditedChanged; material
        // arguments left from an earlier edit are cleared, as no branch stores a curve from them.
        if (DataModel is IMatSteel savedMat)
        {
          savedMat.StressStrainCurve = dialogVm.StressStrainCurve;
        }

        if (IsEditedArgs is AddMaterialEventArgs || IsEditedArgs is ChangedMaterialEventArgs)
        {
          IsEditedArgs = null;
        }

        // If IsEdited was already false, the setter runs OnEditedChanged, and the explicit call
        // below runs it a second time. Both runs dispatch.
        IsEdited = true;
        OnEditedChanged();
      }
    }

    private void ReadOnlyChange(SMemberState state)
    {
      this.IsReadOnly = this.IsPropertyGridReadOnly(state);
    }

    /// <summary>
    /// The grid is editable only in the view application modes, outside global read-only mode, and
    /// for non-catalogue materials and bolt assemblies or any cross-section. Members are always
    /// read-only, and so is an empty selection or any other item type.
    /// </summary>
    private bool IsPropertyGridReadOnly(SMemberState state)
    {
      if (!ApplicationUserMode || state.IsReadOnlyMode())
      {
        return true;
      }
      if (DataModel == null)
      {
        return true;
      }

      if (DataModel is IMaterial material)
      {
        return material.IsCatalogItem;
      }

      if (DataModel is IBoltAssembly boltAssembly)
      {
        return boltAssembly.IsCatalogItem;
      }

      if (DataModel is IMemberData)
      {
        return true;
      }

      if (DataModel is ICrossSection)
      {
        return false;
      }

      return true;
    }

    #endregion
  }
}
