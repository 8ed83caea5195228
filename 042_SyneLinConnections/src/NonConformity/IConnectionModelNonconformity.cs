/*
 * Nonconformity contract: description texts, details, an operation id and a numeric severity.
 */
namespace SyneLin.Connections.NonConformity
{
  public interface IConnectionModelNonconformity
  {
    string NonConformityDescription { get; set; }
    string Description { get; }
    string Details { get; }
    int OperationId{ get;}
    int SeverityValue { get; }
  }
}
