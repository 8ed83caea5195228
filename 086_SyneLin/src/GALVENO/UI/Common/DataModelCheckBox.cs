using System.Windows.Controls;

namespace GALVENO.UI.Common
{
    /// <summary>
    /// A check box bound to a yes-or-no value of the model, beside <see cref="DataModelComboBox"/>.
    /// </summary>
    public class DataModelCheckBox : CheckBox
    {
    }
}
