using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ResultsBuilder.RemoteResults
{
    /// <summary>
    /// This class represents the arguments passed to <see cref="ResultsChanged">ResultsChanged</see> event.
    /// Class objects are constructed by all the results provider in order to be able to notify the UI about changes in providers state.
    /// </summary>
    public class ResultsChangedEventArgs : EventArgs
    {
        #region Constructor
        /// <summary>Instantiates a new <see cref="ResultsChangedEventArgs" /> .</summary>
        /// <param name="action">The action.</param>
        public ResultsChangedEventArgs(ChangedAction action)
        {
            // Action is fixed at construction. Document, Descriptors, Provider and Packages stay
            // null unless an object initializer sets them. Query and load completions fill
            // Packages, get and update completions fill Descriptors, so a handler should check the
            // action before reading them.
            Action = action;
        }

        #endregion

        #region Properties

        /// <summary>
        /// It represents the document on which the provider operates.
        /// </summary>
        public Document Document { get; set; }

        /// <summary>
        /// It represents the current action of the Results Provider. <see cref="ChangedAction">ChangedAction</see>
        /// </summary>
        public ChangedAction Action { get; private set; }

        /// <summary>
        /// It lists the provider descriptor of the provider that raised the event. 
        /// </summary>
        public ICollection<ResultsPackageDescriptor> Descriptors { get; set; }

        /// <summary>
        /// It represents the provider instance that raised the event.
        /// </summary>
        public IResultsProvider Provider { get; set; }

        /// <summary>
        /// It lists the provider results packages involved with the change.
        /// </summary>
        public ICollection<ResultsPackage> Packages { get; set; }

        #endregion

    }

}
