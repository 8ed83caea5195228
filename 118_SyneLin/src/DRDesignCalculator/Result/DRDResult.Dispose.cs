namespace SyneLin.DRDesignCalculator.Result
{
    using System;
    using System.Linq;

    /// <summary>
    /// The disposal that DRDResult's <see cref="IDisposable"/> declares and no piece holds.
    /// </summary>
    public abstract partial class DRDResult : IDisposable
    {
        /// <summary>
        /// Disposes the result's open readers (their files) and empties the reader and min/max
        /// caches that <see cref="Close"/> empties.
        /// </summary>
        public void Dispose()
        {
            foreach (ResultReader rr in resultReaders.Values.Where(r => r != null).ToList())
            {
                rr.Dispose();
            }

            foreach (DataReader dr in dataReaders.Values.Where(r => r != null).ToList())
            {
                dr.Dispose();
            }

            resultReaders.Clear();
            dataReaders.Clear();
            element2DMinMax.Clear();
            element1DMinMax.Clear();
            nodeMinMax.Clear();
        }
    }
}
