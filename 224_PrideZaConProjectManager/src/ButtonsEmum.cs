using System;

namespace PrideZa.ConProjectManager
{
    /// <summary>
    /// Buttons of the connection project manager's wizard. A link passes the set it shows
    /// (ProjectConnectionsVM) or the set it hides (ProjectConnectionsVMnoSM).
    /// </summary>
    [Flags]
    public enum ButtonsEmum
    {
        None = 0,
        Next = 1,
        Select = 2,
        OpenModel = 4,
        OpenProject = 8,
        Cancel = 16,
        SaveProject = 32,
        SaveProjectAs = 64,
    }
}
