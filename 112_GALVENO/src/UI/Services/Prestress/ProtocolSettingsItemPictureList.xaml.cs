/*
 * List view for the pictures of a protocol settings item, which ProtocolSettingsItemControl binds
 * to PictureList.
 */
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// ProtocolSettingsItemPictureList.xaml.
    /// </summary>
    public partial class ProtocolSettingsItemPictureList : ListView
    {
        #region constructor
        public ProtocolSettingsItemPictureList()
        {
            InitializeComponent();
        }
        #endregion
    }
}
