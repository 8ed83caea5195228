/*
 * Defines one contract for writing a project from a window, a Tekla model and a selection.
 */
using System.Windows;
using Tekla.Structures.Model;
using PrideZa.Tekla;

namespace SyneLin.TeklaLink
{
	public interface IProjectStorage
	{
		/// <summary>
		/// Name of database/file
		/// </summary>
		string WriteProject(Window window, Model myModel, SelectedItemsInTS teklaSelection);
	}
}
