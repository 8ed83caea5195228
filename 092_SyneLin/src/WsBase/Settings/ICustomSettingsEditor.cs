using System.Windows.Controls;

namespace SyneLin.WsBase.Settings
{
    /// <summary>
    /// Interface designed to add customisation of the Ws alghorithms settings
    /// </summary>
    public interface ICustomSettingsEditor
    {
        /// <summary>
        /// This control will be shown under the HSB settings in the settings page for a project
        /// </summary>
        /// <remarks>It must not produce 'status changed' event</remarks>
        Control Editor { get; }
        /// <summary>
        /// Called wne the user clicks OK for the current project.
        /// </summary>
        void Commit();
    }
}
