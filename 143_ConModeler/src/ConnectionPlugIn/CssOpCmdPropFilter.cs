using System;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Indicate which CssOp parameters are applicable for UI.
    /// </summary>
    [Flags]
    public enum CssOpCmdPropFilter
    {   
        Nothing = 0,        // used for None,
        ForUserHide = 1,    // mask for parameters not dispalyed in UI
        OnlySingleRolled = 2,   // disaply only single rolled profiles (swing tool specific).
        NotGcss = 4,
        /// <summary>
        /// The profile-shape bits combine; for example, I | U is 24.
        /// </summary>
        I = 8,
        U = 16,
        L = 32,
        T = 64
    }
}
