/*
 * Shows a material, cross-section or bolt assembly from a Redux store in a property grid and sends
 * the grid's edits back to the store. The store subscription reacts only when the selected item,
 * the store's read-only flag or the container storage changes. On such a change it looks up the
 * selected item, shallow-copies it into DataModel, and sets the title, description and read-only
 * state; for cross-sections it also draws a 2D preview. Edits come back when the view sets
 * IsEditedArgs and then sets IsEdited to true. OnEditedChanged then builds a container-storage
 * action for the argument type, dispatches it as an undoable action and clears the flag.
 */
using CI.ControlLibraryWpf.Controls;
using CI.DataModel;
using CI.SceneDrw2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Common.Mvvm;
using SyneLin.Common.PlugIn;
using PrideZa.Diagnostics;
using PrideZa.Store;
using PrideZa.Store.Model;
using PrideZa.Store.States;
using PropertyGrid.Models.PropertyItem;
using PropertyGrid.Models.PropertyItemModels;
using Redux;
using System;
using System.Linq;
using System.Reactive.Linq;

namespace PrideZa.ViewModels.Materials
{
    /// <summary>
    /// ViewModel of the property grid for Materials, CrossSections and BoltAssemblies.
    /// </summary>
    public class MaterialsPropertyViewModel : ReduxViewModelBase<State>
    {
        /// <summary>
        /// Used by the error branch of OnEditedChanged to record exceptions thrown while building
        /// or dispatching an edit action.
        /// </summary>
        private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("PrideZa.ViewModels.Materials.MaterialsPropertyViewModel");

        public MaterialsPropertyViewModel(IStore<State> store) : base(store, null)
        {
        }

        private object dataModel;

        /// <summary>
        /// The dataModel for PropertyGrid of Material
        /// </summary>
        public object DataModel
        {
            get => this.dataModel;
            set
            {
                // A null value is ignored, so the previous model stays. OnStateChanged uses a
                // plain object, not null, when it needs to clear the grid.
                if (value == null)
                    return;
                this.SetProperty(ref this.dataModel, value);
            }
        }

        private object description;

        /// <summary>
        /// The Description for PropertyGrid
        /// </summary>
        public object Description
        {
            get => this.description;
            set
            {
                if (value == null)
                    return;
                this.SetProperty(ref this.description, value);
            }
        }

        private bool isEdited;

        /// <summary>
        /// Gets or sets IsEdited flag.
        /// </summary>
        public bool IsEdited
        {
            get => this.isEdited;
            set
            {
                // OnEditedChanged is passed to SetProperty as the change callback, so a change to
                // true triggers the write-back. IsEditedArgs must already hold the current edit's
                // arguments at that point.
                this.SetProperty(ref this.isEdited, value, this.OnEditedChanged);
            }
        }

        private EventArgs isEditedArgs;

        /// <summary>
        /// Gets or sets IsEdited EventArgs.
        /// </summary>
        public EventArgs IsEditedArgs
        {
            get => this.isEditedArgs;
            set
            {
                this.SetProperty(ref this.isEditedArgs, value);
            }
        }

