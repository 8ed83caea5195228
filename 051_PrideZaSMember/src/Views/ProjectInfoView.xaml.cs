namespace PrideZa.SMember.Views;

/// <summary>
/// Interaction logic for ProjectInfoView.xaml.
/// </summary>
public partial class ProjectInfoView
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectInfoView"/> class.
    /// </summary>
    public ProjectInfoView()
    {
        // Holds no logic beyond loading its XAML.
        this.InitializeComponent();
    }
}
