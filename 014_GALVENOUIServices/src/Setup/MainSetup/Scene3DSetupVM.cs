using CI.Common;
using GALVENO.Services.Common.Setup;

namespace GALVENO.UI.Services.Setup.MainSetup
{
    /// <summary>
    /// The 3D scene page of the preferences dialogs. It edits a copy of the setup's values: Commit
    /// writes them into the setup, Save keeps the edited values as the user's settings, and
    /// OnApplication keeps the committed setup as the user's settings. A view model that is not
    /// for the main options only commits into its setup and stores nothing.
    /// </summary>
    public class Scene3DSetupVM : NotifyPropertyChangedImpl
    {
        private readonly Scene3DSetup setup;
        private readonly bool forMainOptions;
        private readonly Scene3DSetup edited = new Scene3DSetup();

        public Scene3DSetupVM(Scene3DSetup setup, bool forMainOptions)
        {
            this.setup = setup;
            this.forMainOptions = forMainOptions;
            Copy(setup, edited);
        }

        public bool ShowBackground
        {
            get => edited.ShowBackground;
            set { edited.ShowBackground = value; OnPropertyChanged(); }
        }

        public bool ShowSymbolBackground
        {
            get => edited.ShowSymbolBackground;
            set { edited.ShowSymbolBackground = value; OnPropertyChanged(); }
        }

        public bool Shade
        {
            get => edited.Shade;
            set { edited.Shade = value; OnPropertyChanged(); }
        }

        public bool EnableAntiAliasing
        {
            get => edited.EnableAntiAliasing;
            set { edited.EnableAntiAliasing = value; OnPropertyChanged(); }
        }

        public bool AskForHardwareAcceleration
        {
            get => edited.AskForHardwareAcceleration;
            set { edited.AskForHardwareAcceleration = value; OnPropertyChanged(); }
        }

        public bool Use1DTextures
        {
            get => edited.Use1DTextures;
            set { edited.Use1DTextures = value; OnPropertyChanged(); }
        }

        public bool IncompatibleAdapter
        {
            get => edited.IncompatibleAdapter;
            set { edited.IncompatibleAdapter = value; OnPropertyChanged(); }
        }

        public double ForceScale
        {
            get => edited.ForceScale;
            set { edited.ForceScale = value; OnPropertyChanged(); }
        }

        /// <summary>Writes the edited values into the setup.</summary>
        public bool Commit()
        {
            Copy(edited, setup);
            return true;
        }

        /// <summary>Keeps the edited values as the user's 3D scene settings (main options only).</summary>
        public void Save()
        {
            if (forMainOptions)
            {
                edited.Save();
            }
        }

        /// <summary>Keeps the committed setup as the user's 3D scene settings (main options only).</summary>
        public void OnApplication()
        {
            if (forMainOptions)
            {
                setup.Save();
            }
        }

        private static void Copy(Scene3DSetup from, Scene3DSetup to)
        {
            to.ShowBackground = from.ShowBackground;
            to.ShowSymbolBackground = from.ShowSymbolBackground;
            to.Shade = from.Shade;
            to.EnableAntiAliasing = from.EnableAntiAliasing;
            to.AskForHardwareAcceleration = from.AskForHardwareAcceleration;
            to.Use1DTextures = from.Use1DTextures;
            to.IncompatibleAdapter = from.IncompatibleAdapter;
            to.ForceScale = from.ForceScale;
        }
    }
}
