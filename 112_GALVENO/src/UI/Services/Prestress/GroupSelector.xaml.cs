using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.ComponentModel.Composition;
using CI.ControlLibraryWpf;
using GALVENO.UI.Common;
using CI.DataModel;

namespace GALVENO.UI.Services.Prestress
{	
    /// <summary>
	/// Control that use in prestress input to select groups
	/// </summary>
	public partial class GroupSelector
    {
        /// <summary>
        /// Layout holds two data grids side by side: available groups on the left and selected
        /// groups on the right.
        /// </summary>
        public GroupSelector()
        {
            this.InitializeComponent();            
        }
    }
}
