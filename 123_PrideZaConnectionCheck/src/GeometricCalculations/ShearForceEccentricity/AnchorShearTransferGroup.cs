/*
 * Keeps a set of anchor geometries with one eccentricity value, lets more anchors be appended in
 * batches, and answers whether an anchor with a given UniqueId belongs to it.
 */
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheck.GeometricCalculations.ShearForceEccentricity
{
    public class AnchorShearTransferGroup
    {
        IList<AnchorGeometry> anchorGeoms;
        public double eccentricityValue { get; set; }

        public AnchorShearTransferGroup(IList<AnchorGeometry> anchorGeoms, double eccentricityValue)
        {
            this.anchorGeoms = anchorGeoms;
            this.eccentricityValue = eccentricityValue;
        }

        /// <summary>
        /// Appends in place to the stored reference, so the constructor's list must be a
        /// List&lt;AnchorGeometry&gt;, and the caller's list object grows too.
        /// </summary>
        public void AddBatch(IList<AnchorGeometry> anchorGeoms)
        {
            (this.anchorGeoms as List<AnchorGeometry>).AddRange(anchorGeoms);
        }

        /// <summary>
        /// Gives false for an empty group and true on the first UniqueId match, even if duplicates
        /// exist.
        /// </summary>
        public bool IsAnchorInGroup(int uniqueId)
        {
            return this.anchorGeoms.ToList().Find(a => a.Anchor.UniqueId == uniqueId) != null;
        }
    }
}
