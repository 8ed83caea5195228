/*
 * Records, for an original cross-section id, the new cross-section ids made from it, each paired
 * with an Alpha value, plus a conversion table keyed by int on Perst storage.
 */
using System.Collections.Generic;

namespace GALVENO.StructModel.Conversion
{
    public class CrossSectionRotated
    {
        public CrossSectionRotated(int newId, double alpha)
        {
            this.NewCssId = newId;
            this.Alpha = alpha;
        }
        public int NewCssId { get; set; }
        public double Alpha { get; set; }
    }

    public class SENRotatedCrossSectionData
    {
        public SENRotatedCrossSectionData()
        {
            // The list starts empty, so entries can be added without a null check.
            RotatedCss = new List<CrossSectionRotated>();
        }
        public int OrigCssId { get; set; }
        public IList<CrossSectionRotated> RotatedCss { get; set; }
    }

    public class SENRotatedCrossSectionTable : ConversionTableBase<int, object>, ISENRotatedCrossSectionTable
    {
        public SENRotatedCrossSectionTable(Perst.Storage storage) : base(storage)
        {
        }
    }
}
