/*
 * Declares one method that takes a WPF window, a Tekla model and a selection, and returns a
 * string.
 */
using System.Windows;
using Tekla.Structures.Model;

namespace SyneLin.TeklaLink
{
	public interface IProjectStorage
	{
		string WriteProject(Window window, Model myModel, PrideZa.Tekla.SelectedItemsInTS teklaSelection);
	}
}
