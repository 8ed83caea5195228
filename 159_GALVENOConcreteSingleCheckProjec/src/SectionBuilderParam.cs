/*
 * Plain mutable holder: each of the six properties reads and writes one backing field with no
 * checks, so every value stays null until a caller sets it.
 */
using System;
using CI.Geometry3D;
using CI.StructuralElements;
using System.Threading;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.StructModel.Loading;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
    /// <summary>
    /// A collection of parameters of the SingleCheckProject.Builder
    /// </summary>
    public class SectionBuilderParam
    {
        IResultClassProviderDictionary _resultClassDictionary;
        ISystemLengthProvider _systemLengthProvider;
        /// <summary>
        /// Nothing assigns a default here, so any invocation needs a null check.
        /// </summary>
        Action<double, string> _progress;
        /// <summary>
        /// Holding the source rather than a token lets whoever has this object request
        /// cancellation, not only observe it.
        /// </summary>
        CancellationTokenSource _cancellationTokenSrc;
        SingleCheckProject _existingProject;
        /// <summary>
        /// Typed as object, so a reader must cast it back to whatever type was stored.
        /// </summary>
        Object _customParam;

        /// <summary>
        /// ResultClassDictionary 
        /// </summary>
        public IResultClassProviderDictionary ResultClassDictionary
        {
            get { return _resultClassDictionary; }
            set { _resultClassDictionary = value; }
        }

        /// <summary>
        /// SystemLengthProvider 
        /// </summary>
        public ISystemLengthProvider SystemLengthProvider
        {
            get { return _systemLengthProvider; }
            set { _systemLengthProvider = value; }
        }

        /// <summary>
        /// progress event
        /// </summary>
        public Action<double, string> Progress
        {
            get { return _progress; }
            set { _progress = value; }
        }

        /// <summary>
        /// cancellationToken 
        /// </summary>
        public CancellationTokenSource CancellationTokenSrc
        {
            get { return _cancellationTokenSrc; }
            set { _cancellationTokenSrc = value; }
        }

        /// <summary>
        /// ExistingProject 
        /// </summary>
        public SingleCheckProject ExistingProject
        {
            get { return _existingProject; }
            set { _existingProject = value; }
        }

        /// <summary>
        /// CustomParam 
        /// </summary>
        public Object CustomParam
        {
            get { return _customParam; }
            set { _customParam = value; }
        }
    }
}
