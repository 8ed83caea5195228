using GALVENO.Services.NonConformity;

namespace SyneLin.Connections.NonConformity
{
    /// <summary>
    /// Base of the issues that the connection checks and the operations of a connection raise:
    /// the issue is tied to the operation that made the part, and carries the details of the
    /// failure.
    /// </summary>
    public abstract class ConNonconformityBase : NonConformityIssue, IConnectionModelNonconformity
    {
        /// <summary>Gets or sets the text shown for the issue (its description).</summary>
        public string NonConformityDescription
        {
            get { return this.Description; }
            set { this.Description = value; }
        }

        /// <summary>Gets the details of the failure (the message of the error that raised it).</summary>
        public string Details { get; private set; }

        /// <summary>Gets the id of the operation the issue is tied to.</summary>
        public int OperationId { get; private set; }

        /// <summary>Gets the severity as its number.</summary>
        public int SeverityValue => (int)this.Severity;

        public void SetOperationId(int operationId)
        {
            this.OperationId = operationId;
        }

        public void SetMessage(string message)
        {
            this.Details = message;
        }

        public void SetSeverity(NonConformitySeverity severity)
        {
            this.Severity = severity;
        }
    }
}
