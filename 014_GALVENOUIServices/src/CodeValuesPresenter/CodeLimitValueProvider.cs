namespace GALVENO.UI.Services.CodeValuesPresenter
{
    /// <summary>
    /// The limit values of a code value, as a view binds them: made of the value's description.
    /// </summary>
    public class CodeLimitValueProvider
    {
        public CodeLimitValueProvider(CodeValueDescription description)
        {
            Description = description;
        }

        /// <summary>The description the limits are given by (null where none was bound).</summary>
        public CodeValueDescription Description { get; }
    }
}
