/*
 * Holds the inputs ConnectTo needs: the member being connected, the editor view model, the data
 * service and the Unity container.
 */
using Unity;

namespace ConModeler.ConnectionPlugIn.Commands;

public class ConnectToArg
{
	public int ConnectedMemberID { get; set; }

	public ConnectionEditorVM MainVM { get; set; }

	public IConnectionEditorDAL Service { get; set; }

	public IUnityContainer Container { get; set; }
}
