using SyneLin.Connections.Data;

namespace PrideZa.ConnectionCheck.Detailing
{
    /// <summary>
    /// Welds detailing data.
    /// </summary>
    public class WeldDetailingData
    {
        /// <summary>
        /// Gets or sets the connected parts minimum thickness.
        /// </summary>
        /// <value>
        /// The connected parts minimum thickness.
        /// </value>
        public double ConnPartsMinThickness { get; set; }

        /// <summary>
        /// Gets or sets the connected parts maximum thickness.
        /// </summary>
        /// <value>
        /// The connected parts maximum thickness.
        /// </value>
        public double ConnPartsMaxThickness { get; set; }

        /// <summary>
        /// Gets or sets the connected parts yield strength.
        /// </summary>
        /// <value>
        /// The connected parts yield strength.
        /// </value>
        public double Ryn { get; set; }

        /// <summary>
        /// Gets or sets the type of the weld.
        /// </summary>
        /// <value>
        /// The type of the weld.
        /// </value>
        public WeldTypeCode WeldTypeCode { get; set; }

        /// <summary>
        /// Gets or sets the SNIP weld type.
        /// </summary>
        /// <value>
        /// The SNIP weld type.
        /// </value>
        public PrideZa.ConnectionBasicTypes.Data.WeldingTypeSNIP WeldingTypeSNIP { get; set; }
    }
}
