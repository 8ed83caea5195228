namespace SyneLin.MprlClient.View.CustomViews
{
	/// <summary>
	/// Interaction logic for MprlSteelMaterialRUSView.xaml
	/// </summary>
	public partial class MprlSteelMaterialRUSView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MprlSteelMaterialRUSView"/> class.
		/// </summary>
		public MprlSteelMaterialRUSView()
		{
			// Loads the XAML markup into this instance; named elements declared in the markup are
			// null until this call returns.
			this.InitializeComponent();
		}
	}
}
