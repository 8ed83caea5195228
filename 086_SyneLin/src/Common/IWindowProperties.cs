using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

namespace SyneLin.Common
{
    /// <summary>
    /// Window-level settings a plug-in can adjust, such as title suffix, file-menu image and ribbon
    /// groups.
    /// </summary>
    public interface IWindowProperties
    {
        string MainTitlePostfix { get; set; }
        ImageSource MenuFileImage { get; set; }
        /// <summary>
        /// Read-only, so callers can enumerate the groups but not replace the sequence.
        /// </summary>
        IEnumerable<Control> ListRibbonGroups { get; }
        /// <summary>The main window's title and logo, which a brand may set.</summary>
        string Title { get; set; }
        ImageSource Logo { get; set; }
    }
}
