/*
 * A committable controller that returns its pages as a list of string-keyed controls.
 */
using GALVENO.ServiceTypes.Common;
using System.Collections.Generic;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Setup
{
    public interface IPagedSetupContentController : ICommitable
    {
        IList<KeyValuePair<string, Control>> GetPages();
    }
}
