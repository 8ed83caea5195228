/*
 * Declares a contract for writing a project from a window, a Tekla model and a Tekla selection,
 * returning a string.
 */
using Tekla.Structures.Model;

namespace SyneLin.TeklaLink
{
  /// <synthesized>Interface of the project storage</synthesized>
  public interface IProjectStorage
  {
    string WriteProject(System.Windows.Window window, Model myModel, PrideZa.Tekla.SelectedItemsInTS teklaSelection);
  }
}
