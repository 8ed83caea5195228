namespace SyneLin.MprlClient.View.CustomViews
{
	/// <summary>
	/// Interaction logic for MprlFastenerNutView.xaml
	/// </summary>
	public partial class MprlFastenerNutView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MprlFastenerNutView"/> class.
		/// </summary>
		public MprlFastenerNutView()
		{
			// Loads the XAML markup; named elements declared in the markup are null until this
			// call returns.
			this.InitializeComponent();
		}
	}
}
