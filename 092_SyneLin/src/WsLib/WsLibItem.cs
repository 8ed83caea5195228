using System.Windows.Media.Imaging;
using CI.SceneDrw2D;
using SyneLin.Common;

namespace SyneLin.WsLib.PlugIn
{
    /// <summary>
    /// A library item's processing: the definition of its entries, their validation and, where the
    /// item has them, its picture and help picture. Its values are shown in the given units.
    /// </summary>
    public abstract class WsLibItem : IWsLibItem
    {
        protected IUnitsProvider myUnitsProvider;

        protected WsLibItem(IUnitsProvider units)
        {
            myUnitsProvider = units;
        }

        public abstract LibItemDefine CreateDefine();

        public abstract ValidateResult Validate(bool initial, LibItemData data);

        /// <summary>The picture of the data (none: the item has no picture).</summary>
        public virtual Scene2D GetPicture(LibItemData data) => null;

        /// <summary>The help picture (none: the item has no help picture).</summary>
        public virtual BitmapImage GetHelpPicture() => null;

        public virtual void Dispose()
        {
        }
    }
}
