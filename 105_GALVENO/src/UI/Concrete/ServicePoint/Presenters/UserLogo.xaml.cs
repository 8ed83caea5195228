/*
 * Shows the customer logo when a file exists at the path from FilePathHelper; if there is none,
 * the Image keeps whatever its XAML gives it.
 */
using GALVENO.UI.Common.Converters;
using CI.Common;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters;

/// <summary>
/// Interaction logic for UserLogo.xaml
/// </summary>
public partial class UserLogo : UserControl
{
    public UserLogo()
    {
        this.InitializeComponent();
        string file = FilePathHelper.GetCustomerLogoFilePath();
        // The file is checked only once, at construction. ImagePathConverter turns the path string
        // into the Image source.
        if (File.Exists(file))
        {
            // Logo
            Binding binding = new Binding()
            {
                Source = file,
                Converter = new ImagePathConverter()
            };
            customerLogo.SetBinding(Image.SourceProperty, binding);
        }
    }
}
