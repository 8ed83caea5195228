/*
 * Declares a single method that takes a WPF window, a Tekla model and a selection, and returns a
 * string.
 */
using System.Windows;
using TSM = Tekla.Structures.Model;

namespace SyneLin.TeklaLink
{
  public interface IProjectStorage
  {
    string WriteProject(Window window, TSM.Model myModel, SelectedItemsInTS teklaSelection);
  }
}
