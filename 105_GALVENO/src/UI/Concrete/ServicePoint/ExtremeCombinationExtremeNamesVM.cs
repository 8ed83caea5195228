/*
 * Holds a list of named items for the extreme-combination views, exposed as an observable list
 * that is replaced as a whole and announced through the Names notification.
 */
using CI.Common;
using System.Collections;
using System.Collections.CI.Common;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public class ExtremeCombinationExtremeNameVM : NotifyPropertyChangedImpl
    {
        public ExtremeCombinationExtremeNameVM()
        {
        }

        /// <summary>
        /// A plain auto-property, so changing Name raises no change notification.
        /// </summary>
        public string Name { get; set; }
    }
    public class ExtremeCombinationExtremeNamesVM : NotifyPropertyChangedImpl
    {
        private ObservableList<ExtremeCombinationExtremeNameVM> names;

        public ExtremeCombinationExtremeNamesVM()
        {
            names = new ObservableList<ExtremeCombinationExtremeNameVM>();
        }

        [SuppressMessage("Performance", "CA1819:Properties should not return arrays", Justification = "<Pending>")]
        public IList<ExtremeCombinationExtremeNameVM> Names
        {
            get
            {
                return names;
            }
            // Copies the given items into a new observable list and then raises Names; adding to
            // the returned list changes it in place and does not raise Names.
            set
            {
                names = new ObservableList<ExtremeCombinationExtremeNameVM>( value);
                OnPropertyChanged("Names");
            }
        }
    }
}
