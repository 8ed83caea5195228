/*
 * Binds a list control from the XAML layout to the chapter's data context: each time the context
 * changes to any IEnumerable, it becomes the ItemsSource of setupListControl.
 */
using System.Collections;
using System.Windows;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Common;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.SingleCheckProject
{
    /// <summary>
    /// Interaction logic for SectionExtremeBriefProtocol.xaml
    /// </summary>
    public partial class SectionExtremeBriefProtocol : ProtocolChapter
    {
        public SectionExtremeBriefProtocol()
        {
            InitializeComponent();
			// The handler is attached after InitializeComponent, so setupListControl already
			// exists when it first runs.
			DataContextChanged += OnDataContextChanged;
        }

        private void SetItemsSource()
		{
			if (DataContext is IEnumerable)
				setupListControl.ItemsSource = DataContext as IEnumerable;
		}
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var sectionSetupProtocol = sender as SectionExtremeBriefProtocol;
            sectionSetupProtocol.SetItemsSource();
        }
    }
}