        private void OnEditedChanged()
        {
            // A change back to false must not dispatch anything.
            if (!this.IsEdited)
                return;

            try
            {
                IAction localAction = null;
                var containerStorage = this.store.GetState().ContainerStorage;

                switch (this.IsEditedArgs)
                {
                    case AddMaterialEventArgs eventArgs:
                        // A new set is applied only while the grid shows a cross-section or a bolt
                        // assembly. For any other model, localAction stays null and nothing is
                        // dispatched.
                        if (this.DataModel is ICrossSection)
                            localAction = ContainerStorageActions.ReplaceItemStorageDataAction(eventArgs.Set, containerStorage);
                        else if (this.DataModel is IBoltAssembly)
                            localAction = ContainerStorageActions.ReplaceItemStorageDataAction(eventArgs.Set, containerStorage);
                        break;

                    case MaterialEventArgs eventArgs:
                        // The edited node is copied and given the Id of the shown model, so the
                        // replace action overwrites the item in the grid and not the node's own
                        // item.
                        IModelItem materialModelItem = ModelItemHelper.CreateShallowCopy2((IModelItem)eventArgs.TreeNode);
                        materialModelItem.Id = (this.DataModel as IModelItem).Id;

                        // The casts depend on DataModel's type. The copy is assumed to be the same
                        // kind of item, and its template-edit flag is cleared for materials and
                        // bolt assemblies.
                        if (this.DataModel is IMaterial)
                            ((IMaterial)materialModelItem).EditAsTemplateWhenAssigned = false;
                        if (this.DataModel is IBoltAssembly)
                            ((IBoltAssembly)materialModelItem).EditAsTemplateWhenAssigned = false;

                        localAction = ContainerStorageActions.ReplaceItemStorageDataAction(materialModelItem, containerStorage);
                        break;

                    case ChangedMaterialEventArgs eventArgs:
                        if (!(this.DataModel is ICrossSection cs))
                            break;

                        // Every component of the copied cross-section's assembly gets the new
                        // material. The whole cross-section is then replaced in one action.
                        ICrossSection copy = ModelItemHelper.CreateShallowCopy2((ICrossSection)cs);
                        foreach (ICssComponent cssc in copy.Assembly.GetAllCssComponents())
                        {
                            cssc.Material = eventArgs.Material;
                        }
                        localAction = ContainerStorageActions.ReplaceCrossSectionDataAction(copy, containerStorage);
                        break;

                    case AddCrossSectionEventArgs eventArgs:
                        if (!(this.DataModel is ICrossSection))
                            break;

                        // Materials and bolt assemblies that come with the cross-section are first
                        // written into a local storage snapshot. The add action then receives a
                        // storage that already contains the items it refers to. Empty lists leave
                        // the snapshot unchanged.
                        if (eventArgs.Materials.Count > 0)
                            containerStorage = ContainerStorageHelper.SetItems(eventArgs.Materials, containerStorage).ToImmutable();
                        if (eventArgs.BoltAssemblies.Count > 0)
                            containerStorage = ContainerStorageHelper.SetItems(eventArgs.BoltAssemblies, containerStorage).ToImmutable();

                        localAction = ContainerStorageActions.AddCrossSectionAction(eventArgs.CrossSectionData, containerStorage);
                        break;

                    case ChangedCrossSectionEventArgs eventArgs:
                        if (!(this.DataModel is ICrossSection))
                            break;
                        // Same merge as for an added cross-section, followed by a replace instead
                        // of an add.
                        if (eventArgs.Materials.Count > 0)
                            containerStorage = ContainerStorageHelper.SetItems(eventArgs.Materials, containerStorage).ToImmutable();
                        if (eventArgs.BoltAssemblies.Count > 0)
                            containerStorage = ContainerStorageHelper.SetItems(eventArgs.BoltAssemblies, containerStorage).ToImmutable();

                        localAction = ContainerStorageActions.ReplaceCrossSectionDataAction(eventArgs.CrossSectionData, containerStorage);
                        break;

                    default:
                        // Any other argument, including null, writes back DataModel itself.
                        // DataModel is the shallow copy the grid edited, and the cast fails unless
                        // it is a model item.
                        localAction = ContainerStorageActions.ReplaceItemStorageDataAction((IModelItem)this.DataModel, containerStorage);
                        break;
                }

                if (localAction != null)
                {
                    // Wrapping the action as undoable lets the edit be undone. The null
                    // UndoSelection is passed as is.
                    this.store.Dispatch(UndoableActions.Create(UndoableActions.FromAction(localAction), new UndoSelection(null)));
                }

                // The backing field is reset directly. This avoids a second pass through
                // SetProperty and the callback, and it lets the next true count as a change again.
                this.isEdited = false;
            }
            catch (Exception e)
            {
            // The flag is cleared on failure too, so a later edit can trigger the write-back
            // again.
            this.isEdited = false;
            ideaLogger.LogError("Error in ViewModels.Materials.MaterialsPropertyViewModel.OnEditedChanged()", e);
            this.dialogService.ShowErrorMessage(e.Message, Language.Text.S_ERROR);
            }
        }

        public double Rotation { get; private set; }

        private Drawing2DControl scene;

        public Drawing2DControl Scene
        {
            get => this.scene;
            set
            {
                if (value == null)
                    return;
                this.SetProperty(ref this.scene, value);
            }
        }

        private object selectedItem;

        public object SelectedItem
        {
            get => this.selectedItem;
            set
            {
                if (value == null)
                    return;
                this.SetProperty(ref this.selectedItem, value);
            }
        }

        private string title;

        /// <summary>
        /// View Title
        /// </summary>
        public string Title
        {
            get => this.title;
            set
            {
                if (value == null)
                    return;
                this.SetProperty(ref this.title, value);
            }
        }

        private bool isReadOnly;

        /// <summary>
        /// Get whether the <see cref="DataModel" /> is readOnly
        /// </summary>
        public bool IsReadOnly
        {
            get => this.isReadOnly;
            set
            {
                this.SetProperty(ref this.isReadOnly, value);
            }
        }

        #region Store

        protected override IDisposable SubsribeStoreChangesInternal(IStore<State> store)
        {
            // The tuple compares the three members with their own equality, so changes to other
            // parts of the state do not rebuild the grid.
            return store
                .DistinctUntilChanged(s => new ValueTuple<SelectedItem, bool, ContainerStorageImmutable>(s.SelectedItem, s.IsReadOnly, s.ContainerStorage))
                .Subscribe(this.OnStateChanged);
        }

