using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// This event cames from ResultsBuilder, when some packages are changed.
    /// </summary>
    public class PackagesStatusChangedEventArgs : EventArgs
    {
        private List<Guid> changedPackages;

        private Document document;

        internal PackagesStatusChangedEventArgs(IEnumerable<Guid> guids, Document document)
        {
            this.changedPackages = new List<Guid>(guids);
            this.document = document;
        }

        /// <summary>
        /// The list of changed packages.
        /// </summary>
        public ReadOnlyCollection<Guid> ChangedPackages
        {
            get
            {
                return new ReadOnlyCollection<Guid>(changedPackages);
            }
        }
        /// <summary>
        /// The source document.
        /// </summary>
        public Document Document
        {
            get
            {
                return document;
            }
        }
    }
}
