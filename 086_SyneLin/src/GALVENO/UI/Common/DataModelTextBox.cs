using System.Windows.Controls;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// A text box that edits a value of the model; the project data views bind it like any
    /// <see cref="TextBox"/> (the companion of <see cref="DataModelComboBox"/>).
    /// </summary>
    public class DataModelTextBox : TextBox
    {
    }
}
