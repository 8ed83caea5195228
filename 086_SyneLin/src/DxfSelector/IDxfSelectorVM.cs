/*
 * A controller for DXF selection that also exposes its IDxfSelectorWr wrapper.
 */
using GALVENO.UI.Common;
using SyneLin.Common.PlugIn;
using System;
using SyneLin.WsBase;

namespace SyneLin.DxfSelector
{
    public interface IDxfSelectorVM : IVMController, IVMControllerDrawing, IDisposable
    {
        IDxfSelectorWr Wrapper { get; }
    }
}
