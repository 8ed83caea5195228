using GALVENO.Services.NonConformity;

namespace SyneLin.DRDesign.Nonconformity
{
    /// <summary>
    /// One nonconformity of the DR 2D model: the issue found, the model object it was found on,
    /// and its severity.
    /// </summary>
    public class DRModel2DNonConformity
    {
        private readonly NonConformitySeverity severity;

        /// <summary>
        /// Creates the nonconformity with the issue's own severity.
        /// </summary>
        public DRModel2DNonConformity(INonConformityIssue issue, Model2DBase dataObject)
            : this(issue, dataObject, issue.Severity)
        {
        }

        /// <summary>
        /// Creates the nonconformity with the given severity; the issue itself is left as it is,
        /// since the setup may hand the same issue object out more than once.
        /// </summary>
        public DRModel2DNonConformity(INonConformityIssue issue, Model2DBase dataObject, NonConformitySeverity severity)
        {
            Issue = (NonConformityIssue)issue;
            DataObject = dataObject;
            this.severity = severity;
        }

        /// <summary>Gets the issue found.</summary>
        public NonConformityIssue Issue { get; }

        /// <summary>Gets the model object the issue was found on.</summary>
        public Model2DBase DataObject { get; }

        /// <summary>Gets the nonconformity as the services report it: the issue's purpose and the severity.</summary>
        public INonConformity NonConformity => new NonConformityItem(Issue.Id, severity);
    }
}
