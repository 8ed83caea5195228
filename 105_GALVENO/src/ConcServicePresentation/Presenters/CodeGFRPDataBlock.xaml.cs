/*
 * Code-behind for a flow-document Section whose content is declared in the matching XAML; it adds
 * no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.Results.Checks;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Interaction logic for CodeGFRPDataBlock.xaml
    /// </summary>
    public partial class CodeGFRPDataBlock : System.Windows.Documents.Section
    {
        public CodeGFRPDataBlock()
        {
            // Builds the section's content from its XAML markup.
            InitializeComponent();
        }
    }
}
