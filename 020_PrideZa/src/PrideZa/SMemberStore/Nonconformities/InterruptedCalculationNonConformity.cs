namespace PrideZa.SMemberStore.Nonconformities
{
    using GALVENO.Services.NonConformity;

    /// <summary>
    /// Represent a NonConformity with the interrupted calculation
    /// </summary>
    public class InterruptedCalculationNonConformity : INonConformityIssue
    {
        /// <summary>
        /// Fixed text; there is no constructor, so every instance reports the same message.
        /// </summary>
        private readonly string description = "Computation was canceled by the user. Results might be incomplete.";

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
                // Fatal ends the calculation, matching a run stopped by the user.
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
