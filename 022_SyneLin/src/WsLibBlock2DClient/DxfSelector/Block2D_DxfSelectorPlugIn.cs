using System;
using System.Collections.Generic;
using SyneLin.WsLibBlock2DService;
using Unity;

namespace SyneLin.WsLibBlock2DClient.DxfSelector
{
    /// <summary>
    /// The DXF selector of 2D blocks (Block2D_DxfSelectorVM), shown as a dialog: the block picked
    /// in a DXF drawing, with the project's cross-section its members take, goes to the callback.
    /// </summary>
    public static class Block2D_DxfSelectorPlugIn
    {
        public static void GoDialog(IUnityContainer container, string title, Dictionary<int, string> crossSections, int actualCss, Action<GeometryResult> callback)
        {
            // The DXF selector's framework (DxfSelectorVM, DxfSelectorPlugIn, its service) is in no file: no block is picked.
            callback(null);
        }
    }
}
