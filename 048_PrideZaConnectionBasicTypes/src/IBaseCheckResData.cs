/*
 * Common fields of each result ICheckCalculator returns: an id and name, two bool status flags,
 * the load case by id and by name, a MaxUnityCheck value and a Form string.
 */
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionBasicTypes
{
  public interface IBaseCheckResData
  {
    int Id { get; set; }
    string Name { get; set; }
    bool CheckStatus { get; set; }
    bool LimitCheckStatus { get; set; }
    int LoadCaseId { get; set; }
    string LoadCase { get; set; }
    double MaxUnityCheck { get; set; }
    string Form { get; set; }
  }
}
