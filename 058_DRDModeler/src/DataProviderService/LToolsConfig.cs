using System.Collections.Generic;

namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Class LToolsConfig.
    /// </summary>
    internal class LToolsConfig : SyneLin.LTools.IConfig
    {
        /// <summary>
        /// Gets or sets the type of the l.
        /// </summary>
        /// <value>The type of the l.</value>
        public int LType { get; set; }

        /// <summary>
        /// Gets or sets the disabled.
        /// </summary>
        /// <value>The disabled.</value>
        public List<int> Disabled { get; set; } = new List<int>();

        /// <summary>
        /// Gets or sets the c modules.
        /// </summary>
        /// <value>The c modules.</value>
        public List<int> CModules { get; set; } = new List<int>();

        /// <summary>
        /// Gets or sets a value indicating whether [use c modules].
        /// </summary>
        /// <value><c>true</c> if [use c modules]; otherwise, <c>false</c>.</value>
        public bool UseCModules { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show DLG].
        /// </summary>
        /// <value><c>true</c> if [show DLG]; otherwise, <c>false</c>.</value>
        public bool ShowDlg { get; set; }

        /// <summary>
        /// Both start as null rather than empty, so a consumer must tell an unset key from a blank
        /// one.
        /// </summary>
        public string Key { get; set; } = null;
        /// <summary>
        /// Null by default, in the same way as Key.
        /// </summary>
        public string HaspKeyAddress { get; set; } = null;
    }
}
