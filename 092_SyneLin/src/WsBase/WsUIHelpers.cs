using System.Windows;
using System.Windows.Controls;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Class with some helper functions.
    /// </summary>
    public class WsUIHelpers
    {
        #region Actual Value WPF Name and Uid

        /// <summary>
        /// Set WPF Name a Uid to actual value
        /// Name and Uid have to be the same 
        /// to HTMLdump works properly
        /// </summary>
        /// <param name="frameworkElement"></param>
        /// <param name="name"></param>
        public static void SetElementName(FrameworkElement frameworkElement, string name)
        {
            // A null element is ignored. Name must be a valid WPF identifier or the setter throws.
            // Uid gets the same string.
            if (frameworkElement == null) return;
            frameworkElement.Name = name;
            frameworkElement.Uid = name;
        }

        #endregion
    }
}
