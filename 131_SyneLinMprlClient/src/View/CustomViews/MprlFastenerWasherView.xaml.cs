namespace SyneLin.MprlClient.View.CustomViews
{
	/// <summary>
	/// Interaction logic for MprlFastenerWasherView.xaml
	/// </summary>
	public partial class MprlFastenerWasherView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MprlFastenerWasherView"/> class.
		/// </summary>
		public MprlFastenerWasherView()
		{
			// Loads the XAML markup; named elements declared in the markup are null until this
			// call returns.
			this.InitializeComponent();
		}
	}
}
