using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Properties;
using SyneLin.WsLibCssService;
using System.Web;

namespace ConModeler.Report.HtmlReport
{
    /// <summary>
    /// Shear force transfer info.
    /// </summary>
    public sealed class ShearForceTransferInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="anchorGrid">Anchors</param>
        /// <param name="dataRepository">Cached data.</param>
        public ShearForceTransferInfo(SyneLin.Connections.Model.IAnchorGrid anchorGrid, IConnectionDataRepository dataRepository)
        {
            // Method
            switch (anchorGrid.ShearForceTransfer)
            {
                // Any other transfer method leaves Method null.
                case SyneLin.Connections.Data.ShearForceTransferMethods.Anchors:
                    Method = SyneLin.Connections.Properties.Resources.Anchors;
                    break;
                case SyneLin.Connections.Data.ShearForceTransferMethods.Friction:
                    Method = SyneLin.Connections.Properties.Resources.Friction;
                    break;
                case SyneLin.Connections.Data.ShearForceTransferMethods.ShearIron:
                    Method = SyneLin.Connections.Properties.Resources.ShearIron;
                    break;
            }

            // Shear iron
            if(anchorGrid.ShearForceTransfer == SyneLin.Connections.Data.ShearForceTransferMethods.ShearIron)
            {
                IsShearIron = true;
                // The name is HTML-encoded first, so a leading '#' still marks a database
                // reference after encoding.
                string shortCssName = HttpUtility.HtmlEncode(anchorGrid.ShearIron.CrossSection.Name);
                string shortCssNameToFind = shortCssName;
                string fullCssName = shortCssName; // User defined, without cloud
                // A name such as "#12" refers to database entry 12. When the id parses and is
                // found, both names are replaced by the database names. Otherwise the encoded name
                // is used for both.
                if (!string.IsNullOrWhiteSpace(shortCssNameToFind) && shortCssNameToFind[0] == '#')
                {
                    shortCssNameToFind = shortCssNameToFind.Substring(1, shortCssNameToFind.Length - 1);
                    // The names read from the database are not HTML-encoded.
                    if (int.TryParse(shortCssNameToFind, out int iDataBaseId) && dataRepository.DataWs.CrossSections.TryGetValue(iDataBaseId, out CrossSectionData data))
                    {
                        fullCssName = data.ReadFullName(); // From database
                        shortCssName = data.ReadLibDataShortName(); // From database
                    }
                }
                FullCssName = fullCssName;
                ShortCssName = shortCssName;
                Length = anchorGrid.ShearIron.Length;
            }
        }

        /// <summary>
        /// Gets information about shear iron.
        /// </summary>
        public bool IsShearIron { get; }

        /// <summary>
        /// Gets shear force transfer.
        /// </summary>
        public string Method { get; }

        /// <summary>
        /// Gets full name of the cross-section.
        /// </summary>
        public string FullCssName { get; }

        /// <summary>
        /// Gets short name of the cross-secion.
        /// </summary>
        public string ShortCssName { get; }

        /// <summary>
        /// Gets length of shear ideon.
        /// </summary>
        public double Length { get; }
    }
}
