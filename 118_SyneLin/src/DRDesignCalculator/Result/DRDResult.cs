/*
 * Holds the outcome of a 2D DR model calculation. It reads solver status from the analysis model,
 * keeps open result and data readers keyed by object, and caches minimum and maximum values for 2D
 * elements, 1D elements, tendons and nodes, keyed by integer. SaveResult copies that state into a
 * DRDResultSerializable and writes it to DRDResult.bin in the directory given by the derived
 * class, and LoadResult reads the file back and applies it. Close shuts every non-null reader and
 * empties all caches. The provider is held only weakly, so lookups through it return null once it
 * has been collected.
 */
namespace SyneLin.DRDesignCalculator.Result
{
    using AnalysisModel;
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Represents calculation results of a 2D DR model
    /// </summary>
    public abstract partial class DRDResult : IDisposable
    {
        #region Data Members

        /// <summary>
        /// A weak reference keeps this result from holding its provider alive, so ModelDR2D and
        /// ResultProvider return null once the provider has been collected.
        /// </summary>
        private readonly WeakReference<DRDResultProvider> resultProviderRef;
        private IAnalysisModel analysisModel;
        private DRDesign.Nonconformity.DRModel2DNonConformities nonconformities;

        /// <summary>
        /// Close calls Close on each non-null value here and then clears the map.
        /// </summary>
        private readonly IDictionary<object, ResultReader> resultReaders;
        private bool isClosed;
        private readonly IDictionary<object, DataReader> dataReaders;
        /// <summary>
        /// These caches are filled through the internal properties below, serialized by SaveResult,
        /// restored by LoadResult and emptied by Close.
        /// </summary>
        private readonly IDictionary<int, ResultMinMaxValuesElement2D> element2DMinMax;
        private readonly IDictionary<int, ResultMinMaxValuesElement1D> element1DMinMax;
        private readonly IDictionary<int, ResultMinMaxTendonValuesElement1D> tendonMinMax1D;
        private readonly IDictionary<int, ResultMinMaxValuesNode> nodeMinMax;

        #endregion

        #region Methods

        /// <summary>
        /// SaveResult writes nothing when this directory does not exist, and both saving and
        /// loading build the file path from it.
        /// </summary>
        public abstract string GetResultDir();
        protected abstract int GetNumIndexes();

        protected DRDResult(DRDResultProvider resultProvider, IAnalysisModel analysisModel, DRDesign.Nonconformity.DRModel2DNonConformities nonconformities)
        {
            this.resultProviderRef = new WeakReference<DRDResultProvider>(resultProvider);

            resultReaders = new Dictionary<object, ResultReader>();
            dataReaders = new Dictionary<object, DataReader>();

            this.analysisModel = analysisModel;
            this.nonconformities = nonconformities;

            element2DMinMax = new Dictionary<int, ResultMinMaxValuesElement2D>();
            element1DMinMax = new Dictionary<int, ResultMinMaxValuesElement1D>();
            tendonMinMax1D = new Dictionary<int, ResultMinMaxTendonValuesElement1D>();
            nodeMinMax = new Dictionary<int, ResultMinMaxValuesNode>();

        }

        internal IDictionary<int, ResultMinMaxValuesElement2D> MinMaxValuesElement2D
        {
            get { return element2DMinMax; }
        }

        internal IDictionary<int, ResultMinMaxValuesElement1D> MinMaxValuesElement1D
        {
            get { return element1DMinMax; }
        }

        internal IDictionary<int, ResultMinMaxTendonValuesElement1D> MinMaxTendonValuesElement1D
        {
            get { return tendonMinMax1D; }
        }

        internal IDictionary<int, ResultMinMaxValuesNode> MinMaxValuesNode
        {
            get { return nodeMinMax; }
        }

        /// <summary>
        /// A derived class can override this to return a serializable subtype that captures more
        /// state; SaveResult uses the returned object for capturing.
        /// </summary>
        internal virtual DRDResultSerializable CreateSerializable()
        {
            return new DRDResultSerializable();
        }

        private string GetResultFilePath()
        {
            return Path.Combine(this.GetResultDir(), "DRDResult.bin");
        }

