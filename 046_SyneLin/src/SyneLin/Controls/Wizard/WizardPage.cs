using System.Windows.Controls;

namespace SyneLin.Controls
{
    /// <summary>
    /// A wizard page that lets the user edit the public properties of its objects in a property
    /// grid, the page's own view model first.
    /// </summary>
    public class WizardPage : UserControl, IWizardPage
    {
        public WizardPage(string id, params object[] items)
        {
            this.Id = id;
            this.DataContext = items.Length > 0 ? items[0] : null;
            this.Content = new PropertyGrid.PropertyGrid { ItemsSource = items };
        }

        public string Id { get; }

        public object PageLayout { get; set; }
    }
}
