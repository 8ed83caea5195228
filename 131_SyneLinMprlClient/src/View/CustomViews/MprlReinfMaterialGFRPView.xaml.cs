namespace SyneLin.MprlClient.View.CustomViews
{
	/// <summary>
	/// Interaction logic for MprlReinfMaterialGFRPView.xaml
	/// </summary>
	public partial class MprlReinfMaterialGFRPView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MprlReinfMaterialGFRPView"/> class.
		/// </summary>
		public MprlReinfMaterialGFRPView()
		{
			// Loads the XAML markup into this instance; named elements declared in the markup are
			// null until this call returns.
			this.InitializeComponent();
		}
	}
}
