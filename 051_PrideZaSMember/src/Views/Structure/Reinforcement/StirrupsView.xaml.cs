namespace PrideZa.SMember.Views.Structure.Reinforcement
{
	/// <summary>
	/// Interaction logic for StirrupsView.xaml
	/// </summary>
	public partial class StirrupsView
	{
		/// <summary>
		/// Code-behind only loads the XAML.
		/// </summary>
		public StirrupsView()
		{
            InitializeComponent();
        }
	}
}
