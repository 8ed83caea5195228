/*
 * Keeps the editable list of combination rules, together with the load cases and the combination
 * type sources handed to new rules, and tracks one selected rule. Add, copy and delete commands
 * change the list and move the selection, raising property notifications named ComboListChanged
 * and SelectedCombinationRuleVM through the collection. A counter seeded from the highest existing
 * id numbers the names of added rules. The IEditableObject members raise EditEnded when an edit is
 * ended.
 */
using GALVENO;
using CI.Common;
using CI.Common.UnitConverters;
using SyneLin.Controls.LayoutGridN;
using SyneLin.DRDesign;
using SyneLin.WsBase;
using SyneLin.WsBasicTypes;
using SyneLin.WsBasicTypes.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using CI.Common.Resources;
using SyneLin.CommonGUI;
using MessagesNS = CI.Common.Resources.LocalizedMessages;

namespace DRDModeler.DRDPlugIn
{
    public class CombinationsDataVM : ObservableCollection<CombinationRuleVM>, IEditableObject
    {
        #region FIELDS
        /// <summary>
        /// Written directly by the delete methods, because the SelectedItem setter ignores null.
        /// </summary>
        private CombinationRuleVM selectedItem;
        /// <summary>
        /// Last number used in generated names; it is seeded from the highest existing rule id and
        /// only ever increases.
        /// </summary>
        private int myLastAddId;

        private List<CalcCaseDataVM> myLoadCasesVM;
        private IList<CombiTypeSourceClass> myCombiTypeSources;

        #endregion FIELDS


        #region CONSTRUCTORS

        public CombinationsDataVM(List<CombinationRuleVM> combinationsVM, List<CalcCaseDataVM> loadCasesVM,
            IList<CombiTypeSourceClass> combiTypeSources)
        {
            this.AddRange(combinationsVM);

            // Gives null for an empty list, which the setter ignores, so no rule is selected.
            SelectedItem = this.FirstOrDefault();

            this.myLoadCasesVM = loadCasesVM;

            myLastAddId = 0;
            if (combinationsVM != null)
            {
                // The count check avoids Max throwing InvalidOperationException on an empty
                // sequence; for example, ids 3 and 7 give 7, so the next added rule is named with
                // 8.
                if (combinationsVM.Count() > 0)
                {
                    myLastAddId = this.Max(c => c.Id);
                }
            }
            
            myCombiTypeSources = combiTypeSources;
        }


        #endregion CONSTRUCTORS


        #region PROPERTIES

        public System.Collections.Generic.List<CalcCaseDataVM> LoadCases { get { return this.myLoadCasesVM; } }

        public CombinationRuleVM SelectedItem
        {
            get { return this.selectedItem; }
            set
            {
                // Null is ignored, so clearing the selection has to set the field and notify by
                // hand.
                if (value != null)
                {
                    this.selectedItem = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("ComboListChanged"));
                    this.OnPropertyChanged(new PropertyChangedEventArgs("SelectedCombinationRuleVM"));
                }
            }
        }
        public bool IsButtonEnabled
        {
            get
            {
                return this.SelectedItem != null;
            }
        }
        #endregion PROPERTIES

        #region COMMANDS

        internal void AddCombination()
        {
            var coefficiens = new List<double>();
            // One coefficient of 1.0 per load case, so coefficient positions line up with
            // LoadCases.
            this.LoadCases.ForEach(c => coefficiens.Add(1d));
            // New rules get id -1; only their names carry the counter.
            int id = -1;
            this.Add(new CombinationRuleVM(id, string.Format(MessagesNS.String_CombinationIDfStr, ++this.myLastAddId),
                1, string.Empty, coefficiens, myCombiTypeSources));
            this.SelectedItem = this.ElementAt(this.Count - 1);
        }

        internal void CopyCombination()
        {
            if (this.selectedItem != null)
            {
                int id = -1;
                this.Add(new CombinationRuleVM(id, string.Format(MessagesNS.String_CombinationIDfStr, ++this.myLastAddId), this.selectedItem.PredefinedCheckCombination,
                    selectedItem.Type, this.selectedItem.Coefficients.ToList(), myCombiTypeSources));
                this.SelectedItem = this.ElementAt(this.Count - 1);
            }
        }

        internal void DeleteCombination()
        {
            if (this.selectedItem != null)
            {
                int selectedIndex = this.IndexOf(this.selectedItem);
                if (selectedIndex >= 0)
                {
                    this.RemoveAt(selectedIndex);
                    // Keeps the same position, or the new last one when the last rule was removed;
                    // for example, deleting index 2 of 3 selects index 1, and deleting the only
                    // rule gives -1 and clears the selection.
                    selectedIndex = Math.Min(selectedIndex, this.Count - 1);
                    if (selectedIndex < 0)
                    {
                        this.selectedItem = null;
                        this.OnPropertyChanged(new PropertyChangedEventArgs("SelectedCombinationRuleVM"));
                    }
                    else
                    {
                        this.SelectedItem = this.ElementAt(selectedIndex);
                    }
                }
            }
        }

        internal void DeleteAllCombination()
        {
            // The field is cleared directly because the SelectedItem setter would ignore null.
            this.Clear();
            this.selectedItem = null;
            this.OnPropertyChanged(new PropertyChangedEventArgs("SelectedCombinationRuleVM"));
        }

        #endregion COMMANDS

        #region IEditableObyect Members

        bool edited;

        public event EventHandler EditEnded;

        public void BeginEdit()
        {
            // CancelEdit only clears this flag and raises nothing; EndEdit is the only method that
            // raises EditEnded.
            this.edited = true;
        }

        public void CancelEdit()
        {
            this.edited = false;
        }

        public void EndEdit()
        {
            this.edited = false;
            NotifyEditEnded();
        }

        void NotifyEditEnded()
        {
            if (!edited)
            {
                // The handler is copied to a local before the null check, so a handler removed in
                // between cannot cause a null call.
                var eventHandler = EditEnded;
                if (eventHandler != null)
                    eventHandler(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
