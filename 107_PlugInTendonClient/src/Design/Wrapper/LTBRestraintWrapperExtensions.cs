namespace PlugIn.TendonClient.Design.Wrapper
{
    /// <summary>
    /// The editor's call that sets a copied restraint on another member (<c>Initialize(memberID, length)</c>),
    /// as the wrapper's <see cref="LTBRestraintWrapper.SetMemberReference"/>.
    /// </summary>
    public static class LTBRestraintWrapperExtensions
    {
        public static void Initialize(this LTBRestraintWrapper restraint, int memberID, double memberLength)
        {
            restraint.SetMemberReference(memberID, memberLength);
        }
    }
}
