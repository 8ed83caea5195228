namespace PrideZa.Diagnostics
{
    /// <summary>
    /// The user canceled signing in to the licence.
    /// </summary>
    public class LicenseUserCanceledSignedInEvent : IdeaEvent
    {
        public LicenseUserCanceledSignedInEvent()
            : base("license_user_canceled_signed_in")
        {
        }
    }
}
