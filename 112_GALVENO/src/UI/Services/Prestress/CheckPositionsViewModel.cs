/*
 * Keeps an observable list of view models for a design member's check positions, plus a map from
 * each check position to its view model. List binding and lookups by model object therefore share
 * the same items. CreateInstance reads the check positions of the member's compound check member,
 * wraps each one and gives it this collection as its parent. Adding and removing go through
 * helpers that update the list and the map together, renotify every item's Index and ask the
 * design member to refresh its results. The selection lives in ActualCheckPosition, whose setter
 * raises SelectionChanged before PropertyChanged.
 */
using CI.GiCL2D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.Prestress.Tools;
using GALVENO.UI.Common;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.Contracts;


namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Check position view models collection
    /// </summary>
    public class CheckPositionsViewModel : System.Collections.ObjectModel.ObservableCollection<CheckPositionViewModel>, IDisposable
    {
        #region fields
        /// <summary>
        /// Must hold the same view models as the collection itself; AddNewCheckPositionVM and
        /// RemoveCheckPositionVM update both together.
        /// </summary>
        private IDictionary<ICheckPositionOnDesignMember1D, CheckPositionViewModel> positionsViewMap;

        private DesignMemberViewModel actualDesignMember;

        private CheckPositionViewModel selectedCheckPosition = null;

        private bool disposed = false;

        private IStructuralModel structuralModel;

        private IModeler modeler;

        #endregion

        #region constructors

        /// <summary>
        /// The base constructor copies the map's values into the collection, so both start with the
        /// same items.
        /// </summary>
        private CheckPositionsViewModel(IStructuralModel structuralModel, IDictionary<ICheckPositionOnDesignMember1D, CheckPositionViewModel> positionsViewMap, DesignMemberViewModel actualDesignMember, IModeler modeler)
            : base(positionsViewMap.Values)
        {
            this.structuralModel = structuralModel;
            this.positionsViewMap = positionsViewMap;
            this.modeler = modeler;
            this.actualDesignMember = actualDesignMember;
        }

        #endregion


        #region events

        /// <summary>
        /// The SelectionChanged event occurs when another item is selected. 
        /// </summary>
        public event SelectionChangeEventHandler SelectionChanged;
        #endregion
        #region properties

        public CheckPositionViewModel ActualCheckPosition
        {
            get => selectedCheckPosition;
            set
            {
                // PropertyChanged for ActualCheckPosition is raised even when no
                // SelectionChanged handler is attached.
                if (selectedCheckPosition == value)
                {
                    return;
                }
                var prevSelected = selectedCheckPosition;
                selectedCheckPosition = value;

                if (SelectionChanged == null)
                {
                    this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(ActualCheckPosition)));
                    return;
                }
                // Handlers receive the old value, and the new one is already stored in
                // ActualCheckPosition when they run.
                SelectionChanged(this, prevSelected, selectedCheckPosition);
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(ActualCheckPosition)));
            }
        }

        /// <summary>
        /// The setter discards the value, so the design member stays the one passed at
        /// construction.
        /// </summary>
        public DesignMemberViewModel ActualDesignMember { get => actualDesignMember; set { } }

        #endregion

        #region static methods
        /// <summary>
        /// Creates the collection of check position view models of the design member
        /// </summary>
        /// <param name="structuralModel"></param>
        /// <param name="actualDesignMember"></param>
        /// <param name="modeler"></param>
        /// <returns></returns>
        public static CheckPositionsViewModel CreateInstance(IStructuralModel structuralModel, DesignMemberViewModel actualDesignMember, IModeler modeler)
        {
            var newCheckPositionsMap = new Dictionary<ICheckPositionOnDesignMember1D, CheckPositionViewModel>();

            // Dictionary.Add throws if the compound check member lists the same check position
            // twice.
            CreateCheckPositionsViewModels(structuralModel, item => { newCheckPositionsMap.Add(item.CheckPosition, item); }, actualDesignMember, modeler);

            var result = new CheckPositionsViewModel(structuralModel, newCheckPositionsMap, actualDesignMember, modeler);

            foreach (var webViewModel in result)
            {
                // Parents are set only now because the collection they point to exists only after
                // construction.
                webViewModel.SetParent(result);
            }

            return result;
        }
        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region public methods
        /// <summary>
        /// select checkposition
        /// </summary>
        /// <param name="pos"> the checkposition, when it is null select nothing</param>
        /// <param name="notifyAlways">when false notify if selected change, when true notify always</param>
        public void SelectCheckPosition(ICheckPositionOnDesignMember1D pos, bool notifyAlways = false)
        {
            CheckPositionViewModel cpToSelect = null;
            if (pos != null)
            {
                // An unknown check position leaves the selection unchanged and raises nothing.
                var found = positionsViewMap.TryGetValue(pos, out cpToSelect);
                if (!found)
                {
                    return;
                }
            }
            if (notifyAlways)
            {
                // The setter already notifies when the selection changes, so the flag stays true
                // only when the target is already selected and the setter would return early. For
                // example, reselecting the current item with notifyAlways raises SelectionChanged
                // with equal old and new values.
                notifyAlways = ActualCheckPosition == cpToSelect; // when still selected then notify always
            }

            var prevSelected = ActualCheckPosition;
            ActualCheckPosition = cpToSelect;

            if (notifyAlways)
            {
                SelectionChanged?.Invoke(this, prevSelected, cpToSelect);
                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(ActualCheckPosition)));
            }
        }

        public CheckPositionViewModel AddCheckPosition(ICheckPositionOnDesignMember1D sp)
        {
            // Adding a check position that is already mapped returns its existing view model and
            // does not refresh results.
            if (positionsViewMap.TryGetValue(sp, out var newCp))
            {
                return newCp;
            }
            else
            {
                newCp = new CheckPositionViewModel(structuralModel, sp, modeler);
                AddNewCheckPositionVM(newCp);
                actualDesignMember.RefreshResults(true);
            }

            return newCp;
        }

        /// <summary>
        /// Remove checkposition 
        /// </summary>
        /// <param name="sp"></param>
        /// <returns>the removed view model, null when not found</returns>
        public CheckPositionViewModel RemoveCheckPosition(ICheckPositionOnDesignMember1D sp)
        {
            if (positionsViewMap.TryGetValue(sp, out var cp))
            {
                RemoveCheckPositionVM(cp);
                actualDesignMember.RefreshResults(true);
            }
            // Null when not mapped, since TryGetValue leaves the out variable at its default.
            return cp;
        }
        #endregion

        #region private methods

        private void RefreshIndexes()
        {
            foreach (var item in this)
            {
                // Every item is renotified because adding or removing one item can shift the place
                // of the others.
                item.NotifyPropertyChanged("Index");
            }
        }
        private static void CreateCheckPositionsViewModels(IStructuralModel structuralModel, Action<CheckPositionViewModel> action, DesignMemberViewModel actualDesignMember, IModeler modeler)
        {
            // With no design member, or a check member that isn't compound, no view models are
            // produced and the collection starts empty.
            if (actualDesignMember == null)
            {
                return;
            }
            var compoundCheckMember = structuralModel.GetCheckMember(actualDesignMember.DesignMember) as ICompoundCheckMember1D;
            if (compoundCheckMember == null)
            {
                return;
            }
            foreach (ICheckPositionOnDesignMember1D cp in compoundCheckMember.CheckPositions)
            {
                action(new CheckPositionViewModel(structuralModel, cp, modeler));
            }
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Sets the flag on the first call; later calls find it set and skip.
                disposed = true;
            }
        }

        private void AddNewCheckPositionVM(CheckPositionViewModel item)
        {
            // The parent is set before the item enters the collection and the map; removal undoes
            // the same steps, calling Release first.
            item.SetParent(this);
            Add(item);
            positionsViewMap.Add(item.CheckPosition, item);

            RefreshIndexes();
        }

        private void RemoveCheckPositionVM(CheckPositionViewModel item)
        {
            item.Release();
            item.SetParent(null);
            Remove(item);
            positionsViewMap.Remove(item.CheckPosition);

            RefreshIndexes();
        }
        #endregion

        /// <summary>
        /// Receives the previous and the new selection; either may be null.
        /// </summary>
        public delegate void SelectionChangeEventHandler(object sender, CheckPositionViewModel oldValue, CheckPositionViewModel newValue);

    }
}
