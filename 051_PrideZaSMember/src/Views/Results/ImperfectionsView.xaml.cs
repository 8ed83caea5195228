/*
 * User control whose constructor only loads its XAML; a private helper builds a DataTemplate at
 * run time from XAML text.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;
using PrideZa.SMember.ViewModels.Results.Concrete;
using System.Text;

namespace PrideZa.SMember.Views.Results
{
    /// <summary>
    /// Interaction logic for ImperfectionsView.xaml
    /// </summary>
    public partial class ImperfectionsView : UserControl
    {
        public ImperfectionsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The template holds one TextBlock in row 0, column i, bound to the item's SectionName.
        /// Since XamlReader.Parse reads the text only when called, a markup error shows up then as
        /// an exception.
        /// </summary>
        private static DataTemplate CreateTemplate(int i)
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("<DataTemplate ");
            strBuilder.Append("xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' ");
            strBuilder.Append("xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' ");
            strBuilder.Append("xmlns:val='clr-namespace:PrideZa.SMember.ViewModels.Results;assembly=PrideZa.SMember'");
            strBuilder.Append(" >");
            // The doubled braces emit literal braces, giving Text='{Binding SectionName}'; for i =
            // 2 the column reads Grid.Column='2'.
            strBuilder.Append($"<TextBlock Grid.Row='0' Grid.Column='{i}' Text='{{Binding SectionName}}'/>");
            strBuilder.Append("</DataTemplate>");
            return (DataTemplate)XamlReader.Parse(strBuilder.ToString());
        }
    }
}
