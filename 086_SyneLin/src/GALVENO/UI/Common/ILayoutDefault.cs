namespace GALVENO.UI.Common
{
    /// <summary>
    /// Keeps the layout of a program's dock panes in its user settings.
    /// </summary>
    public interface ILayoutDefault
    {
        /// <summary>
        /// The layout the user left the panes in.
        /// </summary>
        string AppLayout { get; set; }

        /// <summary>
        /// The layout the program ships with.
        /// </summary>
        string AppLayoutDefault { get; }

        /// <summary>
        /// Whether the user wants the shipped layout instead of the one left.
        /// </summary>
        bool UserWantsDefaultLayer { get; set; }

        /// <summary>
        /// Saves the settings.
        /// </summary>
        void Save();
    }
}
