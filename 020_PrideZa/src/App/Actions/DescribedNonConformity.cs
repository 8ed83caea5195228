namespace App.Actions
{
    using GALVENO.Services.NonConformity;
    using System;

    /// <summary>
    /// Represent a NonConformity
    /// </summary>
    internal class DescribedNonConformity : INonConformityIssue
    {
        private string methodName = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="DescribedNonConformity" /> class.
        /// </summary>
        /// <param name="methodName">method name that is not implemented.</param>
        public DescribedNonConformity(string methodName)
        {
            // Only the name is stored; it is put into the description text later.
            this.methodName = methodName;
        }

        /// <summary>
        /// Gets the NonConformity description
        /// </summary>
        public string Description
        {
            // The runtime type of this class is written into the text, not the type that made the
            // call.
            get { return "Not implemented '" + this.GetType().ToString() + "::" + this.methodName + "'"; }
        }

        /// <summary>
        /// Gets the NonComplicity severity.
        /// </summary>
        public NonConformitySeverity Severity
        {
            get
            {
                // Witness, not Fatal, so this issue is reported without stopping the calculation.
                return NonConformitySeverity.Witness;
            }

            set
            {
                // Severity is fixed at Witness; setting it throws.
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
