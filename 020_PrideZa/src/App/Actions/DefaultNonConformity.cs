namespace App.Actions
{
    using System;
    using GALVENO.Services.NonConformity;

    /// <summary>
    /// Represent a NonConformity where the method is not implemenented on purpose
    /// </summary>
    internal class DefaultNonConformity : INonConformityIssue
    {
        /// <summary>
        /// Gets the NonConformity description
        /// </summary>
        public string Description
        {
            // Fixed text with no method name, unlike DescribedNonConformity.
            get { return "This method should not be called by this library."; }
        }

        /// <summary>
        /// Gets or sets the NonComplicity severity.
        /// </summary>
        public NonConformitySeverity Severity
        {
            get
            {
                // Witness severity, so reporting this issue does not stop the calculation.
                return NonConformitySeverity.Witness;
            }

            set
            {
                // Severity cannot be changed; setting it throws.
                throw new NotSupportedException();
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
            // There is no source nonconformity behind this issue, so the call always throws.
            throw new NotSupportedException();
        }
    }
}