        internal void SaveResult()
        {
            // The directory is not created here, so a missing directory means the save is skipped.
            if (!Directory.Exists(this.GetResultDir()))
            {
                return;
            }

            DRDResultSerializable rResultSerializable = this.CreateSerializable();
            // CaptureFromResult runs outside the try block, so an exception thrown while capturing
            // reaches the caller, unlike failures while writing.
            rResultSerializable.CaptureFromResult(this);

            string name = this.GetResultFilePath();
            // Any exception from opening or serializing is caught and ignored, so the caller gets
            // no signal that the save failed.
            try
            {
                // FileMode.Create replaces any existing result file.
                using (FileStream fileStream = new FileStream(name, FileMode.Create, FileAccess.Write))
                {
                    DRDResult.serializer.Serialize(fileStream, rResultSerializable);

                    fileStream.Close();
                }
            }
            catch (Exception)
            {

            }
        }

        internal void LoadResult()
        {
            string name = this.GetResultFilePath();
            // Without a saved file, the current caches and state are left unchanged.
            if (!File.Exists(name))
            {
                return;
            }

            DRDResultSerializable rResultSerializable = null;

            // A failure to open, deserialize or cast the file returns early, and nothing is
            // applied to this instance.
            try
            {
                using (FileStream fileStream = new FileStream(name, FileMode.Open, FileAccess.Read))
                {
                    rResultSerializable = (DRDResultSerializable)DRDResult.serializer.Deserialize(fileStream);
                    fileStream.Close();
                }
            }
            catch (Exception)
            {
                return;
            }

            // This guards against a null object coming back from the deserializer.
            if (rResultSerializable != null)
            {
                rResultSerializable.ApplyToResult(this);
            }
        }

        #endregion

        #region Data Properties

        /// <summary>
        /// True only when a model is present, its solver status is valid and non-null, and the
        /// error code is zero; every other case yields false.
        /// </summary>
        public bool HasResult
        {
            get
            {
                if (analysisModel == null)
                {
                    return false;
                }

                if (analysisModel.get_SolverStatusValid(out ISolverStatus solverStatus))
                {
                    if (solverStatus != null)
                    {
                        return solverStatus.get_ErrorCode() == 0;
                    }

                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// COMPUTING_NOT_STARTED is returned for a missing model, an invalid status and a null
        /// status alike, so callers cannot tell these cases apart.
        /// </summary>
        public StopReasonType CalculationStopReason
        {
            get
            {
                if (analysisModel == null)
                {
                    return StopReasonType.COMPUTING_NOT_STARTED;
                }

                bool ret = analysisModel.get_SolverStatusValid(out ISolverStatus solverStatus);
                if (!ret || solverStatus == null)
                {
                    return StopReasonType.COMPUTING_NOT_STARTED;
                }

                return solverStatus.get_StopReason();
            }
        }

        public DRDesign.IDRModel2D ModelDR2D
        {
            get
            {
                // The extra null check covers a weak reference whose target was null from the
                // start.
                if (resultProviderRef.TryGetTarget(out DRDResultProvider rc) && rc != null)
                {
                    return rc.get_Idea().get_DRModel2D();
                }
                return null;
            }
        }

        public IAnalysisModel AnalysisModel
        {
            get { return analysisModel; }
        }

        public DRDesign.Nonconformity.DRModel2DNonConformities Nonconformities
        {
            get { return nonconformities; }
        }

        /// <summary>
        /// Closes result readers first, then data readers, then clears the caches; min and max
        /// values must be loaded or rebuilt after this call.
        /// </summary>
        public virtual void Close()
        {
            foreach (ResultReader rr in resultReaders.Values)
            {
                if (rr == null)
                {
                    continue;
                }

                rr.Close();
            }

            resultReaders.Clear();

            foreach (DataReader dr in dataReaders.Values)
            {
                if (dr == null)
                {
                    continue;
                }

                dr.Close();
            }

            dataReaders.Clear();

            element2DMinMax.Clear();
            element1DMinMax.Clear();
            tendonMinMax1D.Clear();
            nodeMinMax.Clear();
        }

        public DRDResultProvider ResultProvider
        {
            get
            {
                // The provider is returned only while it is still alive, and null otherwise.
                if (resultProviderRef.TryGetTarget(out DRDResultProvider drdrp))
                {
                    return drdrp;
                }

                return null;

            }
        }

        #endregion
    }
}
