namespace PrideZa.SMemberStore.Nonconformities
{
    using GALVENO.Services.NonConformity;

    /// <summary>
    /// Represent a NonConformity when there are no license activated it the connection
    /// </summary>
    public class InterruptedCalculationNonLicenseRights : INonConformityIssue
    {
        /// <summary>
        /// Fixed text; every instance reports the same message.
        /// </summary>
        private readonly string description = "License was activated for not a single joint";

        /// <summary>
        /// Gets the NonConformity description
        /// </summary>
        public string Description
        {
            get { return this.description; }
        }

        /// <summary>
        /// Gets the NonComplicity severity.
        /// Given value <see cref="NonConformitySeverity.Fatal" /> is used to stop calculation
        /// </summary>
        public NonConformitySeverity Severity
        {
            get
            {
                // Fatal ends the calculation when no license rights are present.
                return NonConformitySeverity.Fatal;
            }

            set
            {
                // Severity cannot be changed; setting it throws.
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the NonConformity source
        /// </summary>
        /// <returns>
        /// The source <see cref="INonConformity" />
        /// </returns>
        public INonConformity GetNonConformity()
        {
            // This issue has no source nonconformity, so the call always throws.
            throw new System.NotSupportedException();
        }
    }
}
