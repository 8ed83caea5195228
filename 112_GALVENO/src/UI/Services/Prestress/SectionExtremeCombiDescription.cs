/*
 * Copies the combination name, description, description id, extreme and position from an
 * ISectionExtremeAttributeCombi and pairs them with a combination type supplied by the caller,
 * giving HtmlCombiDescriptionsTable one row object per entry.
 */
namespace GALVENO.UI.Services.Prestress
{
    using GALVENO.Services.Concrete.ServicePoint;

    public class SectionExtremeCombiDescription
    {
        #region Constructors

        /// <summary>
        /// Values are read once here, so later changes to data are not reflected.
        /// </summary>
        public SectionExtremeCombiDescription(ISectionExtremeAttributeCombi data, string combitype)
        {
            CombiName = data.CombiName;
            CombiDescription = data.CombiDescription;
            CombiDescriptionId = data.CombiDescriptionId;
            Extreme = data.Extreme;
            Position = data.Position;
            CombiType = combitype;
        }

        #endregion Constructors

        #region Properties

        public string CombiName { get; internal set; }

        public string CombiDescription { get; internal set; }

        public int CombiDescriptionId { get; internal set; }

        public string Extreme { get; internal set; }

        public string Position { get; internal set; }

        public string CombiType { get; internal set; }

        #endregion Properties
    }
}