        /// <summary>
        /// Is called when the state changes
        /// </summary>
        /// <param name="obj"></param>
        private void OnStateChanged(State obj)
        {
            // A fresh local scene and control are created on every state change. Only
            // cross-sections draw into the scene, so materials and bolt assemblies get an empty
            // preview.
            Scene2D scene = new Scene2D();
            this.Scene = new Drawing2DControl();

            // With no selection, the setters would ignore null. Plain objects are used instead to
            // clear the grid, and the title becomes empty.
            if (obj.SelectedItem == null)
            {
                this.DataModel = new object();
                this.SelectedItem = new object();
                this.Description = new object();
                this.Title = string.Empty;
                return;
            }

            // NodeType is compared with the interface type by identity, so it must be exactly
            // IMaterial, ICrossSection or IBoltAssembly.
            if (typeof(IMaterial) == obj.SelectedItem.NodeType)
            {
                // If no item has a matching Id, FirstOrDefault returns null. The setter ignores
                // it, so the previous DataModel stays.
                this.DataModel = obj.ContainerStorage.GetContainer<IMaterial>().FirstOrDefault(x => x.Id == obj.SelectedItem.Id);
                this.Title = Language.Text.S_MATERIAL + ": " + ((IModelItem)this.DataModel).Name;
            }
            else if (typeof(ICrossSection) == obj.SelectedItem.NodeType)
            {
                this.DataModel = obj.ContainerStorage.GetContainer<ICrossSection>().FirstOrDefault(x => x.Id == obj.SelectedItem.Id);
                this.Title = Language.Text.S_CROSS_SECTION + ": " + ((IModelItem)this.DataModel).Name;

                DrawingHelper.DrawCrossSection((ICrossSection)this.DataModel, scene, new CrossSectionDrawingOptions(true), false, null, true, true, null, this.Rotation);
            }
            else if (typeof(IBoltAssembly) == obj.SelectedItem.NodeType)
            {
                this.DataModel = obj.ContainerStorage.GetContainer<IBoltAssembly>().FirstOrDefault(x => x.Id == obj.SelectedItem.Id);
                this.Title = Language.Text.S_BOLT_ASSEMBLY + ": " + ((IModelItem)this.DataModel).Name;
            }
            else
            {
                // Other node types leave the grid content as it was, although the preview control
                // has already been replaced.
                return;
            }

            // The grid works on a shallow copy, so edits reach the store only through the
            // dispatched actions in OnEditedChanged.
            this.DataModel = ModelItemHelper.CreateShallowCopy2((IModelItem)this.DataModel);
            // The grid's item is kept only if type, Id and read-only state all match. IsReadOnly
            // still holds the old value here because it is updated below. After a cleared
            // selection, SelectedItem is a plain object, its type differs, and the new model is
            // taken.
            if (this.SelectedItem != null && this.DataModel != null
                && this.DataModel.GetType() == this.SelectedItem.GetType()
                && ((IModelItem)this.DataModel).Id == ((IModelItem)this.SelectedItem).Id
                && this.IsReadOnly == this.IsPropertyGridReadOnly(obj))
            {
                // The same item is still shown, keep the item of the property grid
                this.SelectedItem = ModelItemHelper.CreateShallowCopy2((IModelItem)this.SelectedItem);
            }
            else
            {
                this.SelectedItem = this.DataModel;
            }

            // Computed after DataModel is set, because the rule depends on the kind and flags of
            // the shown model.
            this.IsReadOnly = this.IsPropertyGridReadOnly(obj);
            // The description is built from the current store state, not from the filtered state
            // passed in.
            this.Description = PropertyDescriptionHelper.GetDescription((IModelItem)this.DataModel, this.store.GetState());

            this.Scene.Redraw(draw => draw(scene), FlagAlignment.None);
            // The same Scene instance was redrawn, so the change is raised explicitly to make the
            // view refresh it.
            this.RaisePropertyChanged(nameof(this.Scene));
        }

        /// <summary>
        /// Is called when state changes and this.IsPropertyGridReadOnly(state) value has been changed  
        /// </summary>
        /// <param name="state"></param>
        private void ReadOnlyChange(State state)
        {
            // Uses the same rule as OnStateChanged, applied to the given state.
            this.IsReadOnly = this.IsPropertyGridReadOnly(state);
        }

        /// <summary>
        /// Returns true if the property grid should be readOnly for the current DataModel.
        /// </summary>
        /// <returns>True if the property grid is readOnly</returns>
        private bool IsPropertyGridReadOnly(PrideZa.Store.States.State state)
        {
            // Rules apply in order, and the first match decides. A read-only store or a missing
            // model always locks the grid.
            if (state.IsReadOnly)
                return true;

            if (this.DataModel == null)
                return true;

            if (this.DataModel is ILibraryItem libraryItem)
            {
                // Only a flags value exactly equal to ReadOnly locks the item here.
                if (libraryItem.Flags == LibraryItemFlags.ReadOnly)
                    return true;
            }

            if (this.DataModel is IMaterial material)
            {
                // A material is editable unless it comes from a template. For example,
                // FromTemplate false in an editable store gives false.
                return material.FromTemplate;
            }

            if (this.DataModel is GALVENO.StructModel.Libraries.Material.IBoltAssembly boltassembly)
            {
                return boltassembly.FromTemplate;
            }

            // Member data is always read-only.
            if (this.DataModel is CI.ProjectData.IMemberData)
                return true;

            // Of the remaining models, only cross-sections are editable. Every other type is
            // read-only.
            return !(this.DataModel is ICrossSection);
        }

        #endregion Store
    }
}
