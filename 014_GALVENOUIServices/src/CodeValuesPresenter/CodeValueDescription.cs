namespace GALVENO.UI.Services.CodeValuesPresenter
{
    /// <summary>
    /// How a code setup value is shown: a view's resource under the value's name (a presenter
    /// makes one with Present false where the view has none).
    /// </summary>
    public class CodeValueDescription
    {
        public CodeValueDescription()
        {
            Present = true;
            // Bit flags of the codes the value is shown for; all bits: every code.
            CodeType = -1;
        }

        /// <summary>The setup value's name (the resource key).</summary>
        public string Name { get; set; }

        /// <summary>Whether the value is listed.</summary>
        public bool Present { get; set; }

        /// <summary>The codes (bit flags) the value is shown for.</summary>
        public int CodeType { get; set; }
    }
}
