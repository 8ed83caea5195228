using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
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

        /// <summary>Writes the structural model's bolt assembly into the item's data.</summary>
        void FromCM(LibItemData data, BoltAssembly bolt, IMaterialContainerConversionTable materials);

        /// <summary>Fills the structural model's bolt assembly from the item's data; its grade from the materials.</summary>
        void ToCM(BoltAssembly bolt, LibItemData data, IMaterialContainerConversionTable materials);
    }
}
