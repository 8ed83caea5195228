using SyneLin.WsBase;
using PrideZa.Diagnostics;

namespace DRDModelerApp
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : WsMainWindow
	{
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class.
        /// </summary>
        public MainWindow()
		{
            // Uses the static logger, which is initialised by its field initialiser before this
            // constructor body runs.
            ideaLogger.Info($"new {nameof(MainWindow)}", null);
            InitializeComponent();
            // Called after InitializeComponent so the XAML-defined content exists first.
            InitAppVisualizer();

            ideaLogger.Info($"new {nameof(MainWindow)}.Done", null);
        }

        #endregion

        private static IIdeaLogger ideaLogger = PrideZa.Diagnostics.LoggerCreator.CreateLogger($"{nameof(MainWindow)}");

		/// <summary>
		/// Gets the name of the application.
		/// </summary>
		/// <returns>NameOfTheApplication</returns>
		protected override string AppName
		{
			get { return Properties.Resources.AppName; }
		}
	}
}
