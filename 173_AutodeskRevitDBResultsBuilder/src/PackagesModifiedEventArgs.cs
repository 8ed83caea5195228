using System;
using System.Collections.Generic;
using System.Collections.ObjectModel; 

namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// This event cames from ResultsBuilder, when some packages are modified.
    /// </summary>
    public class PackagesModifiedEventArgs : EventArgs
    {
        private List<Guid> addedPackages;

        private Document document;

        internal PackagesModifiedEventArgs(IEnumerable<Guid> guids, Document document)
        {
            this.addedPackages = new List<Guid>(guids);
            this.document = document;
        }

        /// <summary>
        /// The list of added packages.
        /// </summary>
        public ReadOnlyCollection<Guid> AddedPackages
        {
            get
            {
                return new ReadOnlyCollection<Guid>(addedPackages);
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
