using System.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Interaction logic for ResultLabelControl.xaml
	/// </summary>
	public partial class ResultLabelControl : UserControl
	{
        #region Constructors
        /// <summary>
        /// User control whose content is defined by its XAML.
        /// </summary>
        public ResultLabelControl()
		{
			this.InitializeComponent();
		}
		#endregion
	}
}
