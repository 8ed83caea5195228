using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// A fastener (bolt assembly) library item: the library's item that its factory,
    /// <see cref="FastenerLibFactory"/>, makes by the id of its type.
    /// </summary>
    public interface IFastenerLibItem : IWsLibItem
    {
        /// <summary>The item's define: its records and their initial data.</summary>
        LibItemDefine GetDefine();
    }
}
