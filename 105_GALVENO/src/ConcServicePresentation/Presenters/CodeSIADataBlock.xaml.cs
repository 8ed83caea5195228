/*
 * Code-behind for a flow-document Section whose content is declared in the matching XAML; the
 * constructor only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.Services.Converters;
using GALVENO.Results.Checks;

namespace GALVENO.ConcServicePresentation.Presenters
{
    /// <summary>
    /// Interaction logic for CodeSIADataBlock.xaml
    /// </summary>
    public partial class CodeSIADataBlock : System.Windows.Documents.Section
    {
        public CodeSIADataBlock()
        {
            // Builds the section's content from its XAML markup before the section is used.
            InitializeComponent();
        }
    }
}
