/*
 * Bundles the clicked plate entity with the editor view model, service and container;
 * PlateEditor.Execute reads only Plate and MainVM.
 */
using ConModeler.ConnectionPlugIn.DataContract;
using Unity;

namespace ConModeler.ConnectionPlugIn.Commands;

internal class PlateEditorArg
{
	public CMEntityInfo Plate { get; set; }

	public ConnectionEditorVM MainVM { get; set; }

	public IConnectionEditorDAL Service { get; set; }

	public IUnityContainer Container { get; set; }
}
