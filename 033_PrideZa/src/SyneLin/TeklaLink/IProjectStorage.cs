/*
 * Defines a single contract for writing a project from a WPF window, a Tekla model and a
 * selection, returning a string.
 */
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Catalogs = Tekla.Structures.Catalogs;
using System.Windows;
using PrideZa.Tekla;

namespace SyneLin.TeklaLink
{
    public interface IProjectStorage
    {
        string WriteProject(Window window, Model myModel, SelectedItemsInTS teklaSelection);
    }
}
