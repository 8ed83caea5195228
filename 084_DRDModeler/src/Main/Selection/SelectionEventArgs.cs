using System;
using DRDModeler.CssService;
using SyneLin.Common;

namespace DRDModeler.Main.Selection
{
    /// <summary>
    /// A holder of the DRD modeler's module: made once with the data model and a maker of the
    /// cross-section service over it, and never kept.
    /// </summary>
    internal sealed class SelectionEventArgs
    {
        // What this holder stands for is in no file: it hands nothing back, so its body is empty.
        internal SelectionEventArgs(IWsPipe model, Func<object, CssWsService> createService)
        {
        }
    }
}
