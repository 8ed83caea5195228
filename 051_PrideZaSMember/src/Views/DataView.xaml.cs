/*
 * Code-behind that only loads the view's XAML markup.
 */
namespace PrideZa.SMember.Views;

using System.Windows;
using System.Windows.Controls;

public partial class DataView
{
    public DataView()
    {
        this.InitializeComponent();
    }
}
