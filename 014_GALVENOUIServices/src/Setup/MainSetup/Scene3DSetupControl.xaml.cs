using System.Windows.Controls;

namespace GALVENO.UI.Services.Setup.MainSetup
{
    /// <summary>
    /// The 3D scene page of the preferences dialogs: it edits its <see cref="Scene3DSetupVM"/> (its DataContext).
    /// </summary>
    public partial class Scene3DSetupControl : UserControl
    {
        public Scene3DSetupControl()
        {
            InitializeComponent();
        }
    }
}
