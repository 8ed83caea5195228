/*
 * Settings editor control whose code-behind only builds its XAML-defined content; its layout and
 * bindings come from the markup.
 */
namespace SyneLin.WsBase.Settings
{
    using SyneLin.WsBasicTypes;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for BasicDesignCodeSettingEditorCtrl.xaml
    /// </summary>
    public partial class BasicDesignCodeSettingEditorCtrl : UserControl
    {
        public BasicDesignCodeSettingEditorCtrl()
        {
            this.InitializeComponent();
        }        
    }


}
