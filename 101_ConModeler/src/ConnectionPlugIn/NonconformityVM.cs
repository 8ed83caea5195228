/*
 * Holds a display copy of a connection model nonconformity's description, details and severity
 * value; the parameterless constructor leaves them null, null and 0.
 */
namespace ConModeler.ConnectionPlugIn
{
    public class NonconformityVM
    {
        public NonconformityVM()
        {
        }

        public NonconformityVM(SyneLin.Connections.NonConformity.IConnectionModelNonconformity nonconformity)
        {
            Header = nonconformity.Description;
            Details = nonconformity.Details;
            Severity = nonconformity.SeverityValue;
        }

        public string Header { get; set; }

        public string Details { get; set; }

        public int Severity { get; set; }
    }
}
