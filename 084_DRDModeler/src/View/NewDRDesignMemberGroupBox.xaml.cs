using System.Windows.Controls;
using SyneLin.DRDesign;
using SyneLin.WsCommon;
using Telerik.Windows.Controls;

namespace DRDModeler.View
{
    /// <summary>
    /// Groubox of members dat of new dr design
    /// </summary>
    public partial class NewDRDesignMemberGroupBox
    {
        #region CTor

        /// <summary>
        /// Ribbon group for member data; its content is not declared in the XAML.
        /// </summary>
        public NewDRDesignMemberGroupBox()
        {
            InitializeComponent();
        }
        #endregion
    }
}
