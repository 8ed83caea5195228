namespace GALVENO.PrestressUI
{
    /// <summary>
    /// Declares one static readonly instance field with no initializer, so null.
    /// </summary>
    internal sealed class VectorInvoker
    {
        protected internal static readonly VectorInvoker lastContainer;
    }
}
