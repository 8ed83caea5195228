using System;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.WsLib;
using SyneLin.WsLibBlock2DService;

namespace SyneLin.WsLibBlock2DClient
{
    /// <summary>
    /// A 2D library block as its dialog edits it: the block's parameters opened on the library's
    /// service, the cross-section its members take (of the project's, by id); OK hands the block's
    /// geometry to the callback.
    /// </summary>
    public class LibBlock2DItemVM : WsLibItemVM
    {
        private readonly IDalLibBlock2D myBlocks;
        private readonly Guid myBlockId;
        private readonly Action<GeometryResult> myCallback;

        public LibBlock2DItemVM(IDalLibBlock2D blocks, Guid blockId, IDictionary<int, IUnitData> units, Dictionary<int, string> crossSections, int actualCss, Action<GeometryResult> callback)
        {
            myBlocks = blocks;
            myBlockId = blockId;
            myCallback = callback;
            CrossSections = crossSections;
            ActualCss = actualCss;
            Initialize(blocks, blockId.ToByteArray(), units, null, null);
        }

        /// <summary>The project's cross-sections by id, of which the block's members take one.</summary>
        public Dictionary<int, string> CrossSections { get; private set; }

        public int ActualCss { get; set; }

        public override void OnOK()
        {
            base.OnOK();
            myBlocks.Geometry(myBlockId, geometry =>
            {
                if (geometry != null)
                    myCallback(geometry);
            });
        }
    }
}
