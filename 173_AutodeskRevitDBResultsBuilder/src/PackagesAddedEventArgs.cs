using System;
using System.Collections.Generic;
using System.Collections.ObjectModel; 
namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// This event cames from ResultsBuilder, when some packages are added.
    /// </summary>
    public class PackagesAddedEventArgs : EventArgs
    {
        private List<Guid> addedPackages;

        private Document document;

        internal PackagesAddedEventArgs(IEnumerable<Guid> guids, Document document)
        {
            // The ids are copied, so later changes to the caller's sequence do not show here. A
            // null sequence throws.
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
                // Each read wraps the private list in a new read-only view, so callers cannot
                // change the ids.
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
