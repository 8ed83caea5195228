namespace PrideZa.SMemberStore.Nonconformities
{
    using System;
    using GALVENO.Services.NonConformity;

    /// <summary>
    /// Represent a NonConformity with the exception and its description
    /// </summary>
    public class ExceptionNonConformity : INonConformityIssue
    {
        private readonly string description;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionNonConformity" /> class.
        /// </summary>
        /// <param name="description">The description.</param>
        public ExceptionNonConformity(string description)
        {
            // Always reported as a fatal issue that carries only this text.
            this.description = description;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionNonConformity" /> class.
        /// </summary>
        /// <param name="e">he occurred exception.</param>
        public ExceptionNonConformity(Exception e)
        {
            // Only the message is kept; the exception object, its type and stack trace are not
            // stored.
            this.description = e.Message;
        }

        /// <summary>
        /// Gets the NonConformity description
        /// </summary>
        public string Description
        {
            get { return description; }
        }

        /// <summary>
        /// Gets the NonComplicity severity.
        /// Given value <see cref="NonConformitySeverity.Fatal" /> is used to stop calculation
        /// </summary>
        public NonConformitySeverity Severity
        {
            get
            {
                // Fatal is what stops the calculation, so every exception reported this way ends
                // it.
                return NonConformitySeverity.Fatal;
            }

            set
            {
                // Severity is fixed; any attempt to change it throws instead of being ignored.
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
            // There is no source nonconformity behind this issue, so callers must not ask for one.
            throw new System.NotSupportedException();
        }
    }
}
