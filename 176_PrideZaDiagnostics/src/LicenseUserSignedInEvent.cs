namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The user signed in to the licence.
    /// </summary>
    public class LicenseUserSignedInEvent : IdeaEvent
    {
        public LicenseUserSignedInEvent()
            : base("license_user_signed_in")
        {
        }
    }
}
