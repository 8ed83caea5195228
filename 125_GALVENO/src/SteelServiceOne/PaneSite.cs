using GALVENO.SteelServiceOne;


namespace GALVENO.SteelServiceOne
{
    /// <summary>
    /// Fixed placeholder values: an empty string and -1.
    /// </summary>
    static class PaneSite
	{
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerStepThrough()]
        internal static string GenerateDialog() {
			return string.Empty;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Diagnostics.DebuggerStepThrough()]
        internal static int sd() {
            return -1;
        }
    }
}
