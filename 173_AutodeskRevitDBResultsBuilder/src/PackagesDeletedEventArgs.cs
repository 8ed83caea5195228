using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// This event cames from ResultsBuilder, when some packages are removed.
    /// </summary>
    public class PackagesDeletedEventArgs : EventArgs
    {
        private List<Guid> deletedPackages;

        private Document document;


        internal PackagesDeletedEventArgs(IEnumerable<Guid> guids, Document document)
        {
            this.deletedPackages = new List<Guid>(guids);
            this.document = document;
        }

        /// <summary>
        /// The list of deleted packages.
        /// </summary>
        public ReadOnlyCollection<Guid> DeletedPackages
        {
            get
            {
                return new ReadOnlyCollection<Guid>(deletedPackages);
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
