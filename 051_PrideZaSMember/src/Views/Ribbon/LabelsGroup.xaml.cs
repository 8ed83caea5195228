namespace PrideZa.SMember.Views.Ribbon
{
	/// <summary>
	/// Interaction logic for LabelsGroup.xaml
	/// </summary>
	public partial class LabelsGroup
	{
		/// <summary>
		/// Code-behind only loads the XAML.
		/// </summary>
		public LabelsGroup()
		{
            InitializeComponent();
        }
	}
}
