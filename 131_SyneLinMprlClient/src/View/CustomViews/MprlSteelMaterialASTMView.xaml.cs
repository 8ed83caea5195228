namespace SyneLin.MprlClient.View.CustomViews
{
	/// <summary>
	/// Interaction logic for MprlSteelMaterialASTMView.xaml
	/// </summary>
	public partial class MprlSteelMaterialASTMView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MprlSteelMaterialASTMView"/> class.
		/// </summary>
		public MprlSteelMaterialASTMView()
		{
			// Loads the XAML markup into this instance; named elements declared in the markup are
			// null until this call returns.
			this.InitializeComponent();
		}
	}
}
