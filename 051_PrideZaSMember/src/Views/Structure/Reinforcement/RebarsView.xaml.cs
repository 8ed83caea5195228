namespace PrideZa.SMember.Views.Structure.Reinforcement
{
	/// <summary>
	/// Interaction logic for RebarsView.xaml
	/// </summary>
	public partial class RebarsView
	{
		/// <summary>
		/// Code-behind only loads the XAML.
		/// </summary>
		public RebarsView()
		{
            InitializeComponent();
        }
	}
}
