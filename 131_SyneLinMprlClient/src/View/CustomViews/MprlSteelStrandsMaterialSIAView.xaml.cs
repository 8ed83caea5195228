namespace SyneLin.MprlClient.View.CustomViews
{
	/// <summary>
	/// Interaction logic for MprlSteelStrandsMaterialSIAView.xaml
	/// </summary>
	public partial class MprlSteelStrandsMaterialSIAView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MprlSteelStrandsMaterialSIAView"/> class.
		/// </summary>
		public MprlSteelStrandsMaterialSIAView()
		{
			// Loads the XAML markup into this instance, so named elements declared in the markup
			// are null until this call returns.
			this.InitializeComponent();
		}
	}
}
