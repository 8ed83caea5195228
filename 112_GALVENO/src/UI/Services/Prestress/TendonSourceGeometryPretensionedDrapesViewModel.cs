/*
 * Shows the drapes of a pretensioned tendon group as an observable list of drape view models, kept
 * in step with the model's drape collection. CreateInstance wraps each model drape and then gives
 * each one this collection as its parent. The Add and Delete commands change the model collection
 * first and change the view model list only when the model accepts the change. The current drape
 * is picked on first read, which the commands rely on. The length of the tendon's reference curve
 * is used to place new drapes, in absolute or relative form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;

using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Prestress.Properties;

using Prism.Commands;
using Prism.Mvvm;

namespace GALVENO.UI.Services.Prestress
{
    public class TendonSourceGeometryPretensionedDrapesViewModel : ObservableCollection<TendonSourceGeometryPretensionedDrapeViewModel>, IDisposable
    {
        /// <summary>
        /// The model collection; Add and Delete go through it before the view model list is
        /// touched.
        /// </summary>
        GALVENO.StructModel.Structure.ITendonSourceGeometryPretensionedDrapes drapes = null;
        TendonSourceGeometryPretensionedDrapeViewModel selectedDrape = null;

        bool disposed = false;

        /// <summary>
        /// Used only to reach the tendon, for editability and for the reference curve length.
        /// </summary>
        TendonSourceGeometryViewModel parent = null;
        IStructuralModel structuralModel = null;

        /// <summary>
        /// Nullable so a binding without a parameter gives null, which both execute and can-execute
        /// ignore.
        /// </summary>
        public DelegateCommand<DrapeCommand?> DrapeCommands { get; set; }

        public delegate void SelectionChangeEventHandler(object sender, TendonSourceGeometryPretensionedDrapeViewModel oldValue, TendonSourceGeometryPretensionedDrapeViewModel newValue);
        public event SelectionChangeEventHandler SelectionChanged;

        public delegate void DataChangedEvent(object sender, TendonSourceGeometryPretensionedDrapeViewModel value);
        public event DataChangedEvent DataChanged;

        private TendonSourceGeometryPretensionedDrapesViewModel(IStructuralModel structuralModel
            , ITendonSourceGeometryPretensionedDrapes drapes, ICollection<TendonSourceGeometryPretensionedDrapeViewModel> values, TendonSourceGeometryViewModel parent) : base(values)
        {
            this.structuralModel = structuralModel;

            this.parent = parent;

            this.drapes = drapes;
            foreach (TendonSourceGeometryPretensionedDrapeViewModel it in this)
            {
                it.PropertyChanged += OnItemPropertyChanged;
            }

            DrapeCommands = new DelegateCommand<DrapeCommand?>(ExecuteDrapeCommand, CanExecuteDrapeCommand);
        }

        public ITendonSourceGeometryPretensionedDrapes Drapes => drapes;

        /// <summary>
        /// Like the polygon points, reading this with nothing selected selects the first drape that
        /// has a model drape and raises the selection events.
        /// </summary>
        public TendonSourceGeometryPretensionedDrapeViewModel ActualDrape
        {
            get
            {
                if (selectedDrape == null)
                {
                    SetFirstDrapeAsActual();
                }

                return selectedDrape;
            }
            set
            {
                if (value == selectedDrape)
                {
                    return;
                }

                SetActualDrape(value);
            }
        }

        public TendonSourceGeometryViewModel Parent => parent;

        /// <summary>
        /// Expects sourceGeometry to be an ITendonSourceGeometryPretensionedGroupBase and uses its
        /// Drapes collection.
        /// </summary>
        public static TendonSourceGeometryPretensionedDrapesViewModel CreateInstance(IStructuralModel structuralModel, ITendonSourceGeometry sourceGeometry, TendonSourceGeometryViewModel parent)
        {
            ICollection<TendonSourceGeometryPretensionedDrapeViewModel> values = null;

            ITendonSourceGeometryPretensionedDrapes drapes = (sourceGeometry as ITendonSourceGeometryPretensionedGroupBase).Drapes;

            values = new Collection<TendonSourceGeometryPretensionedDrapeViewModel>();
            CreateDrapesViewModels(structuralModel, drapes, it => values.Add(it));

            TendonSourceGeometryPretensionedDrapesViewModel vm = new TendonSourceGeometryPretensionedDrapesViewModel(structuralModel, drapes, values, parent);

            // set itself as a parents
            foreach (var item in vm)
            {
                // Parents are set after construction because the drape view models were created
                // with no parent.
                item.SetParent(vm);
            }

            return vm;
        }

        /// <summary>
        /// Depends only on the tendon being a valid design member; there is no lock flag for
        /// drapes, and values given to the setter are not stored.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return parent.Tendon.IsValidDesignMember;
            }
            set
            {
            }
        }

        internal void ExecuteDrapeCommand(DrapeCommand? cmd)
        {
            if (!cmd.HasValue)
            {
                return;
            }

            switch(cmd.Value)
            {
                case DrapeCommand.Delete:
                    {
                        // Because the getter picks the first drape when none is selected, Delete
                        // with no selection removes the first drape; remove is null only when no
                        // drape can be picked.
                        TendonSourceGeometryPretensionedDrapeViewModel remove = ActualDrape;
                        if (remove == null)
                        {
                            return;
                        }

                        TendonSourceGeometryPretensionedDrapeViewModel newActDrape = null;
                        int indexRemove = this.IndexOf(remove);
                        // Chooses the next selection: the next drape when one exists after the
                        // removed one, otherwise the previous one. For three drapes, removing
                        // index 2 selects index 1, and removing the only drape selects nothing.
                        if (indexRemove == 0)
                        {
                            // already first one
                            if(this.Count > 1)
                            {
                                newActDrape = this[indexRemove + 1];
                            }
                        }
                        else if(indexRemove < this.Count - 1)
                        {
                            // select next
                            newActDrape = this[indexRemove + 1];
                        }
                        else
                        {
                            // select previous
                            newActDrape = this[indexRemove - 1];
                        }
                        // remove old and add new
                        if (drapes.Remove(remove.Drape))
                        {
                            RemoveDrape(remove);
                            // Setting null clears the selection, but the next read of ActualDrape
                            // selects the first remaining drape.
                            ActualDrape = newActDrape;

                            DrapeCommands.RaiseCanExecuteChanged();
                        }
                    }
                    break;
                case DrapeCommand.Add:
                    {
                        
                        // By default the new drape goes at the end; with a copy source, it goes
                        // right after that source.
                        int newTendonPos = this.Count;
                        TendonSourceGeometryPretensionedDrapeViewModel copyFromDrape = ActualDrape;
                        TendonSourceGeometryPretensionedDrapeViewModel nextDrape = null;
                        // The getter already falls back to the first drape, so LastOrDefault
                        // matters only when it found none.
                        if(copyFromDrape == null)
                            copyFromDrape = this.LastOrDefault();
                        if (copyFromDrape != null)
                        {
                            newTendonPos = this.IndexOf(copyFromDrape) + 1;

                            if(newTendonPos < this.Count)
                            {
                                nextDrape = this[newTendonPos];
                            }
                        }

                        ITendonSourceGeometryPretensionedDrape newDrape = null;
                        if (copyFromDrape != null)
                            newDrape = (copyFromDrape.Drape as ICloneable).Clone() as ITendonSourceGeometryPretensionedDrape;
                        else
                            newDrape = this.structuralModel.StructureItemFactory.CreateTendonGeometryItemFactory().CreateTendonSourceGeometryPretensionedDrape();
                        
                        // GetPosition works in absolute length, so a relative drape's position is
                        // divided by the curve length, for example 15 on a length of 40 gives
                        // 0.375; a near-zero length leaves the value as it is.
                        double position = GetPosition(copyFromDrape, nextDrape);
                        if(newDrape.Relative)
                        {
                            double length = GetLength();
                            if (!Extension.IsZero(length, 1e-9))
                            {
                                position /= length;
                            }
                        }

                        newDrape.Position = position;
                        // The view model is created, placed and selected only if the model accepts
                        // the new drape.
                        if (this.drapes.Add(newDrape))
                        {
                            TendonSourceGeometryPretensionedDrapeViewModel newVm = new TendonSourceGeometryPretensionedDrapeViewModel(newDrape, this);
                            // Appends when the new drape belongs at the end; otherwise it inserts
                            // in front of the drape that followed the copy source.
                            if (newTendonPos == this.Count)
                            {
                                AddNewDrape(newVm);
                            }
                            else
                            {
                                InsertNewDrape(nextDrape, newVm);
                            }

                            ActualDrape = newVm;
                            newVm.RefreshTableNotification();

                            DrapeCommands.RaiseCanExecuteChanged();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Length of the tendon's reference curve; returns 0 when any link from the parent down to
        /// the reference geometry is missing.
        /// </summary>
        internal double GetLength()
        {
            if(Parent != null)
            {
                if (Parent.Tendon != null && Parent.Tendon.Tendon != null && Parent.Tendon.Tendon.Geometry != null && Parent.Tendon.Tendon.Geometry.ReferenceGeometry != null)
                {
                    IPoint3DCurve curve = Parent.Tendon.Tendon.Geometry.ReferenceGeometry.ReferenceCurve;
                    return GeomOperation.GetLength(curve);
                }
            }

            return 0;
        }

        /// <summary>
        /// Places a new drape by halving a gap. With length 40 and no source, it returns 40/20 = 2.
        /// A source at relative 0.25 (10) with a next drape at 20 gives 15. A last source at 10
        /// gives 25, or 15 when the source is symmetric, since the end becomes 40/2 = 20.
        /// </summary>
        private double GetPosition(TendonSourceGeometryPretensionedDrapeViewModel copyFromDrape, TendonSourceGeometryPretensionedDrapeViewModel nextDrape)
        {
            double length = GetLength();
            // With no usable length, every new drape is placed at 0.
            if(Extension.IsZero(length, 1e-9))
            {
                return 0;
            }
            if (copyFromDrape != null)
            {
                double position = copyFromDrape.Position;
                if (copyFromDrape.Relative)
                {
                    position = position * length;
                }

                double end = length;
                if (nextDrape != null)
                {
                    // take one between them
                    end = nextDrape.Position;
                    if (nextDrape.Relative)
                    {
                        end = end * length;
                    }

                    position = position + (end - position) / 2;
                    return position;
                }
                else if (copyFromDrape.Direction == DrapePositionDirection.Symmetric)
                {
                    end = end / 2;
                }

                position = position + (end - position) / 2;
                return position;
            }

            // first one give position 1/20 length
            return length/20;
        }

        /// <summary>
        /// Delete is enabled only while a drape can be selected, and reading ActualDrape here may
        /// select the first one; Add is always enabled.
        /// </summary>
        private bool CanExecuteDrapeCommand(DrapeCommand? cmd)
        {
            if(!cmd.HasValue)
            {
                return false;
            }

            switch(cmd.Value)
            {
                case DrapeCommand.Delete:
                    return ActualDrape != null;
                case DrapeCommand.Add:
                    return true;
            }

            return false;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A null drape clears the selection and returns true, and an unknown drape returns false
        /// and leaves the selection unchanged.
        /// </summary>
        public bool SelectDrape(ITendonSourceGeometryPretensionedDrape drape)
        {
            TendonSourceGeometryPretensionedDrapeViewModel found = null;
            if (drape != null)
            {
                found = this.FirstOrDefault(it => it.Drape == drape);
                if (found == null)
                {
                    return false;
                }
            }
            ActualDrape = found;
            return true;
        }

        private void SetFirstDrapeAsActual()
        {
            if (this.Count == 0)
            {
                return;
            }

            // Drape view models without a model drape are skipped; if there are none, the
            // selection stays null.
            TendonSourceGeometryPretensionedDrapeViewModel found = this.FirstOrDefault(it => it.Drape != null);
            if (found == null)
            {
                return;
            }

            SetActualDrape(found);
        }

        private void SetActualDrape(TendonSourceGeometryPretensionedDrapeViewModel actDrape)
        {
            var oldItem = selectedDrape;
            selectedDrape = actDrape;
            if (SelectionChanged != null)
            {
                SelectionChanged(this, oldItem, selectedDrape);
            }

            // This raises the ActualDrape change whether or not SelectionChanged has subscribers.
            OnPropertyChanged(new PropertyChangedEventArgs("ActualDrape"));
        }

        /// <summary>
        /// Creates ViewModels for the drapes
        /// </summary>
        private static void CreateDrapesViewModels(IStructuralModel structuralModel, ITendonSourceGeometryPretensionedDrapes drapes, Action<TendonSourceGeometryPretensionedDrapeViewModel> action)
        {
            // Wraps each model drape in its own view model, in the collection's order, with no
            // parent yet.
            foreach (var item in drapes.Drapes)
            {
                action(new TendonSourceGeometryPretensionedDrapeViewModel(item, null));
            }
        }

        /// <summary>
        /// Only sets the disposed flag; item handlers stay attached.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        /// <summary>
        /// The parent is set before the item is appended; then it is subscribed, DataChanged is
        /// raised and indexes are refreshed.
        /// </summary>
        internal void AddNewDrape(TendonSourceGeometryPretensionedDrapeViewModel item)
        {
            item.SetParent(this);
            Add(item);
            item.PropertyChanged += OnItemPropertyChanged;

            InvokeDataChanged(item);
            RefreshIndexes();
        }

        /// <summary>
        /// Inserts in front of toPos, or appends when toPos is not in the list.
        /// </summary>
        internal void InsertNewDrape(TendonSourceGeometryPretensionedDrapeViewModel toPos, TendonSourceGeometryPretensionedDrapeViewModel item)
        {
            item.SetParent(this);
            int index = this.IndexOf(toPos);

            if (index < 0)
            {
                // recovery
                base.Add(item);
            }
            else
            {
                base.Insert(index, item);
            }
            item.PropertyChanged += OnItemPropertyChanged;

            InvokeDataChanged(item);
            RefreshIndexes();
        }

        /// <summary>
        /// DataChanged gets the removed item before Release is called; the model drapes are not
        /// changed here, because Delete removes them first.
        /// </summary>
        internal void RemoveDrape(TendonSourceGeometryPretensionedDrapeViewModel item)
        {
            item.SetParent(null);
            Remove(item);
            item.PropertyChanged -= OnItemPropertyChanged;

            InvokeDataChanged(item);
            item.Release();
            RefreshIndexes();
        }

        /// <summary>
        /// Each drape re-reads Index after the order changed.
        /// </summary>
        private void RefreshIndexes()
        {
            foreach (var item in this)
            {
                item.NotifyPropertyChanged("Index");
            }
        }

        /// <summary>
        /// Raised only when there are subscribers; unlike the polygon version, it refreshes no
        /// command.
        /// </summary>
        private void InvokeDataChanged(TendonSourceGeometryPretensionedDrapeViewModel item)
        {
            if (DataChanged != null)
            {
                DataChanged(this, item);
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }
}
