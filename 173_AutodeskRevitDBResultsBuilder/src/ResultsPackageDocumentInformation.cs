/*
 * Keeps per-document results package bookkeeping: package descriptors, a filtered subset list, the
 * GUIDs of providers already asked, and an unknown-status flag. Each list is created on first
 * access, so callers always receive a usable list.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB.ResultsBuilder;
using Autodesk.Revit.DB.ResultsBuilder.RemoteResults;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    class ResultsPackageDocumentInformation
    {
        List<ResultsPackageDescriptor> descriptors;
        List<ResultsPackageDescriptor> fdescriptors;
        List<Guid> askedProviders;

        public ResultsPackageDocumentInformation()
        {
            IsUnknownStatus = false;
        }

        /// <summary>
        /// Every call returns the same stored list, so callers that add or remove items change this
        /// document's state directly.
        /// </summary>
        public List<ResultsPackageDescriptor> Descriptors
        {
            get
            {
                if (descriptors == null)
                    descriptors = new List<ResultsPackageDescriptor>();
                return descriptors;
            }
        }
        public List<ResultsPackageDescriptor> FilteredDescriptors
        {
            get
            {
                if (fdescriptors == null)
                    fdescriptors = new List<ResultsPackageDescriptor>();
                return fdescriptors;                
            }
        }

        public List<Guid> AskedProviders
        {
            get
            {
                if (askedProviders == null)
                    askedProviders = new List<Guid>();
                return askedProviders;
            }
        }
        /// <summary>
        /// Starts false in the constructor and is only changed through the public setter.
        /// </summary>
        public bool IsUnknownStatus { get; set; }
    }
}
