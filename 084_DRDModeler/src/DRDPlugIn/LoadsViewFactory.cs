/*
 * Returns a fresh empty control list whatever design code and loads view model are passed, so
 * callers get no code-dependent ribbon items.
 */
using System.Windows.Controls;

using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn
{
    internal static class LoadsViewFactory
    {
        public static System.Collections.Generic.IList<Control> CreateCodeDependentRibbon(CodeType designCode, TaskLoadsVM context)
        {
            return new System.Collections.Generic.List<Control>();
        }
    }
}
