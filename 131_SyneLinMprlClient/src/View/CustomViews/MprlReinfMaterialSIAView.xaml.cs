namespace SyneLin.MprlClient.View.CustomViews
{
	/// <summary>
	/// Interaction logic for MprlReinfMaterialSIAView.xaml
	/// </summary>
	public partial class MprlReinfMaterialSIAView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MprlReinfMaterialSIAView"/> class.
		/// </summary>
		public MprlReinfMaterialSIAView()
		{
			// Loads the XAML markup into this instance; named elements declared in the markup are
			// null until this call returns.
			this.InitializeComponent();
		}
	}
}
