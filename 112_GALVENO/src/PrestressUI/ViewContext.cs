namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Static readonly field of this type has no initializer, so null.
    /// </summary>
    internal sealed class ViewContext
    {
        protected internal static readonly ViewContext lastContainer;
    }
}
